// Stand-in machinery: the phone's touch screen — boots the app, runs the user's commands one line each and gives back the screen (phone stand-in).
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Android.Views;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Tabs;

namespace StandIn
{
    /// <summary>
    /// The phone's commands (README), shared by the console phone (stubs/Phone) and the tests.
    /// Run gives back what the phone printed during the command (its own one-line notes, intents, crashes) followed by
    /// the screen.
    /// </summary>
    public static class Phone
    {
        static readonly StringWriter printed = new StringWriter();

        /// <summary>How long (phone seconds) the phone lets the app work after a command before it stops waiting.</summary>
        const double BoundSeconds = 10;

        /// <summary>
        /// Boots the phone (what an earlier boot left on the screen goes), starts the launcher activity, runs until idle
        /// and gives back the first screen.
        /// </summary>
        public static string Boot(Assembly app, string resourcesDir, string dataDir)
        {
            foreach (var overlay in Overlays.Shown)
                Overlays.Remove(overlay);
            lock (printed)
                printed.GetStringBuilder().Clear();
            Device.Boot(app.GetType("EvveVik.Android.Resource"), resourcesDir, dataDir, printed);
            Device.StartLauncher(BoundSeconds);
            return Screen();
        }

        /// <summary>The screen as text (toasts go once printed), after the lines printed since the last call.</summary>
        public static string Screen()
        {
            string text;
            lock (printed)
            {
                text = printed.ToString();
                printed.GetStringBuilder().Clear();
            }
            text += StandIn.Screen.Dump(Device.TopActivity);
            Overlays.ClearToasts();
            return text;
        }

        /// <summary>Runs one command and then the app until idle; gives back the screen, or null for quit.</summary>
        public static string Run(string commandLine)
        {
            var line = (commandLine ?? "").Trim();
            if (line.Length == 0)
                return "";
            var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts[0].ToLowerInvariant();
            var arg = parts.Length > 1 ? parts[1] : null;
            var rest = parts.Length > 2 ? parts[2].Trim() : null;
            string note = null;
            var idle = true;
            try
            {
                switch (verb)
                {
                    case "quit":
                        return null;
                    case "screen":
                        break;
                    case "wait":
                        idle = Device.RunUntilIdle(BoundSeconds);
                        break;
                    case "back":
                        idle = Device.Back(BoundSeconds);
                        break;
                    case "finger":
                        if (arg != "ok" && arg != "fail")
                            note = "usage: finger ok|fail";
                        else if (!Device.Finger(arg == "ok", BoundSeconds))
                            note = "no fingerprint reading waits";
                        break;
                    case "type":
                        idle = Device.Do(() => note = OnView(arg, "1", v => StandIn.Screen.Type(v, rest ?? "")), BoundSeconds);
                        break;
                    case "tap":
                        idle = Device.Do(() => note = OnView(arg, rest, StandIn.Screen.Tap), BoundSeconds);
                        break;
                    case "enter":
                        idle = Device.Do(() => note = OnView(arg, rest, StandIn.Screen.Enter), BoundSeconds);
                        break;
                    case "longtap":
                        idle = Device.Do(() => note = OnView(arg, rest, StandIn.Screen.LongTap), BoundSeconds);
                        break;
                    case "check":
                        idle = Device.Do(() => note = OnView(arg, rest, StandIn.Screen.Check), BoundSeconds);
                        break;
                    case "swipe":
                        idle = Device.Do(() => note = OnView(arg, "1", StandIn.Screen.Swipe), BoundSeconds);
                        break;
                    case "refresh":
                        idle = Device.Do(() => note = OnView(arg, "1", v => v is SwipeRefreshLayout r && r.PerformRefresh()), BoundSeconds);
                        break;
                    case "tab":
                        if (!int.TryParse(rest, out var tab))
                            note = "usage: tab ID N";
                        else
                            idle = Device.Do(() => note = OnView(arg, "1", v => SelectTab(v, tab)), BoundSeconds);
                        break;
                    case "menu":
                        idle = Device.Do(() => note = Menu(arg), BoundSeconds);
                        break;
                    case "date":
                        if (!DateTime.TryParseExact(arg, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                            note = "usage: date YYYY-MM-DD";
                        else
                            idle = Device.Do(() => note = Overlays.PickDate(date) ? null : "no date picker or calendar is open", BoundSeconds);
                        break;
                    case "button":
                        idle = Device.Do(() => note = Overlays.PressButton(arg) ? null : "no dialog shows a " + arg + " button", BoundSeconds);
                        break;
                    case "pick":
                        var path = line.Substring(4).Trim();
                        idle = Device.Do(() => note = FilePick.Pick(path.Length == 0 ? null : Path.GetFullPath(path)) ? null : "no file picker is open", BoundSeconds);
                        break;
                    default:
                        note = "unknown command: " + verb;
                        break;
                }
            }
            catch (Exception e)
            {
                note = "app error: " + (e.InnerException ?? e).GetType().FullName + ": " + (e.InnerException ?? e).Message;
            }
            if (note != null)
                Device.Print(note);
            if (!idle)
                Device.Print("still busy after " + BoundSeconds + " s");
            return Screen();
        }

        /// <summary>Finds the n-th visible view of an id name and acts on it; a one-line note when it cannot.</summary>
        static string OnView(string idName, string n, Func<View, bool> act)
        {
            if (idName == null)
                return "a view id is missing";
            var index = 1;
            if (n != null && (!int.TryParse(n, out index) || index < 1))
                return "not a count: " + n;
            if (Device.Registry.IdOf("id", idName) == 0)
                return "unknown id: " + idName;
            var view = StandIn.Screen.Find(Device.TopActivity, idName, index);
            if (view == null)
                return "not on screen: " + idName + (index > 1 ? " " + index : "");
            return act(view) ? null : "nothing happens on " + idName;
        }

        /// <summary>`tab ID N`: selects the N-th tab (from 1) of a tab layout.</summary>
        static bool SelectTab(View view, int n)
        {
            var tab = (view as TabLayout)?.GetTabAt(n - 1);
            tab?.Select();
            return tab != null;
        }

        /// <summary>`menu ITEM_ID`: the item in the open popup menu, else in a menu view on screen (bottom navigation).</summary>
        static string Menu(string itemName)
        {
            var itemId = itemName == null ? 0 : Device.Registry.IdOf("id", itemName);
            if (itemId == 0)
                return "unknown id: " + itemName;
            if (Overlays.SelectMenuItem(itemId))
                return null;
            foreach (var view in StandIn.Screen.VisibleViews(Device.TopActivity))
            {
                if (view is BottomNavigationView bar && bar.Menu.FindItem(itemId) != null)
                {
                    bar.SelectedItemId = itemId;
                    return null;
                }
            }
            return "no menu on screen shows " + itemName;
        }
    }
}
