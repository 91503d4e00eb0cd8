/*
 * Lists demographic settings fields, each row showing either its selected values or, when none are
 * chosen, an icon in their place. A tap on a row is passed as its position through ItemClick to
 * the subscriber.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using System;
using System.Collections.Generic;
using Android.Widget;
using EvveVik.Android.Models;
using Android.App;
using EvveVik.Android.Common;

namespace EvveVik.Android.Adapters
{
    public class DemographicsSettingsAdapter : RecyclerView.Adapter
    {

        /// <summary>
        /// Each model supplies fields as the row label and selectedValues as the current choice,
        /// which may be null or empty.
        /// </summary>
        private readonly List<DemographicsSettingsModel> items;
        private readonly Activity _activity;
        public event EventHandler<int> ItemClick;

        public DemographicsSettingsAdapter(List<DemographicsSettingsModel> items, Activity _activity)
        {
            this.items = items;
            this._activity = _activity;
        }

        public override int ItemCount => items.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                DemographicViewHolder viewHolder = holder as DemographicViewHolder;
                viewHolder.text_field.Text = items[position].fields;

                // Both branches set the visibility of the value text and the icon, so a recycled
                // row never shows both or neither.
                if (!string.IsNullOrEmpty(items[position].selectedValues))
                {
                    viewHolder.selected_value.Text = items[position].selectedValues;
                    viewHolder.selected_value.Visibility = ViewStates.Visible;
                    viewHolder.img_clock.Visibility = ViewStates.Gone;
                }
                else
                {
                    viewHolder.img_clock.Visibility = ViewStates.Visible;
                    viewHolder.selected_value.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(_activity, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.demographic_field, parent, false);

            return new DemographicViewHolder(itemView, OnClick);
        }

        /// <summary>
        /// Raises ItemClick only when a subscriber is attached.
        /// </summary>
        private void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }
    }

    public class DemographicViewHolder : RecyclerView.ViewHolder
    {


        public TextView text_field { get; set; }
        public ImageView img_clock { get; set; }
        public TextView selected_value { get; set; }
        /// <summary>
        /// Attaches the click handler once per inflated view; LayoutPosition is read at tap time,
        /// so recycled rows report their current position.
        /// </summary>
        public DemographicViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            text_field = itemView.FindViewById<TextView>(Resource.Id.text_field_1);
            selected_value = itemView.FindViewById<TextView>(Resource.Id.selectedValue);
            img_clock = itemView.FindViewById<ImageView>(Resource.Id.radio);

            itemView.Click += (sender, e) =>
            {
                listener(LayoutPosition);
            };
        }
    }

}
