/*
 * Shows search fields as rows with a radio button and reports the chosen field's number, not its
 * row position, through ItemClick. The radio is checked on the row whose FieldNo equals the index
 * given at construction. That index never changes here, so moving the check after a tap is up to
 * the caller.
 */
using Android;
using Android.App;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Common;
using EvveVik.Entity;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvveVik.Android.Adapters
{
    class SearchFieldAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        private List<FieldResponse> items;
        private readonly Activity activity;
        private readonly int selectedIndex;
        public SearchFieldAdapter(Activity _activity, List<FieldResponse> content, int selectedIndex) : base()
        {
            // Builds a new list of Clone() results, so adding or removing entries in the caller's
            // list does not change these rows.
            items = new List<FieldResponse>(content.Select(x => x.Clone()));
            activity = _activity;
            this.selectedIndex = selectedIndex;
        }

        public class SearchFieldHolder : RecyclerView.ViewHolder
        {
            public RadioButton RadioFieldName { get; set; }
            public TextView FieldName { get; set; }

            public SearchFieldHolder(View itemView, Action<int> listener) : base(itemView)
            {
                RadioFieldName = itemView.FindViewById<RadioButton>(Resource.Id.selectionRadioButton);
                FieldName = itemView.FindViewById<TextView>(Resource.Id.fieldName);
                itemView.Click += (sender, e) => listener(base.LayoutPosition);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_search_result, parent, false);
            return new SearchFieldHolder(itemView, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                var item = items[position];
                var holder = viewHolder as SearchFieldHolder;
                holder.FieldName.Text = item.FieldName;
                // Both states are set because holders are recycled. Without the else branch, a
                // reused row could keep an old check.
                if (item.FieldNo == selectedIndex)
                    holder.RadioFieldName.Checked = true;
                else
                    holder.RadioFieldName.Checked = false;
            }
            catch (System.Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        /// <summary>
        /// Unlike the constructor, this keeps the given list itself and does not clone its entries.
        /// </summary>
        public void UpdateData(List<FieldResponse> content)
        {
            items = content;
            NotifyDataSetChanged();
        }

        void OnClick(int position)
        {
            try
            {
                // Example: tapping the row whose FieldNo is 7 raises ItemClick with 7, whatever
                // its row position.
                if (ItemClick != null)
                    ItemClick(this, items[position].FieldNo);
            }
            catch (Exception ex)
            {
                // A position outside the list is logged here instead of crashing the tap handler.
                Utils.LogException(activity, ex);
            }
        }

        public override int ItemCount
        {
            get
            {
                if (items != null)
                {
                    return items.Count;
                }
                return 0;
            }
        }
    }
}
