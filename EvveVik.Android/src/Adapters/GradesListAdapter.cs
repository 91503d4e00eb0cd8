/*
 * Lists GradesListData entries by name, each with a checked or unchecked image taken from its
 * IsSelected flag. The row's place in the list decides its look: the last row drops the divider,
 * shows the bottom spacer and gets a rounded background, while other rows stay white with a
 * divider. Taps go from the holder's click handler to OnClick and out through ItemClick as a
 * position only, so subscribers look up the entry themselves. UpdateList and UpdateAll swap in a
 * new list and settings; the first rebinds one row, the second every row.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    class GradesListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Not readonly because UpdateList and UpdateAll replace it.
        /// </summary>
        List<GradesListData> items;
        Activity activity;
        IGradeSelection callHome;
        int updateList;
        public event EventHandler<int> ItemClick;


        public GradesListAdapter(Activity _activity, List<GradesListData> content, IGradeSelection listner, int _updateList)
        {
            items = content;
            activity = _activity;
            callHome = listner;
            updateList = _updateList;
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new GradeListHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.GradeListRow, parent, false), OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                var item = items[position];

                // Every holder comes from OnCreateViewHolder, so this cast always yields a
                // GradeListHolder.
                GradeListHolder vh = viewHolder as GradeListHolder;

                vh.tv_gradeName.Text = item.Name;

                // The image is set in both states so a recycled row never keeps the previous
                // entry's check mark.
                if (item.IsSelected)
                    vh.img_gradeSelection.SetImageResource(Resource.Drawable.res_checked);
                else
                    vh.img_gradeSelection.SetImageResource(Resource.Drawable.res_unchecked);
                // Position 0 is tested first, so a one-item list gets the white style with a
                // divider, not the rounded last-row style.
                if (position == 0)
                {
                    vh.view_divider.Visibility = ViewStates.Visible;
                    vh.bottom_space.Visibility = ViewStates.Gone;
                    vh.ll_out.SetBackgroundColor(Color.White);
                }
                else if (position > 0 && position < items.Count - 1)
                {
                    vh.bottom_space.Visibility = ViewStates.Gone;
                    vh.view_divider.Visibility = ViewStates.Visible;
                    vh.ll_out.SetBackgroundColor(Color.White);
                }
                else
                {
                    vh.view_divider.Visibility = ViewStates.Gone;
                    vh.bottom_space.Visibility = ViewStates.Visible;
                    vh.ll_out.SetBackgroundResource(Resource.Drawable.rounded_corner);
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        public override int ItemCount
        {
            get
            {
                return items != null ? items.Count : 0;
            }
        }


        /// <summary>
        /// NotifyItemChanged rebinds only row pos. Other rows keep their old binding, so a change
        /// in length or order reaches them only through UpdateAll or a later rebind.
        /// </summary>
        public void UpdateList(GradeLevelActivity _activity, List<GradesListData> gradesContent, IGradeSelection listner, int _updateList, int pos)
        {
            items = gradesContent;
            activity = _activity;
            callHome = listner;
            updateList = _updateList;
            NotifyItemChanged(pos);
        }

        /// <summary>
        /// NotifyDataSetChanged rebinds every row, which also moves the last-row styling when the
        /// list length changes.
        /// </summary>
        public void UpdateAll(GradeLevelActivity _activity, List<GradesListData> gradesContent, IGradeSelection listner, int _updateList)
        {
            items = gradesContent;
            activity = _activity;
            callHome = listner;
            updateList = _updateList;
            NotifyDataSetChanged();
        }

        public class GradeListHolder : RecyclerView.ViewHolder
        {
            public TextView tv_gradeName { get; set; }
            public ImageView img_gradeSelection { get; set; }
            public View view_divider { get; set; }
            public TextView bottom_space { get; set; }
            public LinearLayout ll_out { get; set; }
            public GradeListHolder(View itemView, Action<int> listener) : base(itemView)
            {
                tv_gradeName = itemView.FindViewById<TextView>(Resource.Id.tv_grade_name);
                img_gradeSelection = itemView.FindViewById<ImageView>(Resource.Id.imgGradeSelection);
                view_divider= itemView.FindViewById<View>(Resource.Id.divider);
                bottom_space = itemView.FindViewById<TextView>(Resource.Id.bottom_space);
                ll_out = itemView.FindViewById<LinearLayout>(Resource.Id.ll_out);
                // LayoutPosition is read at tap time, so the reported position matches the row's
                // current place in the list.
                itemView.Click += (sender, e) => listener(base.LayoutPosition);
            }
        }

    }
}
