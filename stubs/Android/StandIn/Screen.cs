// Stand-in machinery: the text of the phone's screen (the visible views of the top activity, then dialogs, popups and toasts) and the touches on its views.
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace StandIn
{
    public static class Screen
    {
        /// <summary>The screen as text: the activity's name, its visible views depth-first, then the overlays on top.</summary>
        public static string Dump(Activity top)
        {
            var sb = new StringBuilder();
            sb.Append(top == null ? "(no activity)" : top.GetType().Name).Append('\n');
            if (top != null) DumpView(sb, top.Window.DecorView, 1);
            foreach (var overlay in Overlays.Shown) DumpOverlay(sb, overlay);
            return sb.ToString();
        }

        private static void DumpOverlay(StringBuilder sb, object overlay)
        {
            switch (overlay)
            {
                case AlertDialog a:
                    sb.Append('[').Append(a.GetType().Name).Append(']');
                    if (a is DatePickerDialog p) sb.Append(' ').Append(p.DatePicker.DateTime.ToString("yyyy-MM-dd"));
                    if (a.Title != null) sb.Append(' ').Append(Quote(a.Title));
                    sb.Append('\n');
                    if (a.Message != null) sb.Append("  ").Append(Quote(a.Message)).Append('\n');
                    DumpView(sb, a.Window.DecorView, 1);
                    foreach (var (type, word) in new[] { (DialogButtonType.Positive, "positive"), (DialogButtonType.Negative, "negative"), (DialogButtonType.Neutral, "neutral") })
                        if (a.ButtonText(type) != null) sb.Append("  button ").Append(word).Append(' ').Append(Quote(a.ButtonText(type))).Append('\n');
                    break;
                case Dialog d:
                    sb.Append('[').Append(d.GetType().Name).Append("]\n");
                    DumpView(sb, d.Window.DecorView, 1);
                    break;
                case PopupWindow w:
                    sb.Append("[PopupWindow]\n");
                    if (w.ContentView != null) DumpView(sb, w.ContentView, 1);
                    break;
                case PopupMenu m:
                    sb.Append("[PopupMenu]\n");
                    foreach (var item in m.Menu.Items)
                        if (item.IsVisible) sb.Append("  ").Append(IdName(item.ItemId) ?? "item").Append(' ').Append(Quote(item.Title)).Append('\n');
                    break;
                case Toast t:
                    sb.Append("[Toast] ").Append(Quote(t.Text)).Append('\n');
                    break;
            }
        }

        private static void DumpView(StringBuilder sb, View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible) return;
            string line = Describe(view);
            if (line != null)
            {
                sb.Append(' ', depth * 2).Append(line).Append('\n');
                depth++;
            }
            if (view is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    var child = group.GetChildAt(i);
                    if (IsList(group))
                    {
                        if (child.Visibility != ViewStates.Visible) continue;
                        sb.Append(' ', depth * 2).Append('#').Append(i + 1).Append('\n');
                        DumpView(sb, child, depth + 1);
                    }
                    else DumpView(sb, child, depth);
                }
            }
        }

        /// <summary>Lists print their children as items #1, #2...: the groups that say so, and every RecyclerView.</summary>
        private static bool IsList(ViewGroup group) => group.ListsItems || group is AndroidX.RecyclerView.Widget.RecyclerView;

        /// <summary>`id [Type] "text"` and the state words, or null for a view with neither id nor text.</summary>
        private static string Describe(View view)
        {
            string id = IdName(view.Id);
            string text = TextOf(view);
            if (id == null && string.IsNullOrEmpty(text)) return null;
            var sb = new StringBuilder();
            if (id != null) sb.Append(id).Append(' ');
            sb.Append('[').Append(view.GetType().Name).Append(']');
            if (!string.IsNullOrEmpty(text)) sb.Append(' ').Append(Quote(text));
            if (view is CompoundButton c && c.Checked) sb.Append(" checked");
            if (!view.Enabled) sb.Append(" disabled");
            if (view is TextView t && !string.IsNullOrEmpty(t.Hint)) sb.Append(" hint ").Append(Quote(t.Hint));
            return sb.ToString();
        }

        private static string TextOf(View view) => view switch
        {
            TextView t => t.Text,
            WebView w => w.Url,
            _ => null,
        };

        private static string Quote(string s) => "\"" + (s ?? string.Empty).Replace("\r", "").Replace("\n", "\\n") + "\"";

        /// <summary>The name of an id resource (Resource.Id), null for 0 or an id the app does not name.</summary>
        public static string IdName(int id) => id == 0 ? null : Device.Registry.NameOf("id", id);

        /// <summary>The visible views in screen order: the activity's, then those of the overlays.</summary>
        public static IEnumerable<View> VisibleViews(Activity top)
        {
            var roots = new List<View>();
            if (top != null) roots.Add(top.Window.DecorView);
            foreach (var overlay in Overlays.Shown)
                if (Overlays.ContentOf(overlay) is View v) roots.Add(v);
            foreach (var root in roots)
                foreach (var v in Walk(root))
                    yield return v;
        }

        private static IEnumerable<View> Walk(View view)
        {
            if (view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            if (view is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    foreach (var v in Walk(g.GetChildAt(i)))
                        yield return v;
        }

        /// <summary>The n-th (from 1) visible view whose id is named idName, counting in screen order; null when there is none.</summary>
        public static View Find(Activity top, string idName, int n = 1)
        {
            foreach (var v in VisibleViews(top))
                if (v.Id != 0 && IdName(v.Id) == idName && --n == 0) return v;
            return null;
        }

        /// <summary>A tap: the first view from here up that takes touches or taps gets them (touch listener first, then click); a list row raises the list's item click.</summary>
        public static bool Tap(View view)
        {
            if (view.Focusable && view is EditText) view.RequestFocus();
            for (View v = view; v != null; v = v.Parent as View)
            {
                if (!v.Enabled) return false;
                if (v.HasOnTouchListeners && v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 0, 0)) | v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 0, 0)))
                    return true;
                if (v.TakesTap) return v.PerformClick() || true;
                if (v.Parent is ViewGroup g && g.OnChildTapped(v)) return true;
            }
            return false;
        }

        /// <summary>A long tap: the first view from here up with long-click handlers gets it.</summary>
        public static bool LongTap(View view)
        {
            for (View v = view; v != null; v = v.Parent as View)
            {
                if (!v.Enabled) return false;
                if (v.HasOnLongClickListeners) return v.PerformLongClick();
            }
            return false;
        }

        /// <summary>Typing: the field gets the focus and the text, raising the text events; a field that cannot take the focus takes no text.</summary>
        public static bool Type(View view, string text)
        {
            if (!(view is EditText field) || !view.Enabled || !view.Focusable) return false;
            field.RequestFocus();
            field.Text = text;
            return true;
        }

        /// <summary>The keyboard's action key on a field (its ImeOptions, Done when none).</summary>
        public static bool Enter(View view) =>
            view is TextView field && field.OnEditorAction(field.ImeOptions == Android.Views.InputMethods.ImeAction.Unspecified ? Android.Views.InputMethods.ImeAction.Done : field.ImeOptions);

        /// <summary>`check`: toggles a checkbox, switch or radio button, raising CheckedChange.</summary>
        public static bool Check(View view)
        {
            if (!(view is CompoundButton button) || !view.Enabled || !view.TakesTap) return false;
            button.PerformClick();
            return true;
        }

        /// <summary>A swipe from left to right across the view: touch down, move, up.</summary>
        public static bool Swipe(View view)
        {
            bool handled = view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 0, 0));
            handled |= view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, 2000, 0));
            handled |= view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 2000, 0));
            return handled;
        }
    }
}
