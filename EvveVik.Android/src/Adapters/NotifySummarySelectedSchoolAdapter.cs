/*
 * Shows a plain list of school names, one text row each, using the same row layout as the
 * individual staff list.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    class NotifySummarySelectedSchoolAdapter : RecyclerView.Adapter
    {
        private readonly List<string> items;

        public NotifySummarySelectedSchoolAdapter(List<string> list)
        {
            // The caller's list is kept by reference and must be non-null, since ItemCount reads
            // its Count directly.
            items = list;
        }

        public class SelectedSchoolsViewHolder : RecyclerView.ViewHolder
        {
            public TextView nameView { get; private set; }
            public SelectedSchoolsViewHolder(View itemView) : base(itemView)
            {
                // Only the name view is looked up. Any other views in the shared layout stay as
                // inflated.
                nameView = (TextView)itemView.FindViewById(Resource.Id.textViewName);
            }
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (SelectedSchoolsViewHolder)holder;
            // Position maps straight to the list index because this list has no header row.
            viewHolder.nameView.Text = items[position];
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_school_notification_content_school_individual_staff, parent, false);
            return new SelectedSchoolsViewHolder(itemView);
        }

    }
}
