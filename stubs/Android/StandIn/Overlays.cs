// Stand-in machinery: what shows on the phone's screen on top of the activity (dialogs, popup windows, popup menus, toasts) and the touches on them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static class Overlays
    {
        private static readonly List<object> shown = new List<object>();

        /// <summary>What is shown over the top activity, oldest first (the last one is on top); a dialog or popup of an activity below is not.</summary>
        public static IReadOnlyList<object> Shown
        {
            get
            {
                var top = Device.TopActivity;
                lock (shown)
                {
                    shown.RemoveAll(o => OwnerOf(o) is Activity a && a.IsDestroyed);
                    return shown.FindAll(o => !(OwnerOf(o) is Activity a) || a == top);
                }
            }
        }

        /// <summary>The activity (or other context) an overlay was made for.</summary>
        private static Android.Content.Context OwnerOf(object overlay)
        {
            var context = overlay switch
            {
                Dialog d => d.Context,
                PopupWindow p => p.ContentView?.Context,
                PopupMenu m => m.Context,
                _ => null,
            };
            while (!(context is Activity) && context is Android.Content.ContextWrapper w && w.BaseContext != null) context = w.BaseContext;
            return context;
        }

        public static void Add(object overlay)
        {
            lock (shown)
            {
                if (!backHandled) { Device.BackHandlers.Add(Back); backHandled = true; }
                shown.Remove(overlay);
                shown.Add(overlay);
            }
        }

        private static bool backHandled;
        public static void Remove(object overlay) { lock (shown) shown.Remove(overlay); }

        /// <summary>Toasts go once the screen that showed them has been printed.</summary>
        public static void ClearToasts() { lock (shown) shown.RemoveAll(o => o is Toast); }

        /// <summary>The top-most overlay of a kind, null when none is shown.</summary>
        public static T Top<T>() where T : class
        {
            var all = Shown;
            for (int i = all.Count - 1; i >= 0; i--)
                if (all[i] is T t) return t;
            return null;
        }

        /// <summary>The views an overlay holds (a dialog's window, a popup window's content), null for none.</summary>
        public static View ContentOf(object overlay) => overlay switch
        {
            Dialog d => d.Window.DecorView,
            PopupWindow p => p.ContentView,
            _ => null,
        };

        /// <summary>`button positive|negative|neutral`: a tap on that button of the top alert dialog.</summary>
        public static bool PressButton(string which)
        {
            var dialog = Top<AlertDialog>();
            if (dialog == null) return false;
            var type = which?.ToLowerInvariant() switch
            {
                "positive" => DialogButtonType.Positive,
                "negative" => DialogButtonType.Negative,
                "neutral" => DialogButtonType.Neutral,
                _ => (DialogButtonType?)null,
            };
            return type != null && dialog.PressButton(type.Value);
        }

        /// <summary>`date YYYY-MM-DD`: picks the date in the open date picker and confirms it; without one, taps the date on the visible calendar view.</summary>
        public static bool PickDate(DateTime date)
        {
            var picker = Top<DatePickerDialog>();
            if (picker == null)
            {
                var calendar = Screen.VisibleViews(Device.TopActivity).OfType<Com.Telerik.Widget.Calendar.RadCalendarView>().LastOrDefault();
                calendar?.SelectDate(date);
                return calendar != null;
            }
            picker.PickDate(date);
            return true;
        }

        /// <summary>A tap on an item of the open popup menu.</summary>
        public static bool SelectMenuItem(int itemId) => Top<PopupMenu>()?.Select(itemId) ?? false;

        /// <summary>The back key: closes the top dialog or popup (a dialog only when cancelable); false when nothing took it.</summary>
        public static bool Back()
        {
            object top = null;
            var all = Shown;
            for (int i = all.Count - 1; i >= 0 && top == null; i--)
                if (!(all[i] is Toast)) top = all[i];
            switch (top)
            {
                case Dialog d: d.OnBackPressed(); return true;
                case PopupWindow p: p.Dismiss(); return true;
                case PopupMenu m: m.Dismiss(); return true;
                default: return false;
            }
        }
    }
}
