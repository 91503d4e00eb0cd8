/*
 * A reusable adapter that inflates every row from one layout resource and wraps it in a holder of
 * type V. It then fills the holder through the binder delegate supplied at construction, passing
 * the item, the holder and the position. The same list is handed back by GetData, and ShowDivider
 * tells a binder whether a row is the last one.
 */
using System;
using System.Collections.Generic;

using AndroidX.RecyclerView.Widget;
using Android.Views;
using EvveVik.Android.Adapters;

namespace EvveVik.Android.Adapters
{
    public class GenericAdapter<T, V> : RecyclerView.Adapter where V : RecyclerView.ViewHolder
    {
        readonly List<T> DataList;
        private readonly Action<T, V, int> binder;
        private readonly int resourceLayout;

        public GenericAdapter(List<T> _DataList, Action<T, V, int> _binder, int _resourceLayout)
        {
            DataList = _DataList;
            binder = _binder;
            resourceLayout = _resourceLayout;
        }

        /// <summary>
        /// Each item's id is simply its position.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(resourceLayout, parent, false);

            // V is created by reflection, so it must have a public constructor that takes a single
            // View; otherwise Activator throws.
            return Activator.CreateInstance(typeof(V), view) as V;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = this.DataList[position];

            var row = holder as V;
            // The binder must set every piece of view state, because the holder may be a recycled
            // one.
            this.binder.Invoke(item, row, position);
        }

        public bool ShowDivider(int position)
        {
            // Returns false only for the last row. For example, with 4 items, positions 0 to 2
            // return true and position 3 returns false.
            return (position + 1) == DataList.Count ? false : true;
        }

        public override int ItemCount => DataList.Count;

        public List<T> GetData()
        {
            return DataList;
        }
    }
}
