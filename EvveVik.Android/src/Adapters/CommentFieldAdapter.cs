/*
 * Lists comment-field choices as one grouped card with a check icon per row. Binding picks each
 * row's background by its place in the list and shows a checked or unchecked icon from the model's
 * mIsChecked flag. A tap only reports the position through ItemClick, and the adapter never
 * changes the flag itself. UpdateList rebinds a single row so that a changed flag becomes visible.
 */
using System;
using System.Collections.Generic;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Adapters
{
    public class CommentFieldAdapter : RecyclerView.Adapter
    {
        private readonly List<GradeAndCommentSelectionModel> cmnt_list;
        private readonly Activity _activity;
        public event EventHandler<int> ItemClick;

        public CommentFieldAdapter(List<GradeAndCommentSelectionModel> cmnt_list, Activity _activity)
        {
            this.cmnt_list = cmnt_list;
            this._activity = _activity;
        }

        public override int ItemCount => cmnt_list.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var viewholder = holder as CommentViewHolder;
                viewholder.txt_cmntFieldName.Text = cmnt_list[position].mField;
                // Position decides the card shape. With 3 items, row 0 gets the top rounded
                // corners and a divider, and row 1 gets a plain white background and a divider.
                // Row 2 gets the bottom rounded corners, with the divider hidden and the bottom
                // spacer shown. A single item takes the first branch, so it shows the top shape
                // only.
                if (position == 0)
                {
                    viewholder.view.Visibility = ViewStates.Visible;
                    viewholder.bottom_space.Visibility = ViewStates.Gone;
                    viewholder.ll_out.SetBackgroundResource(Resource.Drawable.gradelist_topCornor_drawable);
                }
                else if (position > 0 && position < cmnt_list.Count - 1)
                {
                    viewholder.bottom_space.Visibility = ViewStates.Gone;
                    viewholder.view.Visibility = ViewStates.Visible;
                    viewholder.ll_out.SetBackgroundColor(Color.White);
                }
                else
                {
                    viewholder.view.Visibility = ViewStates.Gone;
                    viewholder.bottom_space.Visibility = ViewStates.Visible;
                    viewholder.ll_out.SetBackgroundResource(Resource.Drawable.gradelist_bottomCornor_drawable);
                }
                // The icon comes only from the model flag, so a tap leaves it unchanged until the
                // flag is updated and the row is rebound.
                if (cmnt_list[position].mIsChecked)
                {
                    viewholder.checkBox.SetImageResource(Resource.Drawable.ic_check_circle_black_24dp);
                }
                else
                {
                    viewholder.checkBox.SetImageResource(Resource.Drawable.ic_unchecked_box);
                }
            }
            catch (Exception e)
            {
                Utils.LogException(_activity, e);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.adapter_comment_list_view, parent, false);
            var vh = new CommentViewHolder(itemView, OnClick);
            return vh;
        }

        void OnClick(int position)
        {
            // With no handler attached, taps are ignored.
            if (ItemClick != null)
                ItemClick(this, position);
        }

        /// <summary>
        /// Redraws one row through NotifyItemChanged, which reruns OnBindViewHolder for that
        /// position only.
        /// </summary>
        public void UpdateList(int position)
        {
            NotifyItemChanged(position);
        }
    }

    public class CommentViewHolder : RecyclerView.ViewHolder
    {
        public TextView txt_cmntFieldName { get; set; }
        public ImageView checkBox { get; set; }
        public View view { get; set; }
        public TextView bottom_space { get; set; }
        public LinearLayout ll_out { get; set; }
        public CommentViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            txt_cmntFieldName = itemView.FindViewById<TextView>(Resource.Id.txt_fieldname);
            checkBox = itemView.FindViewById<ImageView>(Resource.Id.cb_grade);
            view = itemView.FindViewById<View>(Resource.Id.vw_date_range_esrt_attendance);
            bottom_space = itemView.FindViewById<TextView>(Resource.Id.txt_bottom_space);
            ll_out = itemView.FindViewById<LinearLayout>(Resource.Id.ll_out);
            // Only the whole row reports taps. LayoutPosition is read when the tap happens, so a
            // recycled holder reports its current row.
            itemView.Click += (sender, e) => listener(LayoutPosition);
        }
    }

}
