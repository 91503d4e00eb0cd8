/*
 * Lists district schools as selectable rows and reports taps to whoever subscribes to ItemClick.
 * Each row shows one of two layouts depending on whether the school is authenticated, and it
 * styles its divider, bottom spacer and background by whether it is the first, a middle or the
 * last row. The caller keeps the selection state: it changes the list, then calls UpdateList to
 * redraw one row or UpdateAll to redraw every row.
 */
using Android;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Common;
using EvveVik.Entity;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    class NotifySchoolListAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        /// <summary>
        /// Held by reference rather than copied, so changes the caller makes to these objects show
        /// up on the next bind.
        /// </summary>
        private List<DistrictSchoolInfo> items;
        private Activity activity;
        public NotifySchoolListAdapter(Activity _activity, List<DistrictSchoolInfo> content) : base()
        {
            items = content;
            activity = _activity;
        }

        public class SchoolListHolder : RecyclerView.ViewHolder
        {
            public RelativeLayout rl_itemArea1 { get; set; }
            public RelativeLayout rl_itemArea2 { get; set; }
            public TextView tv_schoolName { get; set; }
            public ImageView img_gradeSelection { get; set; }
            public TextView tv_schoolName2 { get; set; }
            public ImageView img_exclamation { get; set; }
            public View view_divider { get; set; }
            public TextView bottom_space { get; set; }
            public LinearLayout ll_out { get; set; }

            public SchoolListHolder(View itemView, Action<int> listener) : base(itemView)
            {
                rl_itemArea1 = itemView.FindViewById<RelativeLayout>(Resource.Id.gradeItemArea1);
                rl_itemArea2 = itemView.FindViewById<RelativeLayout>(Resource.Id.gradeItemArea2);
                tv_schoolName = itemView.FindViewById<TextView>(Resource.Id.schoolName);
                img_gradeSelection = itemView.FindViewById<ImageView>(Resource.Id.gradeSelection);
                tv_schoolName2 = itemView.FindViewById<TextView>(Resource.Id.schoolName2);
                img_exclamation = itemView.FindViewById<ImageView>(Resource.Id.exclamation);
                view_divider = itemView.FindViewById<View>(Resource.Id.dividerLine);
                bottom_space = itemView.FindViewById<TextView>(Resource.Id.bottom_space);
                ll_out = itemView.FindViewById<LinearLayout>(Resource.Id.ll_out);

                // LayoutPosition is read at tap time, so the reported index matches the row's
                // current place in the list.
                itemView.Click += (sender, e) => listener(base.LayoutPosition);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_notify_school_select_content, parent, false);
            return new SchoolListHolder(itemView, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                var item = items[position];
                var holder = viewHolder as SchoolListHolder;

                // Authenticated schools get the first area, with a check mark that reflects
                // IsSelected. Other schools get the second area, which only has its name text set.
                if (item.IsAuthenticated)
                {
                    holder.tv_schoolName.Text = item.SchoolName;

                    if (item.IsSelected)
                    {
                        holder.img_gradeSelection.SetImageResource(Resource.Drawable.ic_done_black);
                    }
                    else
                    {
                        holder.img_gradeSelection.SetImageResource(Resource.Drawable.ic_unDone_black);
                    }

                    // Both visibilities are set on every bind because a recycled holder may last
                    // have shown the other kind of school.
                    holder.rl_itemArea1.Visibility = ViewStates.Visible;
                    holder.rl_itemArea2.Visibility = ViewStates.Gone;
                }
                else
                {
                    holder.tv_schoolName2.Text = item.SchoolName;

                    holder.rl_itemArea1.Visibility = ViewStates.Gone;
                    holder.rl_itemArea2.Visibility = ViewStates.Visible;
                }

                // With three items, position 0 is first, 1 is middle and 2 is last. A single-item
                // list only reaches the first branch, so it keeps its divider and never gets the
                // rounded bottom.
                if (position == 0)//first content
                {
                    holder.view_divider.Visibility = ViewStates.Visible;
                    holder.bottom_space.Visibility = ViewStates.Gone;
                    holder.ll_out.SetBackgroundColor(Color.White);
                }
                else if (position > 0 && position < (items.Count - 1))//middle content
                {
                    holder.bottom_space.Visibility = ViewStates.Gone;
                    holder.view_divider.Visibility = ViewStates.Visible;
                    holder.ll_out.SetBackgroundColor(Color.White);
                }
                else//last content
                {
                    holder.view_divider.Visibility = ViewStates.Gone;
                    holder.bottom_space.Visibility = ViewStates.Visible;
                    holder.ll_out.SetBackgroundResource(Resource.Drawable.bottom_round);
                }
            }
            catch (Exception ex)
            {
                // Any binding error is logged instead of thrown, and the row keeps whatever was
                // set before the failure.
                Utils.LogException(activity, ex);
            }
        }

        /// <summary>
        /// Forwards the adapter position to subscribers. Taps that arrive when nothing is
        /// subscribed are ignored.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }

        public override int ItemCount
        {
            get
            {
                if (items != null)
                {
                    return items.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Replaces the list and the activity but refreshes only the row at pos. It fits the case
        /// where just that row changed and the item count is the same.
        /// </summary>
        public void UpdateList(NotifySchoolSelectActivity _activity, List<DistrictSchoolInfo> gradesContent, int pos)
        {
            items = gradesContent;
            activity = _activity;
            NotifyItemChanged(pos);
        }

        /// <summary>
        /// Use this when rows are added or removed, or several change, since it rebinds every
        /// visible row.
        /// </summary>
        public void UpdateAll(NotifySchoolSelectActivity _activity, List<DistrictSchoolInfo> gradesContent)
        {
            items = gradesContent;
            activity = _activity;
            NotifyDataSetChanged();
        }

    }
}
