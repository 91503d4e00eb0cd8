// Stand-in for Android.Views.IMenu, IMenuItem and MenuInflater (phone stand-in): menus read from Resources/menu.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Java.Lang;

namespace Android.Views
{
    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        ICharSequence TitleFormatted { get; }
        bool IsChecked { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetTitle(ICharSequence title);
    }

    public interface IMenu : IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, ICharSequence title);
        void RemoveItem(int id);
        void Clear();
    }

    /// <summary>A plain menu: the items in order; checking one item of a checkable menu unchecks the others.</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<MenuItem> items = new List<MenuItem>();

        public int Size() => items.Count;
        public IMenuItem GetItem(int index) => items[index];
        public IMenuItem FindItem(int id) => items.Find(i => i.ItemId == id);
        /// <summary>
        /// Order is ignored here; Android sorts items by it.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, ICharSequence title)
        {
            var item = new MenuItem(this, groupId, itemId, title?.ToString());
            items.Add(item);
            return item;
        }
        public IMenuItem Add(string title) => Add(0, 0, 0, new Java.Lang.String(title));
        /// <summary>
        /// Removes every item with the id; Android removes only the first.
        /// </summary>
        public void RemoveItem(int id) => items.RemoveAll(i => i.ItemId == id);
        public void Clear() => items.Clear();
        public IReadOnlyList<MenuItem> Items => items;

        /// <summary>Set when only one item may be checked at a time (bottom navigation).</summary>
        public bool SingleChecked { get; set; }

        /// <summary>
        /// Unchecks all other items regardless of group; Android's exclusive check is per group.
        /// </summary>
        internal void OnChecked(MenuItem item)
        {
            if (!SingleChecked) return;
            foreach (var other in items)
                if (other != item) other.CheckedState = false;
        }
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        private readonly Menu menu;

        public MenuItem(Menu menu, int groupId, int itemId, string title) { this.menu = menu; GroupId = groupId; ItemId = itemId; Title = title; }

        public int ItemId { get; }
        public int GroupId { get; }
        public string Title { get; set; }
        public ICharSequence TitleFormatted => Title == null ? null : new Java.Lang.String(Title);
        public bool IsChecked => CheckedState;
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        internal bool CheckedState { get; set; }

        public IMenuItem SetChecked(bool @checked) { CheckedState = @checked; if (@checked) menu?.OnChecked(this); return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetTitle(ICharSequence title) { Title = title?.ToString(); return this; }
        public override string ToString() => Title;
    }

    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context context;

        public MenuInflater(Context context) { this.context = context; }

        /// <summary>Adds the items of Resources/menu/&lt;name&gt;.xml to the menu.</summary>
        public void Inflate(int menuRes, IMenu menu) => StandIn.Inflater.InflateMenu(menuRes, menu);
    }
}
