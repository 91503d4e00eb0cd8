/*
 * Lists date-range choices as radio rows and tracks one pick by the user. A tap on the row or its
 * radio button goes through OnClick, which raises ItemClick, records the tapped position in
 * lastSelected and rebinds every row. Binding then decides each radio's checked state from the two
 * selection fields. The caller can read back the list itself or, through GetSelectedItem, the
 * first entry whose model flags mark it both checked and visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Common;
using EvveVik.Android.Models;

namespace EvveVik.Android.Adapters
{
    class AttendanceDateRangeAdapter : RecyclerView.Adapter
    {
        List<AttendanceDateRangeSelection> date_list;
        Activity _activity;
        /// <summary>
        /// -1 means no tap has happened yet; after a tap this holds the tapped row's position.
        /// </summary>
        int lastSelected = -1;
        int previousSelected = -1;
        public event EventHandler<int> ItemClick;

        public AttendanceDateRangeAdapter(List<AttendanceDateRangeSelection> _date_list, Activity _activity)
        {
            this.date_list = _date_list;
            this._activity = _activity;
        }

        public override int ItemCount => date_list.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                DateRangeViewholder viewholder = holder as DateRangeViewholder;
                viewholder.gradeField.Text = date_list[position].Field;
                
                // Before any tap (previousSelected not 0 and lastSelected -1), and in the case
                // where previousSelected is 0 and lastSelected is -2, each radio mirrors the
                // model's IsChecked. Otherwise only the row at lastSelected shows checked. For
                // example, tapping row 2 of 4 leaves rows 0, 1 and 3 unchecked whatever their
                // IsChecked says.
                if(previousSelected == 0 && lastSelected == -2)
                {
                    viewholder.selectionButton.Checked = date_list[position].IsChecked;
                }
                else if (previousSelected != 0 && lastSelected == -1)
                {
                    viewholder.selectionButton.Checked = date_list[position].IsChecked;
                }
                else
                {
                    viewholder.selectionButton.Checked = lastSelected == position;
                }
                // The separator under the last row is hidden, so with 4 items only positions 0 to
                // 2 show it.
                if (date_list.Count == position + 1)
                {
                    viewholder.view.Visibility = ViewStates.Gone;
                }
                else
                {
                    viewholder.view.Visibility = ViewStates.Visible;
                }

                // Rows whose IsVisible is false stay in the list, but their radio is disabled, and
                // OnClick also ignores taps on them.
                if (date_list[position].IsVisible)
                {
                    viewholder.selectionButton.Enabled = true;
                }
                else
                {
                    viewholder.selectionButton.Enabled = false;
                }
                
            }
            catch (Exception e)
            {
                Utils.LogException(_activity, e);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_date_range_list, parent, false);
            var vh = new DateRangeViewholder(itemView, OnClick);
            return vh;
        }

        void OnClick(int position)
        {
            // A tap does nothing unless a handler is attached and the row is visible. The handler
            // runs before lastSelected changes, and the tap itself never touches the model's
            // IsChecked.
            if (ItemClick != null && date_list[position].IsVisible)
            {
                ItemClick(this, position);
                lastSelected = position;
                NotifyDataSetChanged();
            }

        }

        public List<AttendanceDateRangeSelection> GetAdapterData()
        {
            return date_list;
        }

        /// <summary>
        /// Reads the model flags, not lastSelected. If no entry is both checked and visible,
        /// indexing the empty result throws.
        /// </summary>
        public AttendanceDateRangeSelection GetSelectedItem()
        {
            return date_list.Where(x => x.IsChecked && x.IsVisible).ToList()[0];
        }
    }
    public class DateRangeViewholder : RecyclerView.ViewHolder
    {
        public TextView gradeField { get; set; }
        public RadioButton selectionButton { get; set; }
        public LinearLayout ll_main { get; set; }
        public View view { get; set; }
        public DateRangeViewholder(View itemView, Action<int> listener) : base(itemView)
        {
            gradeField = itemView.FindViewById<TextView>(Resource.Id.txt_fieldname);
            ll_main = itemView.FindViewById<LinearLayout>(Resource.Id.ll_out);
            selectionButton = itemView.FindViewById<RadioButton>(Resource.Id.rb_selectedDate);
            view = itemView.FindViewById<View>(Resource.Id.vw_date_range_esrt_attendance);

            // Both the row and the radio button report taps, because the radio handles its own
            // clicks. LayoutPosition is read at tap time, so a recycled holder reports the row it
            // currently shows.
            itemView.Click += (sender, e) => listener(LayoutPosition);

            selectionButton.Click += (sender, e) => listener(LayoutPosition);
        }
    }
}
