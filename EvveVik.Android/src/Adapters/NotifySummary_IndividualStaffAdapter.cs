/*
 * Lists a set of name strings under one leading header row in a RecyclerView. The header takes
 * position 0, so ItemCount adds one and item rows read items at the position minus one. The header
 * hides its title view and shows the count string passed to the constructor. GetItemViewType picks
 * the layout in OnCreateViewHolder, and OnBindViewHolder picks its branch from the type of holder
 * created there.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace EvveVik.Android.Adapters
{
    class NotifySummary_IndividualStaffAdapter : RecyclerView.Adapter
    {
        private System.Collections.Generic.List<string> items;
        private Activity activity;
        private const int TYPE_HEADER = 0;
        private const int TYPE_ITEM = 1;
        /// <summary>
        /// Text shown in the header's selected view exactly as given. It is not derived from items.
        /// </summary>
        private string count;
        public NotifySummary_IndividualStaffAdapter(Activity activity, List<string> list, string count)
        {
            this.activity = activity;
            this.items = list;
            this.count = count;
        }
        public override int ItemCount
        {
            // One extra row for the header. A list of three names gives four rows, and an empty
            // list still shows the header alone.
            get { return items.Count + 1; }
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // Branches on the holder's runtime type rather than on position. This matches
                // position 0 because GetItemViewType sends only that position to the header
                // layout.
                if (holder is IndiviualStaffAdapterViewHolderHeading)
                {
                    var hViewHolder = (IndiviualStaffAdapterViewHolderHeading)holder;
                    hViewHolder.tv_header.Visibility = ViewStates.Gone;
                    hViewHolder.tv_selected.Text = count;
                }
                else
                {
                    // Shifts past the header, so position 2 shows items[1] and the last position
                    // maps to the last list entry.
                    position -= 1;
                    var viewHolder = (IndiviualStaffAdapterViewHolder)holder;
                    viewHolder.nameView.Text = items[position];
                }
            }
            catch (Exception ex)
            {
                // Binding errors are logged, so one bad row does not stop the list from drawing.
                Common.Utils.LogException(activity, ex);
            }
        }
        public override int GetItemViewType(int position)
        {
            if (position == 0)
            {
                return TYPE_HEADER;
            }
                return TYPE_ITEM;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == TYPE_HEADER)
            {
                View v = LayoutInflater.From(parent.Context).
                    Inflate(Resource.Layout.adapter_select_staff_type_header, parent, false);
                return new IndiviualStaffAdapterViewHolderHeading(v);
            }
            else
            {
                View v = LayoutInflater.From(parent.Context).
                    Inflate(Resource.Layout.adapter_popup_notifySendTo, parent, false);
                var vh = new IndiviualStaffAdapterViewHolder(v);
                return vh;
            }
        }
        public class IndiviualStaffAdapterViewHolder : RecyclerView.ViewHolder
        {
            public TextView nameView { get; private set; }
            public IndiviualStaffAdapterViewHolder(View itemView) : base(itemView)
            {
                nameView = (TextView)itemView.FindViewById(Resource.Id.notifyselectSendto_NameTv);
            }
        }
        public class IndiviualStaffAdapterViewHolderHeading : RecyclerView.ViewHolder
        {
            public TextView tv_header { get; private set; }
            public TextView tv_selected { get; private set; }
            public IndiviualStaffAdapterViewHolderHeading(View itemView) : base(itemView)
            {
                tv_header = (TextView)itemView.FindViewById(Resource.Id.notifySelectSchoolAdapter_TextView);
                tv_selected = (TextView)itemView.FindViewById(Resource.Id.notifySelectSchoolAdapterSelected_TextView);
            }
        }

    }
}
