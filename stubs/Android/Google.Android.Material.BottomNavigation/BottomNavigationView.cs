// Stand-in for Google.Android.Material.BottomNavigation.BottomNavigationView: the tab bar at the bottom of a screen (phone stand-in).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.BottomNavigation
{
    /// <summary>
    /// Holds the items of its menu (app:menu, or inflated later), one checked; each item is shown as a child
    /// view with the item's id and title. Selecting an item raises NavigationItemSelected; the item is
    /// checked when the app handles it.
    /// </summary>
    public class BottomNavigationView : FrameLayout
    {
        readonly global::Android.Views.Menu menu = new global::Android.Views.Menu { SingleChecked = true };
        readonly LinearLayout bar;

        public BottomNavigationView(Context context) : this(context, null) { }

        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            bar = new LinearLayout(context);
            AddView(bar);
            string menuRef = attrs?.GetAttributeValue("http://schemas.android.com/apk/res-auto", "menu");
            if (menuRef != null && menuRef.StartsWith("@menu/"))
            {
                int id = StandIn.Device.Registry.IdOf("menu", menuRef.Substring("@menu/".Length));
                if (id != 0)
                    InflateMenu(id);
            }
        }

        public BottomNavigationView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected BottomNavigationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public IMenu Menu => menu;
        public ColorStateList ItemIconTintList { get; set; }

        public int SelectedItemId
        {
            get
            {
                foreach (var item in menu.Items)
                    if (item.IsChecked)
                        return item.ItemId;
                return 0;
            }
            set
            {
                var item = menu.FindItem(value);
                if (item != null)
                    Select(item);
            }
        }

        void InflateMenu(int resId)
        {
            StandIn.Inflater.InflateMenu(resId, menu);
            bool anyChecked = false;
            foreach (var item in menu.Items)
                anyChecked |= item.IsChecked;
            if (!anyChecked && menu.Size() > 0)
                menu.GetItem(0).SetChecked(true);
            bar.RemoveAllViews();
            foreach (var item in menu.Items)
                bar.AddView(new ItemView(Context, this, item));
        }

        /// <summary>The user taps an item (or the app sets SelectedItemId): NavigationItemSelected, and the item is checked when handled.</summary>
        internal void Select(IMenuItem item)
        {
            if (!item.IsEnabled)
                return;
            bool handled = true;
            if (NavigationItemSelected != null)
            {
                var e = new NavigationItemSelectedEventArgs(true, item);
                NavigationItemSelected(this, e);
                handled = e.Handled;
            }
            if (handled)
                item.SetChecked(true);
        }

        /// <summary>One item of the bar: the item's id and title, checked when the item is.</summary>
        public class ItemView : CompoundButton
        {
            readonly BottomNavigationView owner;
            readonly IMenuItem item;

            internal ItemView(Context context, BottomNavigationView owner, global::Android.Views.MenuItem item) : base(context)
            {
                this.owner = owner;
                this.item = item;
                Id = item.ItemId;
                Text = item.Title;
            }

            public override bool Checked
            {
                get => item.IsChecked;
                set { }
            }

            public override ViewStates Visibility
            {
                get => item.IsVisible ? base.Visibility : ViewStates.Gone;
                set => base.Visibility = value;
            }

            public override bool PerformClick()
            {
                owner.Select(item);
                return true;
            }
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }
}
