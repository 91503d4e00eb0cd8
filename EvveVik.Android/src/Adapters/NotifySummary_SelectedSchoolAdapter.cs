/*
 * Shows a list of strings, one per row, in a RecyclerView with a single row layout.
 * OnCreateViewHolder always builds a SelectedSchoolsViewHolder, which OnBindViewHolder casts back
 * to set the name text from the same index of items.
 */
using System.Collections.Generic;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace EvveVik.Android.Adapters
{
    class NotifySummary_SelectedSchoolAdapter : RecyclerView.Adapter
    {
        private System.Collections.Generic.List<string> items;
        private Activity activity;
        public NotifySummary_SelectedSchoolAdapter(Activity activity,List<string> list)
        {
            this.activity = activity;
            this.items = list;
        }
        public override int ItemCount
        {
            // Rows match the list one to one. The list is kept by reference, so the RecyclerView
            // shows later changes to it only after the adapter is notified.
            get { return items.Count; }
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (SelectedSchoolsViewHolder)holder;
            viewHolder.nameView.Text = items[position];
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context).
                Inflate(Resource.Layout.adapter_popup_notifySendTo, parent, false);

            var vh = new SelectedSchoolsViewHolder(v);
            return vh;
        }
        public class SelectedSchoolsViewHolder : RecyclerView.ViewHolder
        {
            public TextView nameView { get; private set; }

            public SelectedSchoolsViewHolder(View itemView) : base(itemView)
            {
                nameView = (TextView)itemView.FindViewById(Resource.Id.notifyselectSendto_NameTv);
            }
        }


    }
}
