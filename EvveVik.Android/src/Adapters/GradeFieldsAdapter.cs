/*
 * A single-choice list of options, each shown as a label with a radio button. Until the user picks
 * a row, each radio button shows its model's mIsChecked value. After a tap, lastSelected takes
 * over and only that row is checked. The row background depends on position: the first row gets a
 * rounded top, middle rows are plain white with a divider, and the last row gets a rounded bottom
 * and a bottom space. Tapping either the row or its radio button raises ItemClick with the
 * position.
 */
using System;
using System.Collections.Generic;

using EvveVik.Android.Common;
using EvveVik.Android.Models;
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Graphics;

namespace EvveVik.Android.Adapters
{
    public class GradeFieldsAdapter : RecyclerView.Adapter
    {
        private readonly List<GradeAndCommentSelectionModel> grade_comment_list;

        public event EventHandler<int> ItemClick;
        /// <summary>
        /// -1 means no row has been picked in this adapter yet. Once a row is picked, the models'
        /// mIsChecked flags are no longer read.
        /// </summary>
        private int lastSelected = -1;
        private readonly Activity _activity;
        public GradeFieldsAdapter(List<GradeAndCommentSelectionModel> grade_comment_list, Activity _activity)
        {
            this.grade_comment_list = grade_comment_list;
            this._activity = _activity;
        }

        public override int ItemCount
        {
            get { return grade_comment_list.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var viewholder = holder as GradeAndCommentViewholder;
                viewholder.gradeField.Text = grade_comment_list[position].mField;

                // Before any tap, the check state comes from the model.
                if (lastSelected == -1)
                {
                    viewholder.selectionButton.Checked = grade_comment_list[position].mIsChecked;
                }
                else
                {
                    // After a tap, only the selected row is checked; for example, with
                    // lastSelected 2, row 2 is checked and every other row is unchecked.
                    viewholder.selectionButton.Checked = lastSelected == position;
                }

                // With 3 items, row 0 takes this branch, row 1 the middle branch and row 2 the
                // last. A single-item list takes only this branch, so it shows the top radius and
                // the divider but no bottom space.
                if (position == 0)
                {
                    viewholder.view.Visibility = ViewStates.Visible;
                    viewholder.bottom_space.Visibility = ViewStates.Gone;
                    viewholder.ll_out.SetBackgroundResource(Resource.Drawable.white_top_radius_layout);
                }
                else if (position > 0 && position < grade_comment_list.Count - 1)
                {
                    viewholder.bottom_space.Visibility = ViewStates.Gone;
                    viewholder.view.Visibility = ViewStates.Visible;
                    viewholder.ll_out.SetBackgroundColor(Color.White);
                }
                else
                {
                    viewholder.view.Visibility = ViewStates.Gone;
                    viewholder.bottom_space.Visibility = ViewStates.Visible;
                    viewholder.ll_out.SetBackgroundResource(Resource.Drawable.white_bottom_radius_layout);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(_activity, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.modal_bottomsheet_item, parent, false);

            GradeAndCommentViewholder viewHolder = new GradeAndCommentViewholder(itemView, OnClick);
            return viewHolder;
        }
        /// <summary>
        /// A selection is recorded only when ItemClick has a subscriber. The subscriber runs before
        /// lastSelected is updated, so it still sees the old selection during the event.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
            {
                ItemClick(this, position);
                lastSelected = position;
                // A full refresh is needed because the previously checked row has to be redrawn as
                // unchecked too.
                this.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Redraws a single row, which re-reads the selection state for that position.
        /// </summary>
        public void UpdateList(int position)
        {
            this.NotifyItemChanged(position);
        }

    }

    public class GradeAndCommentViewholder : RecyclerView.ViewHolder
    {

        public TextView gradeField { get; set; }

        public TextView bottom_space { get; set; }


        public RadioButton selectionButton { get; set; }

        public LinearLayout ll_out { get; set; }

        public View view { get; set; }

        /// <summary>
        /// Handlers are attached once when the holder is created, not on each bind, so recycling
        /// never adds duplicates. LayoutPosition is read at tap time.
        /// </summary>
        public GradeAndCommentViewholder(View itemView, Action<int> listener) : base(itemView)
        {
            gradeField = itemView.FindViewById<TextView>(Resource.Id.stting);
            selectionButton = itemView.FindViewById<RadioButton>(Resource.Id.selectionButton);
            view = itemView.FindViewById<View>(Resource.Id.view);
            bottom_space = itemView.FindViewById<TextView>(Resource.Id.bottom_space);
            ll_out = itemView.FindViewById<LinearLayout>(Resource.Id.ll_out);

            // The row and its radio button forward the same position, so tapping either one
            // selects the row.
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
            selectionButton.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
