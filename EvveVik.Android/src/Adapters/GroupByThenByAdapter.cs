/*
 * Shows FieldResponse entries as a name beside a checkbox image chosen by IsSelected. Taps are
 * reported through ItemClick as positions. GetData hands back the same list the adapter was built
 * with, so flags changed on its entries can be read from it.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Common;
using EvveVik.Entity;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    public class GroupByThenByAdapter : RecyclerView.Adapter
    {
        readonly List<FieldResponse> items;
        readonly Activity activity;
        public event EventHandler<int> ItemClick;

        public GroupByThenByAdapter(Activity _activity, List<FieldResponse> content)
        {
            items = content;
            activity = _activity;
        }

        public override int ItemCount => items != null ? items.Count : 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                var item = items[position];

                GroupByThenByHolder vh = viewHolder as GroupByThenByHolder;

                vh.Name.Text = item.FieldName;

                // Both states set an image, so a recycled row never keeps the previous entry's
                // checkbox.
                SetCheckBox(item.IsSelected, vh);
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        void SetCheckBox(bool status, GroupByThenByHolder holder)
        {
            if(status == true)
            {
                holder.Field.SetImageResource(Resource.Drawable.checkbox_selected);
            }
            else
            {
                holder.Field.SetImageResource(Resource.Drawable.checkbox_background);
            }
        }

        public List<FieldResponse> GetData()
        {
            // Returns the held list itself, not a copy.
            return items;
        }
        void OnClick(int position)
        {
            // Exceptions thrown by ItemClick subscribers are caught here and passed to
            // Common.Utils.LogException, so they do not reach the view's click handler.
            try
            {
                ItemClick?.Invoke(this, position);
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new GroupByThenByHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.GroupBy, parent, false), OnClick);
        }

        public class GroupByThenByHolder : RecyclerView.ViewHolder
        {
            public ImageView Field { get; set; }
            public TextView Name { get; set; }

            public GroupByThenByHolder(View itemView, Action<int> listener) : base(itemView)
            {
                Field = itemView.FindViewById<ImageView>(Resource.Id.checkbox);
                Name = itemView.FindViewById<TextView>(Resource.Id.name);
                // LayoutPosition is read when the tap happens, not when the row was bound.
                itemView.Click += (sender, e) => listener(base.LayoutPosition);
            }
        }

    }
}
