/*
 * Lists recordings in a RecyclerView, one row per RecordingData showing its title, ID, modified
 * date and used date. Tapping a row's container reports that row's adapter position to the
 * IRecordingSelection listener. The position travels from bind to click in the container's Tag.
 */
using System;
using System.Collections.Generic;
using EvveVik.Android.Activities;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;
using EvveVik.Android.Classes;
using Google.Android.Material.Tabs;
using Java.Lang;
using Java.Util;
using EvveVik.Android.Fragments;
using EvveVik.Entity;

namespace EvveVik.Android.Adapters
{
    internal class RecordingListAdapter : RecyclerView.Adapter
    {
        private readonly List<RecordingData> items;
        private readonly global::Android.App.Activity activity;
        private readonly IRecordingSelection callHome;
        public RecordingListAdapter(global::Android.App.Activity _activity, List<RecordingData> data, IRecordingSelection listner)
        {
            items = data;
            activity = _activity;
            callHome = listner;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new RecordingListAdapterViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.rowitem_recording, parent, false));
        }
        /// <summary>
        /// Fills the row from items[position] and rewires the container's click.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                var item = items[position];
                var viewholder = viewHolder as RecordingListAdapterViewHolder;
                viewholder.Recordingname.Text = item.Title;
                viewholder.Id.Text = item.ID;
                // A null or empty date shows as "--".
                viewholder.Modified.Text = !string.IsNullOrEmpty(item.ModifiedDate) ? item.ModifiedDate : "--";
                viewholder.Used.Text = !string.IsNullOrEmpty(item.UsedDate) ? item.UsedDate : "--";
               
                // Stored at bind time and cast back to int on click, so the tag holds the position
                // from the row's last bind.
                viewholder.Recording.Tag = position;
                // The handler is removed before being added, so a recycled row keeps a single one.
                viewholder.Recording.Click -= RecordingItemClick;
                viewholder.Recording.Click += RecordingItemClick;
            }
            catch (System.Exception ex)
            {
                // Exceptions during binding are logged rather than thrown, so the row stays as far
                // as the bind got.
                EvveVik.Android.Common.Utils.LogException(activity, ex);
            }
        }

        private void RecordingItemClick(object sender, EventArgs e)
        {
            try {
                // The sender is the row container whose Tag was set in OnBindViewHolder. A failed
                // cast or an error in the listener is logged instead of thrown.
                var position = (int)((LinearLayout)sender).Tag;
                callHome.recording_selection_click(position);
            }
            catch (System.Exception ex)
            {
                EvveVik.Android.Common.Utils.LogException(activity, ex);
            }
        }

        public override int ItemCount => items.Count;
    }

    /// <summary>
    /// Plain row model whose strings, dates included, are shown as given.
    /// </summary>
    public class RecordingData
    {
        public string Title { get; set; }
        public string ID { get; set; }
        public string ModifiedDate { get; set; }
        public string UsedDate { get; set; }
    }
    /// <summary>
    /// Looks up the row's four text fields and the clickable container once per inflated view.
    /// </summary>
    public class RecordingListAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView Recordingname { get; set; }
        public TextView Id { get; set; }
        public TextView Modified { get; set; }
        public TextView Used { get; set; }
        public LinearLayout Recording { get; set; }
        public RecordingListAdapterViewHolder(View itemView) : base(itemView)
        {
            Recordingname = itemView.FindViewById<TextView>(Resource.Id.tv_recordingname);
            Id = itemView.FindViewById<TextView>(Resource.Id.tv_id);
            Modified = itemView.FindViewById<TextView>(Resource.Id.tv_modified);
            Used = itemView.FindViewById<TextView>(Resource.Id.tv_used);
            Recording = itemView.FindViewById<LinearLayout>(Resource.Id.ll_recordings);
        }
    }

}
