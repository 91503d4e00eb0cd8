// Stand-in for Telerik's Com.Telerik.Widget.List: RadListView, its adapters (with group headers), holders and behaviors (phone stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Com.Telerik.Android.Common;

namespace Com.Telerik.Widget.List
{
    /// <summary>A list that shows a holder for every row of its adapter (group headers included).</summary>
    public class RadListView : RecyclerView
    {

        public RadListView(Context context) : base(context) { }
        public RadListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RadListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// The behavior is dropped in this stub, so sticky headers never take effect, unlike
        /// Telerik's list, which attaches its behaviors.
        /// </summary>
        public void AddBehavior(ListViewBehavior behavior)
        {
        }
    }

    public class ListViewHolder : RecyclerView.ViewHolder
    {
        public ListViewHolder(View itemView) : base(itemView) { }
        protected ListViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>An adapter over a list of items, one row each.</summary>
    public class ListViewAdapter : RecyclerView.Adapter
    {
        public ListViewAdapter(IList items)
        {
            Items = items ?? new List<Java.Lang.Object>();
        }

        public IList Items { get; }

        public virtual Java.Lang.Object GetItem(int position) => (Java.Lang.Object)Items[position];

        public override int ItemCount => Items.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) =>
            throw new InvalidOperationException(GetType().FullName + " makes no view holders.");

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
        }
    }

    /// <summary>An adapter that groups its items by the group descriptors: a header row per group, then its items.</summary>
    public class ListViewDataSourceAdapter : ListViewAdapter
    {
        public const int ItemViewType = 0;
        public const int GroupViewType = 1;

        readonly List<IFunction> groupDescriptors = new List<IFunction>();
        readonly List<(bool IsGroup, Java.Lang.Object Value)> rows = new List<(bool, Java.Lang.Object)>();

        public ListViewDataSourceAdapter(IList items) : base(items)
        {
            BuildRows();
        }

        /// <summary>Groups the rows (again) by this descriptor as well and shows them anew.</summary>
        public void AddGroupDescriptor(IFunction descriptor)
        {
            groupDescriptors.Add(descriptor);
            BuildRows();
            NotifyDataSetChanged();
        }

        public override int ItemCount => rows.Count;

        public override Java.Lang.Object GetItem(int position) => rows[position].Value;

        public override int GetItemViewType(int position) => rows[position].IsGroup ? GroupViewType : ItemViewType;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) =>
            viewType == GroupViewType ? OnCreateGroupViewHolder(parent, viewType) : OnCreateItemViewHolder(parent, viewType);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var row = rows[position];
            if (row.IsGroup)
                OnBindGroupViewHolder((ListViewHolder)holder, row.Value);
            else
                OnBindItemViewHolder((ListViewHolder)holder, row.Value);
        }

        public virtual ListViewHolder OnCreateItemViewHolder(ViewGroup parent, int viewType) =>
            throw new InvalidOperationException(GetType().FullName + " makes no item view holders.");

        public virtual void OnBindItemViewHolder(ListViewHolder holder, Java.Lang.Object entity)
        {
        }

        public virtual ListViewHolder OnCreateGroupViewHolder(ViewGroup parent, int viewType) =>
            throw new InvalidOperationException(GetType().FullName + " makes no group view holders.");

        public virtual void OnBindGroupViewHolder(ListViewHolder holder, Java.Lang.Object groupKey)
        {
        }

        void BuildRows()
        {
            rows.Clear();
            var all = new List<Java.Lang.Object>();
            foreach (var item in Items)
                all.Add((Java.Lang.Object)item);
            AddRows(all, 0);
        }

        /// <summary>Groups by the descriptor at the given level, in the order the keys first appear.</summary>
        void AddRows(List<Java.Lang.Object> items, int level)
        {
            if (level >= groupDescriptors.Count)
            {
                foreach (var item in items)
                    rows.Add((false, item));
                return;
            }
            var keys = new List<Java.Lang.Object>();
            var groups = new Dictionary<string, List<Java.Lang.Object>>();
            foreach (var item in items)
            {
                var key = groupDescriptors[level].Apply(item);
                var name = key?.ToString() ?? "";
                if (!groups.TryGetValue(name, out var members))
                {
                    groups[name] = members = new List<Java.Lang.Object>();
                    keys.Add(key);
                }
                members.Add(item);
            }
            foreach (var key in keys)
            {
                rows.Add((true, key));
                AddRows(groups[key?.ToString() ?? ""], level + 1);
            }
        }
    }

    public abstract class ListViewBehavior : Java.Lang.Object
    {
    }

    /// <summary>Keeps the header of the group at the top pinned while its rows scroll.</summary>
    public class StickyHeaderBehavior : ListViewBehavior
    {
    }
}
