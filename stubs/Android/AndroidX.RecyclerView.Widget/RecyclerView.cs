// Stand-in for AndroidX.RecyclerView.Widget.RecyclerView and its adapter, holder, layout managers and decorations (phone stand-in).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    /// <summary>
    /// A list that creates and binds a holder for every item of its adapter and shows each holder's
    /// ItemView as its child, in item order.
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        internal const int NoPosition = -1;

        Adapter adapter;
        LayoutManager layoutManager;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }
        public int ItemDecorationCount => decorations.Count;
        internal int ScrolledToPosition { get; private set; }

        public Adapter GetAdapter() => adapter;

        public virtual void SetAdapter(Adapter newAdapter)
        {
            adapter?.Detach(this);
            adapter = newAdapter;
            adapter?.Attach(this);
            Rebuild();
        }

        public LayoutManager GetLayoutManager() => layoutManager;

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            layoutManager = layout;
            if (layout != null)
                layout.RecyclerView = this;
        }

        public void AddItemDecoration(ItemDecoration decor) { decorations.Add(decor); }
        public void RemoveItemDecorationAt(int index) { decorations.RemoveAt(index); }

        /// <summary>Every item is laid out; the list remembers the item scrolled to.</summary>
        public virtual void ScrollToPosition(int position) { ScrolledToPosition = position; }

        /// <summary>The screen lists the items (#1, #2 ...).</summary>
        protected internal override bool ListsItems => true;

        /// <summary>Every child of the list carries the list's own layout params, as on the phone.</summary>
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (!(@params is LayoutParams))
                @params = @params == null ? new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) : new LayoutParams(@params);
            base.AddView(child, index, @params);
        }

        /// <summary>Creates and binds a holder for every item and shows them as the children.</summary>
        internal void Rebuild()
        {
            foreach (var h in holders)
                h.Owner = null;
            holders.Clear();
            RemoveAllViews();
            if (adapter == null)
                return;
            int count = adapter.ItemCount;
            // A holder is made for every item and none is reused, so OnViewRecycled is never
            // called, unlike AndroidX, which makes holders only for shown items and recycles them.
            for (int i = 0; i < count; i++)
            {
                var h = CreateAndBind(i);
                holders.Add(h);
                AddView(h.ItemView);
            }
        }

        ViewHolder CreateAndBind(int position)
        {
            var h = adapter.CreateViewHolder(this, adapter.GetItemViewType(position));
            h.Owner = this;
            h.Position = position;
            adapter.BindViewHolder(h, position);
            return h;
        }

        /// <summary>Items changed in place: each gets a freshly bound holder (all are made again when the count changed).</summary>
        internal void ItemsChanged(int start, int count)
        {
            if (adapter == null)
                return;
            if (holders.Count != adapter.ItemCount)
            {
                Rebuild();
                return;
            }
            for (int i = Math.Max(0, start); i < start + count && i < holders.Count; i++)
            {
                var old = holders[i];
                var h = CreateAndBind(i);
                old.Owner = null;
                holders[i] = h;
                int index = IndexOfChild(old.ItemView);
                RemoveView(old.ItemView);
                AddView(h.ItemView, index < 0 ? i : index);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            readonly List<RecyclerView> recyclers = new List<RecyclerView>();
            readonly List<AdapterDataObserver> observers = new List<AdapterDataObserver>();

            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => -1;
            public virtual void OnViewRecycled(ViewHolder holder) { }

            internal ViewHolder CreateViewHolder(ViewGroup parent, int viewType) => OnCreateViewHolder(parent, viewType);
            internal void BindViewHolder(ViewHolder holder, int position) => OnBindViewHolder(holder, position);

            internal void Attach(RecyclerView rv) { recyclers.Add(rv); }
            internal void Detach(RecyclerView rv) { recyclers.Remove(rv); }

            public void RegisterAdapterDataObserver(AdapterDataObserver observer) { observers.Add(observer); }
            public void UnregisterAdapterDataObserver(AdapterDataObserver observer) { observers.Remove(observer); }

            public void NotifyDataSetChanged()
            {
                foreach (var rv in recyclers.ToArray()) rv.Rebuild();
                foreach (var o in observers.ToArray()) o.OnChanged();
            }

            public void NotifyItemChanged(int position)
            {
                foreach (var rv in recyclers.ToArray()) rv.ItemsChanged(position, 1);
                foreach (var o in observers.ToArray()) o.OnItemRangeChanged(position, 1);
            }

            public void NotifyItemRemoved(int position) => NotifyItemRangeRemoved(position, 1);

            public void NotifyItemRangeInserted(int positionStart, int itemCount)
            {
                // Inserts and removals rebuild every holder, where AndroidX rebinds and animates
                // only the given range.
                foreach (var rv in recyclers.ToArray()) rv.Rebuild();
                foreach (var o in observers.ToArray()) o.OnItemRangeInserted(positionStart, itemCount);
            }

            public void NotifyItemRangeRemoved(int positionStart, int itemCount)
            {
                foreach (var rv in recyclers.ToArray()) rv.Rebuild();
                foreach (var o in observers.ToArray()) o.OnItemRangeRemoved(positionStart, itemCount);
            }
        }

        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView));
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get; }
            internal RecyclerView Owner { get; set; }
            internal int Position { get; set; } = NoPosition;

            /// <summary>The item's position while the holder shows it, NoPosition once it was replaced.</summary>
            public int LayoutPosition => Owner == null ? NoPosition : Position;
            public int BindingAdapterPosition => LayoutPosition;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            internal RecyclerView RecyclerView { get; set; }

            internal int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
            public virtual bool SupportsPredictiveItemAnimations() => false;
            public virtual void ScrollToPosition(int position) => RecyclerView?.ScrollToPosition(position);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }

        public class State : Java.Lang.Object
        {
        }

        /// <summary>Drawing over the items; the phone draws nothing, so it keeps the decorations only.</summary>
        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void OnDrawOver(Android.Graphics.Canvas c, RecyclerView parent, State state) { }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }

        public class SimpleOnItemTouchListener : Java.Lang.Object
        {
            public virtual bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e) => false;
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        /// <summary>
        /// reverseLayout is ignored, unlike AndroidX, where true lays the items out from the end.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; }
        /// <summary>
        /// The attributes are ignored and the orientation is always vertical, unlike AndroidX,
        /// which reads orientation and reverse layout from them.
        /// </summary>
        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Orientation = Vertical; }

        public int Orientation { get; set; }

        /// <summary>Every item is laid out, so the first shown is the one scrolled to.</summary>
        public int FindFirstVisibleItemPosition() => ItemCount == 0 ? RecyclerView.NoPosition : Math.Min(RecyclerView?.ScrolledToPosition ?? 0, ItemCount - 1);
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }

        public int SpanCount { get; set; }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = LinearLayoutManager.Horizontal;
        public const int Vertical = LinearLayoutManager.Vertical;

        /// <summary>
        /// Drawable stays null until set, unlike AndroidX, which takes the theme's list divider
        /// here.
        /// </summary>
        public DividerItemDecoration(Context context, int orientation) { Orientation = orientation; }

        public int Orientation { get; }
        public Android.Graphics.Drawables.Drawable Drawable { get; set; }
    }
}
