// Stand-in for Android.Widget.Toast, PopupWindow and PopupMenu (phone stand-in): they show on the phone's screen on top of the activity.
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        private Toast(Context context, string text, ToastLength duration) { Context = context; Text = text; Duration = duration; }

        public Context Context { get; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text, duration);
        public static Toast MakeText(Context context, ICharSequence text, ToastLength duration) => new Toast(context, text?.ToString(), duration);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context, context.GetString(resId), duration);

        public void SetText(string text) { Text = text; }
        /// <summary>Shows the toast until the phone has printed the screen once.</summary>
        public void Show() => StandIn.Overlays.Add(this);
        public void Cancel() => StandIn.Overlays.Remove(this);
    }

    public class PopupWindow : Java.Lang.Object
    {
        public PopupWindow(Context context) { }
        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }
        public PopupWindow(View contentView, int width, int height, bool focusable) { ContentView = contentView; Width = width; Height = height; Focusable = focusable; }

        public View ContentView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool IsShowing { get; private set; }

        public event EventHandler DismissEvent;

        /// <summary>
        /// This stub ignores gravity, x and y; Android places the window by them.
        /// </summary>
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) => Show();
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable background) { }

        private void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            StandIn.Overlays.Add(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            StandIn.Overlays.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public class PopupMenu : Java.Lang.Object
    {
        public PopupMenu(Context context, View anchor) { Context = context; Anchor = anchor; MenuInflater = new MenuInflater(context); }
        /// <summary>
        /// This stub drops the gravity; Android aligns the menu to the anchor by it.
        /// </summary>
        public PopupMenu(Context context, View anchor, GravityFlags gravity) : this(context, anchor) { }

        public Context Context { get; }
        public View Anchor { get; }
        public Menu Menu { get; } = new Menu();
        public MenuInflater MenuInflater { get; }
        public bool IsShowing { get; private set; }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;

        public void Inflate(int menuRes) => MenuInflater.Inflate(menuRes, Menu);

        public void Show()
        {
            IsShowing = true;
            StandIn.Overlays.Add(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            StandIn.Overlays.Remove(this);
            DismissEvent?.Invoke(this, new DismissEventArgs(this));
        }

        /// <summary>A tap on one of the menu's items: raises MenuItemClick and closes the menu.</summary>
        public bool Select(int itemId)
        {
            var item = Menu.FindItem(itemId);
            if (item == null) return false;
            Dismiss();
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, item));
            return true;
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }

        public class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(PopupMenu menu) { Menu = menu; }
            public PopupMenu Menu { get; }
        }
    }
}
