/*
 * Shows a header row followed by one row per staff name. The header hides its title text and shows
 * the supplied count string, and list rows are shifted by one, so row n shows items[n - 1].
 */
using Android.App;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Common;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    class NotifySummaryIndividualStaffAdapter : RecyclerView.Adapter
    {
        private readonly List<string> items;
        private readonly Activity activity;

        private const int TYPE_HEADER = 0;
        private const int TYPE_ITEM = 1;
        /// <summary>
        /// Shown as given in the header. It is not computed from items.
        /// </summary>
        private readonly string count;

        public NotifySummaryIndividualStaffAdapter(Activity activity, List<string> list, string count)
        {
            this.activity = activity;
            items = list;
            this.count = count;
        }

        public override int ItemCount
        {
            get
            {
                // One extra slot for the header. Three names give four rows, and an empty list
                // still shows the header.
                return items.Count + 1;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // GetItemViewType picks the holder type, so position 0 always arrives here with
                // the heading holder.
                if (holder is IndiviualStaffAdapterViewHolderHeading)
                {
                    var titleHolder = (IndiviualStaffAdapterViewHolderHeading)holder;
                    titleHolder.Header.Visibility = ViewStates.Gone;
                    titleHolder.Selected.Text = count;
                }
                else
                {
                    // Example: adapter position 2 becomes index 1, which is the second name.
                    position = position - 1; // hack: to compensate for the header row
                    var itemHolder = (IndiviualStaffAdapterViewHolder)holder;
                    itemHolder.Name.Text = items[position];
                }
            }
            catch (Exception ex)
            {
                // Binding errors, such as a cast to the wrong holder type, are logged instead of
                // thrown.
                Utils.LogException(activity, ex);
            }
        }

        public override int GetItemViewType(int position)
        {
            // Only position 0 is the header. Every other position is a name row.
            return (position == 0) ? TYPE_HEADER : TYPE_ITEM;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The view type from GetItemViewType picks the layout: TYPE_HEADER inflates the header
            // layout and anything else inflates the name row.
            if (viewType == TYPE_HEADER)
            {
                View itemViewH = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_school_content_header_view, parent, false);
                return new IndiviualStaffAdapterViewHolderHeading(itemViewH);
            }
            View itemViewI = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_school_notification_content_school_individual_staff, parent, false);
            return new IndiviualStaffAdapterViewHolder(itemViewI);
        }

        public class IndiviualStaffAdapterViewHolder : RecyclerView.ViewHolder
        {
            public TextView Name { get; private set; }
            public IndiviualStaffAdapterViewHolder(View itemView) : base(itemView)
            {
                Name = (TextView)itemView.FindViewById(Resource.Id.textViewName);
            }
        }

        public class IndiviualStaffAdapterViewHolderHeading : RecyclerView.ViewHolder
        {
            public TextView Header { get; private set; }
            public TextView Selected { get; private set; }
            public IndiviualStaffAdapterViewHolderHeading(View itemView) : base(itemView)
            {
                Header = (TextView)itemView.FindViewById(Resource.Id.textViewHeader);
                Selected = (TextView)itemView.FindViewById(Resource.Id.textViewSelection);
            }
        }
    }
}
