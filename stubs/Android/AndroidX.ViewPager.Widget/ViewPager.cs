// Stand-in for AndroidX.ViewPager.Widget.ViewPager and PagerAdapter: pages from an adapter, the current one shown (phone stand-in).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.ViewPager.Widget
{
    /// <summary>
    /// Holds the pages of its adapter around the current one (OffscreenPageLimit on each side), each in
    /// a page frame; only the current page's frame is visible.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int currentItem;
        int offscreenPageLimit = 1;
        readonly Dictionary<int, Page> pages = new Dictionary<int, Page>();
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        const int ScrollStateIdle = 0;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                var old = adapter;
                if (old != null)
                {
                    old.Observer = null;
                    old.StartUpdate(this);
                    foreach (var p in pages)
                        old.DestroyItem(this, p.Key, p.Value.Item);
                    old.FinishUpdate(this);
                    pages.Clear();
                    RemoveAllViews();
                }
                adapter = value;
                currentItem = 0;
                if (adapter != null)
                {
                    adapter.Observer = DataSetChanged;
                    Populate();
                }
            }
        }

        public int CurrentItem
        {
            get => currentItem;
            set => SetCurrentItem(value, true);
        }

        public int OffscreenPageLimit
        {
            get => offscreenPageLimit;
            set { offscreenPageLimit = Math.Max(1, value); Populate(); }
        }

        /// <summary>
        /// smoothScroll is ignored and OnPageScrolled is never raised, unlike AndroidX, which
        /// scrolls to the page and reports its offsets.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count <= 0)
                return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            bool changed = item != currentItem;
            currentItem = item;
            Populate();
            if (changed)
                RaisePageSelected(item);
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) { listeners.Add(listener); }
        internal void RemoveOnPageChangeListener(IOnPageChangeListener listener) { listeners.Remove(listener); }

        void RaisePageSelected(int position)
        {
            foreach (var l in listeners.ToArray())
                l.OnPageSelected(position);
            foreach (var l in listeners.ToArray())
                l.OnPageScrollStateChanged(ScrollStateIdle);
        }

        /// <summary>The frame that shows the page at a position (the fragment pager adapters put their fragment into it).</summary>
        internal ViewGroup FrameFor(int position)
        {
            if (!pages.TryGetValue(position, out var page))
            {
                page = new Page { Frame = new FrameLayout(Context) };
                pages[position] = page;
            }
            return page.Frame;
        }

        void Populate()
        {
            if (adapter == null)
                return;
            int count = adapter.Count;
            if (currentItem >= count)
                currentItem = Math.Max(0, count - 1);
            int first = Math.Max(0, currentItem - offscreenPageLimit);
            int last = Math.Min(count - 1, currentItem + offscreenPageLimit);
            adapter.StartUpdate(this);
            foreach (var p in new List<int>(pages.Keys))
                if (p < first || p > last)
                {
                    adapter.DestroyItem(this, p, pages[p].Item);
                    RemoveView(pages[p].Frame);
                    pages.Remove(p);
                }
            for (int p = first; p <= last; p++)
            {
                FrameFor(p);
                var page = pages[p];
                if (page.Item == null)
                    page.Item = adapter.InstantiateItem(this, p);
            }
            for (int p = first; p <= last; p++)
            {
                var frame = pages[p].Frame;
                if (frame.Parent == null)
                    AddView(frame, Math.Min(ChildCount, p - first));
                frame.Visibility = p == currentItem ? ViewStates.Visible : ViewStates.Gone;
            }
            if (count > 0 && pages.TryGetValue(currentItem, out var current))
                adapter.SetPrimaryItem(this, currentItem, current.Item);
            adapter.FinishUpdate(this);
        }

        /// <summary>The adapter's data changed: pages whose position is now NONE are made again.</summary>
        void DataSetChanged()
        {
            adapter.StartUpdate(this);
            foreach (var p in new List<int>(pages.Keys))
            {
                var page = pages[p];
                int newPosition = adapter.GetItemPosition(page.Item);
                // A page whose new position differs from its key keeps its old slot, unlike
                // AndroidX, which moves it to the position GetItemPosition gives.
                if (newPosition == PagerAdapter.PositionNone || p >= adapter.Count)
                {
                    adapter.DestroyItem(this, p, page.Item);
                    RemoveView(page.Frame);
                    pages.Remove(p);
                }
            }
            adapter.FinishUpdate(this);
            Populate();
        }

        sealed class Page
        {
            public FrameLayout Frame;
            public Java.Lang.Object Item;
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal Action Observer { get; set; }

        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.IllegalStateException("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new Java.Lang.IllegalStateException("Required method destroyItem was not overridden");
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();

        public virtual void NotifyDataSetChanged()
        {
            Observer?.Invoke();
            DataSetChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raised after NotifyDataSetChanged (the tab strip linked to the pager listens).</summary>
        internal event EventHandler DataSetChanged;
    }
}
