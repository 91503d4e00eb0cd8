/*
 * Lists StudentTallyGroup entries as a title and a count per row and raises ItemClick when a row
 * is tapped. Each holder is handed OnClick at creation and calls it with its LayoutPosition.
 * OnClick raises the event only for groups whose StudentTallyDetails list is empty.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Common;
using EvveVik.Entity;

namespace EvveVik.Android.Adapters
{
    public class StudentTallyAdapter : RecyclerView.Adapter
    {

        private readonly List<StudentTallyGroup> groupItems;
        private readonly global::Android.App.Activity activity;

        /// <summary>
        /// Raised with the tapped group as its argument. With no subscriber, taps are ignored.
        /// </summary>
        public event EventHandler<StudentTallyGroup> ItemClick;

        /// <summary>
        /// Returns the adapter's own list rather than a copy, so edits made through it change what
        /// the adapter binds.
        /// </summary>
        public List<StudentTallyGroup> GetData()
        {
            return groupItems;
        }

        public StudentTallyAdapter(global::Android.App.Activity _activity, List<StudentTallyGroup> _groupItems)
        {
            groupItems = _groupItems;
            activity = _activity;
        }

        public override int ItemCount
        {
            // A null list is treated as empty instead of throwing.
            get { if (groupItems != null) return groupItems.Count; return 0; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                var view = viewHolder as StudentTallyHolder;

                StudentTallyGroup group = groupItems[position];

                view.relChild.Visibility = ViewStates.Visible;
                view.txtChildTitle.Text = group.Name;
                view.txtChildCount.Text = group.Count.ToString();
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }

        }

        void OnClick(int position)
        {
            try
            {
                if (ItemClick != null)
                {
                    if (groupItems[position] != null)
                    {
                        // Groups that have tally details do not raise the event; for example, a
                        // group with 3 details is ignored. A null StudentTallyDetails throws here
                        // and is logged by the catch.
                        if (groupItems[position].StudentTallyDetails.Count == 0)
                            ItemClick.Invoke(this, groupItems[position]);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.student_tally_list_item, parent, false);
            return new StudentTallyHolder(itemView, OnClick);
        }

        public class StudentTallyHolder : RecyclerView.ViewHolder
        {
            public RelativeLayout relChild { get; set; }
            public TextView txtChildTitle { get; set; }
            public TextView txtChildCount { get; set; }

            public StudentTallyHolder(View itemView, Action<int> listener) : base(itemView)
            {
                relChild = itemView.FindViewById<RelativeLayout>(Resource.Id.RelChild);
                txtChildCount = itemView.FindViewById<TextView>(Resource.Id.TxtChildCount);
                txtChildTitle = itemView.FindViewById<TextView>(Resource.Id.TxtChildTitle);

                // LayoutPosition is read at tap time, so the index follows whichever row the
                // holder is bound to at that moment.
                itemView.Click += (sender, e) => listener(LayoutPosition);
            }
        }
    }
}
