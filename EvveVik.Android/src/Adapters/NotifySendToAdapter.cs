/*
 * Shows a flat list of notification entries in a RecyclerView, where each entry's header flag
 * picks either a title row or a name row. GetItemViewType and OnCreateViewHolder both read that
 * flag, so the holder cast in OnBindViewHolder matches the inflated layout. Both holder kinds
 * forward taps to OnClick, which raises ItemClick with the tapped row's layout position. A counter
 * shared across binds is reset when a header is bound, and it decides whether a name row shows its
 * divider line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;

namespace EvveVik.Android.Adapters
{
    public class NotifySendToAdapter : RecyclerView.Adapter
    {
        private Activity activity;
        private System.Collections.Generic.List<Models.NotifySendToData> nData;
        private int tabNumber;
        private const int TYPE_HEADER = 0;
        private const int TYPE_ITEM = 1;
        /// <summary>
        /// Number of item rows bound since the last header was bound. It is instance state shared
        /// by every bind, so its value follows the order in which rows are bound rather than their
        /// position.
        /// </summary>
        private int count;

        public NotifySendToAdapter(Activity activity, List<Models.NotifySendToData> content, int _tabNumber)
        {
            this.activity = activity;
            this.nData = content;
            this.tabNumber = _tabNumber;
        }
        public override int GetItemViewType(int position)
        {
            // Positions map one to one onto nData with headers included, so the entry's own flag
            // decides the row type.
            var item = nData[position];
            if (item.header)
            {
                return TYPE_HEADER;
            }
            else
            {
                return TYPE_ITEM;
            }
        }
        public override int ItemCount
        {
            get
            {
                return nData.Count();
            }
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var item = nData[position];
                if (item.header)
                {
                    var headerView = (HeaderViewHolder)holder;
                    headerView.mheader.Text = item.content_notify;
                    count = 0;
                }
                else
                {
                    NotifySendToHolder nStafftypeHolder = (NotifySendToHolder)holder;
                    nStafftypeHolder.nName.Text = item.content_notify;
                    // The first item bound after a header hides its divider. For example, binding
                    // the header at 0 and then items 1 and 2 gives count 0 for row 1, so its line
                    // is gone, and count 1 for row 2, so its line is visible.
                    if (count == 0)
                    {
                        nStafftypeHolder.nLine.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        nStafftypeHolder.nLine.Visibility = ViewStates.Visible;
                    }
                    count += 1;
                }
            }
            catch (Exception ex)
            {
                // Errors such as a failed holder cast are logged here instead of propagating, so
                // one bad row does not end the bind pass.
                Common.Utils.LogException(activity, ex);
            }
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == TYPE_HEADER)
            {
                View v = LayoutInflater.From(parent.Context).
                       Inflate(Resource.Layout.adapter_header_notify, parent, false);
                return new HeaderViewHolder(v, OnClick);
            }
            else
            {
                View v = LayoutInflater.From(parent.Context).
               Inflate(Resource.Layout.adapter_filter_notify_layout, parent, false);
                return new NotifySendToHolder(v, OnClick);
            }
        }
        public event EventHandler<int> ItemClick;
        /// <summary>
        /// The int is the row's position in nData, headers included, so tapping a header also
        /// raises ItemClick. With no subscribers, nothing happens.
        /// </summary>
        void OnClick(int obj)
        {
            if (ItemClick != null)
                ItemClick(this, obj);
        }
        public class HeaderViewHolder : RecyclerView.ViewHolder
        {
            public TextView mheader { get; private set; }

            public HeaderViewHolder(View view, Action<int> listener)
                    : base(view)
            {
               
                    mheader = view.FindViewById<TextView>(Resource.Id.notifyadapter_Header_headertitletvZ);
                    // LayoutPosition is read when the tap happens, not at construction, so a
                    // recycled holder reports the row it shows now.
                    view.Click += (sender, e) => listener(base.LayoutPosition);
            }
        }
        public class NotifySendToHolder : RecyclerView.ViewHolder
        {
            public TextView nName { get; private set; }
            public ImageView nGo { get; private set; }
            public View nLine { get; private set; }

            public NotifySendToHolder(View itemView, Action<int> listener) : base(itemView)
            {
                nName = itemView.FindViewById<TextView>(Resource.Id.notifyadapter_filter_StaffName);
                nGo = itemView.FindViewById<ImageView>(Resource.Id.notifyadapter_filter_Go);
                nLine = itemView.FindViewById<View>(Resource.Id.Gradelevelsadapter_Linez);
                itemView.Click += (sender, e) => listener(base.LayoutPosition);
            }
        }
    }
}
