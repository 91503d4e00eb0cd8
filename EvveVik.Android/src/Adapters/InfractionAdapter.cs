/*
 * Shows a list of infractions, each with its description and a checkbox image chosen from
 * IsSelected. The adapter never changes the selection itself. A tap raises ItemClick with the
 * position, and UpdateList redraws a single row once the caller has changed the item. GetAllData
 * returns the same list the adapter reads from.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;
using EvveVik.Entity;

namespace EvveVik.Android.Adapters
{
    public class InfractionAdapter: RecyclerView.Adapter
    {
        readonly List<Infraction> datalist;

        public event EventHandler<int> ItemClick;

        public InfractionAdapter(List<Infraction> _list)
        {
            datalist = _list;
        }
        public override int ItemCount => datalist.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            InfractionAdapterViewHolder viewHolder = holder as InfractionAdapterViewHolder;

            Infraction item = datalist[position];

            viewHolder.Desc.Text = item.Description;

            // Both branches set an image, so a recycled row always shows its current item's state.
            if (item.IsSelected)
            {
                viewHolder.Checbox.SetImageResource(Resource.Drawable.checked_checkbox);
            }
            else
            {
                viewHolder.Checbox.SetImageResource(Resource.Drawable.checkbox);
            }

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.infraction_list, parent, false);

            // The holder forwards taps to OnClick with the row's layout position.
            InfractionAdapterViewHolder viewHolder = new InfractionAdapterViewHolder(itemView, OnClick);

            return viewHolder;
        }

        /// <summary>
        /// With no subscribers, a tap does nothing.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
            {
                ItemClick(this, position);
            }
        }

        /// <summary>
        /// Rebinds only this position, so the checkbox image is read again from IsSelected.
        /// </summary>
        public void UpdateList(int position)
        {
            this.NotifyItemChanged(position);
        }

        public List<Infraction> GetAllData()
        {
            return datalist;
        }
    }


    public class InfractionAdapterViewHolder : RecyclerView.ViewHolder
    {

        public TextView Desc { get; set; }
        
        public ImageView Checbox { get; set; }

        public View view { get; set; }

        /// <summary>
        /// The click handler is attached once per holder at creation, and LayoutPosition is read
        /// when the row is tapped.
        /// </summary>
        public InfractionAdapterViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            Desc = itemView.FindViewById<TextView>(Resource.Id.desc_text);
            Checbox = itemView.FindViewById<ImageView>(Resource.Id.checkBoxImageView);
            view = itemView.FindViewById<View>(Resource.Id.view);

            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
