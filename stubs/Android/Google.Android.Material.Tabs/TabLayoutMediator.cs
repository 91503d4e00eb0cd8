// Stand-in for Google.Android.Material.Tabs.TabLayoutMediator: keeps a TabLayout and a ViewPager2 in step (phone stand-in).
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;

namespace Google.Android.Material.Tabs
{
    public class TabLayoutMediator : Java.Lang.Object
    {
        readonly TabLayout tabLayout;
        readonly ViewPager2 viewPager;
        readonly bool autoRefresh;
        readonly ITabConfigurationStrategy strategy;
        RecyclerView.Adapter adapter;
        Link link;
        bool populating;

        public TabLayoutMediator(TabLayout tabLayout, ViewPager2 viewPager, ITabConfigurationStrategy tabConfigurationStrategy)
            : this(tabLayout, viewPager, true, tabConfigurationStrategy) { }

        public TabLayoutMediator(TabLayout tabLayout, ViewPager2 viewPager, bool autoRefresh, ITabConfigurationStrategy tabConfigurationStrategy)
        {
            this.tabLayout = tabLayout;
            this.viewPager = viewPager;
            this.autoRefresh = autoRefresh;
            strategy = tabConfigurationStrategy;
        }

        /// <summary>Makes a tab per page (named by the strategy) and links page and tab selection both ways.</summary>
        public void Attach()
        {
            if (link != null)
                throw new Java.Lang.IllegalStateException("TabLayoutMediator is already attached");
            adapter = viewPager.Adapter ?? throw new Java.Lang.IllegalStateException("TabLayoutMediator attached before ViewPager2 has an adapter");
            link = new Link(this);
            viewPager.RegisterOnPageChangeCallback(link.Pages);
            tabLayout.AddOnTabSelectedListener(link);
            if (autoRefresh)
                adapter.RegisterAdapterDataObserver(link.Data);
            Populate();
        }


        void Populate()
        {
            populating = true;
            tabLayout.RemoveAllTabs();
            int count = adapter.ItemCount;
            for (int i = 0; i < count; i++)
            {
                var tab = tabLayout.NewTab();
                strategy.OnConfigureTab(tab, i);
                tabLayout.AddTab(tab, false);
            }
            if (count > 0)
                tabLayout.SelectTab(tabLayout.GetTabAt(System.Math.Min(viewPager.CurrentItem, count - 1)));
            populating = false;
        }

        public interface ITabConfigurationStrategy : IJavaObject
        {
            void OnConfigureTab(TabLayout.Tab tab, int position);
        }

        sealed class Link : Java.Lang.Object, TabLayout.IOnTabSelectedListener
        {
            readonly TabLayoutMediator owner;

            public Link(TabLayoutMediator owner)
            {
                this.owner = owner;
                Pages = new PageCallback(owner);
                Data = new DataObserver(owner);
            }

            public PageCallback Pages { get; }
            public DataObserver Data { get; }

            public void OnTabSelected(TabLayout.Tab tab)
            {
                if (!owner.populating)
                    owner.viewPager.SetCurrentItem(tab.Position, true);
            }

            public void OnTabUnselected(TabLayout.Tab tab) { }
            public void OnTabReselected(TabLayout.Tab tab) { }
        }

        sealed class PageCallback : ViewPager2.OnPageChangeCallback
        {
            readonly TabLayoutMediator owner;

            public PageCallback(TabLayoutMediator owner) { this.owner = owner; }

            /// <summary>
            /// Only follows the selected page; the library's callback also moves the tab indicator
            /// while pages scroll.
            /// </summary>
            public override void OnPageSelected(int position)
            {
                var tabs = owner.tabLayout;
                if (tabs.SelectedTabPosition != position && position < tabs.TabCount)
                    tabs.SelectTab(tabs.GetTabAt(position));
            }
        }

        /// <summary>
        /// Repopulates only on change, insert and remove; the library's observer also repopulates
        /// when a range of items changes or moves.
        /// </summary>
        sealed class DataObserver : RecyclerView.AdapterDataObserver
        {
            readonly TabLayoutMediator owner;

            public DataObserver(TabLayoutMediator owner) { this.owner = owner; }

            public override void OnChanged() => owner.Populate();
            public override void OnItemRangeInserted(int positionStart, int itemCount) => owner.Populate();
            public override void OnItemRangeRemoved(int positionStart, int itemCount) => owner.Populate();
        }
    }
}
