// Stand-in for AndroidX.ViewPager2.Widget.ViewPager2: pages from a RecyclerView adapter, the current one shown (phone stand-in).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace AndroidX.ViewPager2.Widget
{
    using RecyclerView = global::AndroidX.RecyclerView.Widget.RecyclerView;

    /// <summary>Shows the current item of its adapter: a holder is created and bound for it, its ItemView is the pager's child.</summary>
    public class ViewPager2 : ViewGroup
    {
        public const int OrientationHorizontal = 0;

        RecyclerView.Adapter adapter;
        RecyclerView.ViewHolder page;
        int currentItem;
        readonly Observer observer;
        readonly List<OnPageChangeCallback> callbacks = new List<OnPageChangeCallback>();

        public ViewPager2(Context context) : this(context, null) { }
        public ViewPager2(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }
        public ViewPager2(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected ViewPager2(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { observer = new Observer(this); }

        /// <summary>
        /// Orientation is only stored in this stub; ViewPager2 lays its pages out vertically when
        /// it is set to vertical.
        /// </summary>
        public int Orientation { get; set; } = OrientationHorizontal;

        public RecyclerView.Adapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.UnregisterAdapterDataObserver(observer);
                    DropPage();
                }
                adapter = value;
                currentItem = 0;
                if (adapter != null)
                {
                    adapter.RegisterAdapterDataObserver(observer);
                    ShowPage();
                    if (adapter.ItemCount > 0)
                        RaisePageSelected(0);
                }
            }
        }

        public int CurrentItem => currentItem;

        /// <summary>
        /// smoothScroll is ignored in this stub; ViewPager2 animates the move to the page when it
        /// is true.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.ItemCount <= 0)
                return;
            item = Math.Max(0, Math.Min(item, adapter.ItemCount - 1));
            if (item == currentItem && page != null)
                return;
            currentItem = item;
            ShowPage();
            RaisePageSelected(item);
        }

        public void RegisterOnPageChangeCallback(OnPageChangeCallback callback) { callbacks.Add(callback); }

        void RaisePageSelected(int position)
        {
            foreach (var c in callbacks.ToArray())
                c.OnPageSelected(position);
        }

        void DropPage()
        {
            if (page == null)
                return;
            RemoveView(page.ItemView);
            adapter.OnViewRecycled(page);
            page = null;
        }

        void ShowPage()
        {
            DropPage();
            int count = adapter.ItemCount;
            if (count == 0)
                return;
            if (currentItem >= count)
                currentItem = count - 1;
            int type = adapter.GetItemViewType(currentItem);
            page = adapter.CreateViewHolder(this, type);
            AddView(page.ItemView);
            adapter.BindViewHolder(page, currentItem);
        }

        void DataChanged()
        {
            if (adapter != null)
                ShowPage();
        }

        sealed class Observer : RecyclerView.AdapterDataObserver
        {
            readonly ViewPager2 pager;

            public Observer(ViewPager2 pager) { this.pager = pager; }

            public override void OnChanged() => pager.DataChanged();
            public override void OnItemRangeChanged(int positionStart, int itemCount) => pager.DataChanged();
            public override void OnItemRangeInserted(int positionStart, int itemCount) => pager.DataChanged();
            public override void OnItemRangeRemoved(int positionStart, int itemCount) => pager.DataChanged();
        }

        public abstract class OnPageChangeCallback : Java.Lang.Object
        {
            public virtual void OnPageSelected(int position) { }
        }
    }
}
