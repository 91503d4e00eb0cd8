/*
 * Shows dashboard incident categories as rows, each with a round coloured badge holding the
 * category's count and the category name beside it. The holder turns a row tap into its current
 * position, and the adapter re-raises that position through ItemClick for the screen to handle.
 */
using System;
using System.Collections.Generic;
using AmulyaKhare.TextDrawableLib;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Common;
using EvveVik.Entity;

namespace EvveVik.Android.Adapters
{
    class DashboardIncidentsAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        /// <summary>
        /// Categories in display order; each needs a Count and a ColorCode that Color.ParseColor
        /// accepts.
        /// </summary>
        private readonly List<DashboardItemDetails> data;
        private readonly Activity activity;

        public DashboardIncidentsAdapter (Activity activity, List<DashboardItemDetails> data)
        {
            this.data = data;
            this.activity = activity;
        }

        /// <summary>
        /// Raised with the tapped row's position; with no subscriber a tap does nothing.
        /// </summary>
        public event EventHandler<int> ItemClick;

        public override int ItemCount => data.Count;

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                DashboardIncidentsMainHolder dashboardCategoryMainHolder = holder as DashboardIncidentsMainHolder;
                var item = data[position];
                // Builds the badge with a 14 dp font converted to pixels, the count as text and
                // the category colour as fill. For example, Count 7 with ColorCode "#FF0000" gives
                // a red circle reading 7.
                var imgicon = TextDrawable.InvokeBuilder().BeginConfig().FontSize(BaseActivity.ConvertToDpPixels(activity, 14)).EndConfig()
                .BuildRound(item.Count.ToString(), Color.ParseColor(item.ColorCode));

                dashboardCategoryMainHolder.IncidentCount.SetImageDrawable(imgicon);
                dashboardCategoryMainHolder.IncidentName.Text = item.Name;
            }
            catch (Exception ex)
            {
                // A malformed colour string makes ParseColor throw; the exception is logged here
                // and the row is left without its badge and name set.
                Utils.LogException(activity, ex);
            }
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.dashboard_category_item, parent, false);


            return new DashboardIncidentsMainHolder(itemView, OnClick);


        }

        private void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        private class DashboardIncidentsMainHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public ImageView IncidentCount { get; set; }
            public TextView IncidentName { get; set; }

            public DashboardIncidentsMainHolder(View itemView, Action<int> listener) : base(itemView)
            {
                IncidentCount = itemView.FindViewById<ImageView>(Resource.Id.imageView_incidentCount);
                IncidentName = itemView.FindViewById<TextView>(Resource.Id.textView_incidentName);

                // Subscribed once per inflated view; LayoutPosition is read at tap time, so a
                // recycled view reports the row it currently shows.
                itemView.Click += (sender, e) =>
                {
                    listener(LayoutPosition);
                };
            }
        }
    }
}
