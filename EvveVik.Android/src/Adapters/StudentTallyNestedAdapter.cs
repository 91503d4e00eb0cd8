/*
 * Shows a nested list of StudentTallyGroup entries, each with a title, a count and a divider, and
 * passes a tapped entry to an EventHandler supplied by the caller. Holders call OnClick with their
 * LayoutPosition. OnClick then invokes that handler with this nested adapter as the sender. Unlike
 * StudentTallyAdapter, it raises the handler for any tapped group, whatever its details hold.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Common;
using EvveVik.Entity;

namespace EvveVik.Android.Adapters
{
    class StudentTallyNestedAdapter : RecyclerView.Adapter
    {
        private readonly List<StudentTallyGroup> thenbyitems;
        private readonly global::Android.App.Activity activity;
        /// <summary>
        /// Set once at construction. If it is null, OnClick does nothing.
        /// </summary>
        private readonly EventHandler<StudentTallyGroup> ItemClick;

        public StudentTallyNestedAdapter(global::Android.App.Activity _activity, List<StudentTallyGroup> tcontent, EventHandler<StudentTallyGroup> _ItemClick)
        {
            thenbyitems = tcontent;
            activity = _activity;
            ItemClick = _ItemClick;
        }

        public override int ItemCount
        {
            // A null list is treated as empty instead of throwing.
            get { if (thenbyitems != null) return thenbyitems.Count; return 0; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                StudentTallyGroup group = thenbyitems[position];

                var view = viewHolder as StudentTallyNestedHolder;
                view.ChildTitle.Text = group.Name;
                view.ChildCount.Text = group.Count.ToString();

                // The divider separates rows, so it is hidden under the last one. With 3 items,
                // position 2 gives 3 == 3 and hides it, while positions 0 and 1 show it.
                if (thenbyitems.Count == (position + 1))
                {
                    view.Divider.Visibility = ViewStates.Gone;
                }
                else
                {
                    view.Divider.Visibility = ViewStates.Visible;
                }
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
                    // A null entry is skipped rather than passed to the handler. An index outside
                    // the list throws and is logged by the catch.
                    if (thenbyitems[position] != null)
                        ItemClick.Invoke(this, thenbyitems[position]);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Shares the item layout used by StudentTallyAdapter, but only this holder also looks
            // up its divider.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.student_tally_list_item, parent, false);
            return new StudentTallyNestedHolder(itemView, OnClick);
        }

        public class StudentTallyNestedHolder : RecyclerView.ViewHolder
        {
            public TextView ChildTitle { get; set; }
            public TextView ChildCount { get; set; }
            public View Divider { get; set; }
            public RelativeLayout RelChild { get; set; }

            public StudentTallyNestedHolder(View itemView, Action<int> listener) : base(itemView)
            {
                RelChild = itemView.FindViewById<RelativeLayout>(Resource.Id.RelChild);
                Divider = itemView.FindViewById<View>(Resource.Id.viewDivider);
                ChildCount = itemView.FindViewById<TextView>(Resource.Id.TxtChildCount);
                ChildTitle = itemView.FindViewById<TextView>(Resource.Id.TxtChildTitle);

                // LayoutPosition is read at tap time, so the index follows the row the holder is
                // bound to at that moment.
                itemView.Click += (sender, e) => listener(LayoutPosition);
            }
        }
    }
}
