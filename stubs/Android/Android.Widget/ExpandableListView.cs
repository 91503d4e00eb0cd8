// Stand-in for Android.Widget.ExpandableListView and BaseExpandableListAdapter (phone stand-in): a view for every group and every child of an expanded group.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        int GetChildrenCount(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        long GetGroupId(int groupPosition);
        long GetChildId(int groupPosition, int childPosition);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        internal event Action DataSetChanged;

        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);

        /// <summary>The lists showing this adapter bind their views again.</summary>
        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke();
    }

    public class ExpandableListView : ViewGroup
    {
        private readonly HashSet<int> expanded = new HashSet<int>();
        private readonly Dictionary<View, (int Group, int Child)> rows = new Dictionary<View, (int, int)>();
        private IExpandableListAdapter adapter;
        private bool binding, bindAgain;

        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Divider { get; set; }
        public IExpandableListAdapter ExpandableListAdapter => adapter;

        public event EventHandler<GroupClickEventArgs> GroupClick;
        public event EventHandler<ChildClickEventArgs> ChildClick;

        /// <summary>
        /// Group and child indicators are ignored here; Android draws them beside the rows.
        /// </summary>
        public void SetGroupIndicator(Drawable groupIndicator) { }
        public void SetChildIndicator(Drawable childIndicator) { }

        public void SetAdapter(IExpandableListAdapter value)
        {
            if (adapter is BaseExpandableListAdapter old) old.DataSetChanged -= Bind;
            adapter = value;
            expanded.Clear();
            if (adapter is BaseExpandableListAdapter added) added.DataSetChanged += Bind;
            Bind();
        }

        public bool IsGroupExpanded(int groupPosition) => expanded.Contains(groupPosition);

        public bool ExpandGroup(int groupPosition)
        {
            if (!expanded.Add(groupPosition)) return false;
            Bind();
            return true;
        }

        public bool ExpandGroup(int groupPosition, bool animate) => ExpandGroup(groupPosition);

        public bool CollapseGroup(int groupPosition)
        {
            if (!expanded.Remove(groupPosition)) return false;
            Bind();
            return true;
        }

        protected internal override bool ListsItems => true;

        /// <summary>Creates and binds a view for every group and every child of an expanded group.</summary>
        private void Bind()
        {
            if (binding) { bindAgain = true; return; }
            binding = true;
            try
            {
                for (int pass = 0; pass < 4; pass++)
                {
                    bindAgain = false;
                    RemoveAllViews();
                    rows.Clear();
                    if (adapter == null) break;
                    // Every row is built at once here, off-screen ones too; Android only builds
                    // the rows it shows.
                    for (int g = 0; g < adapter.GroupCount; g++)
                    {
                        bool isExpanded = expanded.Contains(g);
                        // convertView is always null here, so the adapter builds every row anew;
                        // Android passes recycled rows.
                        AddRow(adapter.GetGroupView(g, isExpanded, null, this), g, -1);
                        if (!isExpanded) continue;
                        int count = adapter.GetChildrenCount(g);
                        for (int c = 0; c < count; c++)
                            AddRow(adapter.GetChildView(g, c, c == count - 1, null, this), g, c);
                    }
                    if (!bindAgain) break;
                }
            }
            finally { binding = false; }
        }

        private void AddRow(View row, int group, int child)
        {
            if (row == null) return;
            AddView(row);
            rows[row] = (group, child);
        }

        /// <summary>A tap on a group row raises GroupClick (unhandled: expands or collapses); on a child row, ChildClick.</summary>
        protected internal override bool OnChildTapped(View row)
        {
            if (adapter == null || !rows.TryGetValue(row, out var pos)) return false;
            if (pos.Child < 0)
            {
                var e = new GroupClickEventArgs(this, row, pos.Group, adapter.GetGroupId(pos.Group));
                if (GroupClick != null) GroupClick(this, e); else e.Handled = false;
                if (!e.Handled)
                {
                    if (IsGroupExpanded(pos.Group)) CollapseGroup(pos.Group); else ExpandGroup(pos.Group);
                }
            }
            else
            {
                ChildClick?.Invoke(this, new ChildClickEventArgs(this, row, pos.Group, pos.Child, adapter.GetChildId(pos.Group, pos.Child)));
            }
            return true;
        }

        public class GroupClickEventArgs : EventArgs
        {
            public GroupClickEventArgs(ExpandableListView parent, View clickedView, int groupPosition, long id)
            {
                Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; Id = id; Handled = true;
            }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public long Id { get; }
        }

        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
            {
                Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; Handled = true;
            }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
        }
    }
}
