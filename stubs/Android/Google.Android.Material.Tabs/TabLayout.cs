// Stand-in for Google.Android.Material.Tabs.TabLayout: a strip of tabs, one selected (phone stand-in).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Tabs
{
    /// <summary>
    /// Holds its tabs (text or custom view, one selected) in a strip, its first child, one tab view
    /// per tab; selecting a tab tells the tab listeners and raises TabSelected.
    /// </summary>
    public class TabLayout : FrameLayout
    {
        readonly List<Tab> tabs = new List<Tab>();
        readonly List<IOnTabSelectedListener> listeners = new List<IOnTabSelectedListener>();
        readonly LinearLayout strip;
        Tab selected;
        AndroidX.ViewPager.Widget.ViewPager pager;
        PagerLink pagerLink;

        public TabLayout(Context context) : this(context, null) { }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            strip = new LinearLayout(context);
            AddView(strip);
        }

        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public int TabCount => tabs.Count;
        public int SelectedTabPosition => selected?.Position ?? -1;
        /// <summary>
        /// Stored only in this stub, unlike Material, which gives each tab its ripple.
        /// </summary>
        public ColorStateList TabRippleColor { get; set; }

        public Tab NewTab() => new Tab(this);

        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;

        /// <summary>Adds a tab at the end; the first tab of an empty strip is selected.</summary>
        public void AddTab(Tab tab) => AddTab(tab, tabs.Count == 0);

        public void AddTab(Tab tab, bool setSelected)
        {
            if (tab.Parent != this)
                throw new Java.Lang.IllegalArgumentException("Tab belongs to a different TabLayout.");
            tabs.Add(tab);
            strip.AddView(tab.View);
            if (setSelected)
                tab.Select();
        }

        internal void RemoveAllTabs()
        {
            tabs.Clear();
            strip.RemoveAllViews();
            selected = null;
        }

        public void AddOnTabSelectedListener(IOnTabSelectedListener listener) { if (!listeners.Contains(listener)) listeners.Add(listener); }
        internal void RemoveOnTabSelectedListener(IOnTabSelectedListener listener) { listeners.Remove(listener); }

        /// <summary>Selects a tab: the old one hears OnTabUnselected, the new one OnTabSelected and TabSelected; the selected one again OnTabReselected.</summary>
        internal void SelectTab(Tab tab)
        {
            var old = selected;
            if (old == tab)
            {
                if (tab != null)
                    foreach (var l in listeners.ToArray()) l.OnTabReselected(tab);
                return;
            }
            selected = tab;
            if (old != null)
            {
                old.View.Selected = false;
                foreach (var l in listeners.ToArray()) l.OnTabUnselected(old);
            }
            if (tab != null)
            {
                tab.View.Selected = true;
                foreach (var l in listeners.ToArray()) l.OnTabSelected(tab);
                TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
            }
        }

        /// <summary>Makes one tab per page of the pager's adapter (page titles) and links the selection both ways.</summary>
        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            if (pager != null && pagerLink != null)
            {
                pager.RemoveOnPageChangeListener(pagerLink);
                RemoveOnTabSelectedListener(pagerLink);
                pagerLink.Unwatch();
            }
            pager = viewPager;
            pagerLink = null;
            if (viewPager == null)
                return;
            pagerLink = new PagerLink(this, viewPager);
            viewPager.AddOnPageChangeListener(pagerLink);
            AddOnTabSelectedListener(pagerLink);
            pagerLink.Populate();
        }

        /// <summary>Keeps the tabs and a ViewPager in step: page titles as tabs (again when the adapter's data changes), page change selects the tab, tab selects the page.</summary>
        sealed class PagerLink : Java.Lang.Object, AndroidX.ViewPager.Widget.ViewPager.IOnPageChangeListener, IOnTabSelectedListener
        {
            readonly TabLayout tabs;
            readonly AndroidX.ViewPager.Widget.ViewPager pager;
            AndroidX.ViewPager.Widget.PagerAdapter watched;
            bool populating;

            public PagerLink(TabLayout tabs, AndroidX.ViewPager.Widget.ViewPager pager)
            {
                this.tabs = tabs;
                this.pager = pager;
            }

            public void Populate()
            {
                Unwatch();
                var adapter = pager.Adapter;
                populating = true;
                tabs.RemoveAllTabs();
                if (adapter != null)
                {
                    for (int i = 0; i < adapter.Count; i++)
                        tabs.AddTab(tabs.NewTab().SetText(adapter.GetPageTitle(i)), false);
                    if (tabs.TabCount > 0)
                        tabs.SelectTab(tabs.GetTabAt(Math.Min(pager.CurrentItem, tabs.TabCount - 1)));
                    watched = adapter;
                    adapter.DataSetChanged += AdapterChanged;
                }
                populating = false;
            }

            public void Unwatch()
            {
                if (watched != null)
                    watched.DataSetChanged -= AdapterChanged;
                watched = null;
            }

            void AdapterChanged(object sender, EventArgs e) => Populate();

            public void OnPageScrollStateChanged(int state) { }
            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }

            public void OnPageSelected(int position)
            {
                if (tabs.SelectedTabPosition != position && position < tabs.TabCount)
                    tabs.SelectTab(tabs.GetTabAt(position));
            }

            public void OnTabSelected(Tab tab)
            {
                if (!populating)
                    pager.CurrentItem = tab.Position;
            }

            public void OnTabUnselected(Tab tab) { }
            public void OnTabReselected(Tab tab) { }
        }

        public class Tab : Java.Lang.Object
        {
            View customView;
            readonly TextView label;

            internal Tab(TabLayout parent)
            {
                Parent = parent;
                View = new TabView(parent.Context, this);
                label = new TextView(parent.Context);
                View.AddView(label);
            }

            public TabLayout Parent { get; }
            public TabView View { get; }
            public int Position => Parent.tabs.IndexOf(this);
            public View CustomView => customView;

            public Tab SetText(string value)
            {
                label.Text = value;
                return this;
            }

            /// <summary>The custom view replaces the tab's own text in its tab view.</summary>
            public Tab SetCustomView(View view)
            {
                if (customView != null)
                    View.RemoveView(customView);
                customView = view;
                label.Visibility = view == null ? ViewStates.Visible : ViewStates.Gone;
                if (view != null)
                    View.AddView(view);
                return this;
            }

            public void Select() => Parent.SelectTab(this);
        }

        /// <summary>The view of one tab in the strip; a tap selects the tab.</summary>
        public class TabView : LinearLayout
        {
            readonly Tab tab;

            internal TabView(Context context, Tab tab) : base(context)
            {
                this.tab = tab;
            }

            protected internal override bool TakesTap => true;

            public override bool PerformClick()
            {
                base.PerformClick();
                tab.Select();
                return true;
            }
        }

        public interface IOnTabSelectedListener : IJavaObject
        {
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
            void OnTabReselected(Tab tab);
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }
    }
}
