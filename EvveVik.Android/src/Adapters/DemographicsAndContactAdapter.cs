/*
 * Lists demographic fields as tappable rows, each with a circle icon that shows a check when the
 * field's IsSelected is true. The adapter never changes IsSelected itself. A tap only raises
 * ItemClick with the row position, and the icon changes only when that row is bound again after
 * the flag has changed.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Common;
using EvveVik.Entity;

namespace EvveVik.Android.Adapters
{
    class DemographicsAndContactAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        private readonly List<StudentDemoFieldResponse> demoFieldResult;
        private readonly Activity activity;

        /// <summary>
        /// Raised with the tapped row's position; nothing happens when no one has subscribed.
        /// </summary>
        public event EventHandler<int> ItemClick;

        public DemographicsAndContactAdapter(List<StudentDemoFieldResponse> _demoFieldResult, Activity _activity)
        {
            demoFieldResult = _demoFieldResult;
            activity = _activity;
        }

        public override int ItemCount => demoFieldResult.Count;

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                DemographicsAndContactViewHolder viewHolder = holder as DemographicsAndContactViewHolder;
                var item = demoFieldResult[position];
                viewHolder.Name.Text = item.FieldName;
                // The row position is stored as the icon's tag and overwritten on each bind, so it
                // follows the holder through recycling.
                viewHolder.ImgCheckBox.Tag = position;
                if (item.IsSelected)
                {
                    // Both branches set the image, so a recycled row never keeps the previous
                    // field's state.
                    viewHolder.ImgCheckBox.SetImageResource(Resource.Drawable.ic_check_circle);

                }
                else
                {
                    viewHolder.ImgCheckBox.SetImageResource(Resource.Drawable.ic_action_circle);
                }

            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }

        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.search_search_fields, parent, false);

            return new DemographicsAndContactViewHolder(itemView, OnClick);
        }

        private void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        /// <summary>
        /// Returns the same list the adapter was built with, not a copy, so changes made through it
        /// appear once the affected rows are rebound.
        /// </summary>
        public List<StudentDemoFieldResponse> GetData()
        {
            return demoFieldResult;
        }
    }

    /// <summary>
    /// The click handler is attached once per inflated view and reports LayoutPosition at tap time,
    /// so a recycled view reports its current row.
    /// </summary>
    public class DemographicsAndContactViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {
        public TextView Name { get; set; }
        public ImageView ImgCheckBox { get; set; }

        public DemographicsAndContactViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            Name = itemView.FindViewById<TextView>(Resource.Id.textView_name);
            ImgCheckBox = itemView.FindViewById<ImageView>(Resource.Id.img_ckbox);

            itemView.Click += (sender, e) =>
            {
                listener(LayoutPosition);
            };
        }
    }
}
