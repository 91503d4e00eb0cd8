// Stand-in machinery: the phone itself — data folder, UI thread, application, activity stack, printed intents, resources, fingerprint (phone stand-in).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace StandIn
{
    /// <summary>
    /// The phone: one per process. The console phone (stubs/Phone) and the tests boot it with the app's assembly, the
    /// app's Resources folder and a data folder, start the launcher activity, and after each input run the UI queue
    /// until the app is idle.
    ///
    /// Data folder: default ~/.evvevik-phone (kept between runs as a phone keeps its data). Shared preferences are JSON
    /// files in &lt;data&gt;/shared_prefs. On Linux .NET answers Environment.SpecialFolder.Personal from the HOME
    /// and XDG variables: Personal is $HOME/Documents when that folder exists. So Boot sets HOME to the data folder and
    /// XDG_CONFIG_HOME to &lt;data&gt;/.config (no user-dirs file there) and creates &lt;data&gt;/Documents before the app's
    /// first use: the app's SQLite file lands in &lt;data&gt;/Documents.
    /// </summary>
    public static class Device
    {
        static readonly List<Activity> stack = new List<Activity>();
        static readonly Dictionary<string, SharedPreferencesFile> preferences = new Dictionary<string, SharedPreferencesFile>();
        static readonly string originalHome = Environment.GetEnvironmentVariable("HOME");
        static Android.Content.Res.Resources resources;
        static PendingAuthentication pendingAuthentication;

        /// <summary>The UI thread's context and queue.</summary>
        public static UiThread UiThread { get; } = new UiThread();

        /// <summary>True when the caller runs on the UI thread.</summary>
        public static bool IsUiThread => UiThread.IsCurrent;

        /// <summary>Where the phone writes what a user would see outside the app (printed intents, crashes).</summary>
        public static TextWriter Output { get; set; } = Console.Out;

        /// <summary>The default data folder: ~/.evvevik-phone.</summary>
        public static string DefaultDataDir => Path.Combine(originalHome ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".evvevik-phone");

        /// <summary>The phone's data folder (settable before Boot; Boot sets it too).</summary>
        public static string DataDir { get; set; } = DefaultDataDir;

        /// <summary>The app's assembly.</summary>
        public static Assembly AppAssembly { get; private set; }

        /// <summary>The app's ids and values by name.</summary>
        public static ResourceRegistry Registry { get; private set; } = new ResourceRegistry(null, null);

        public static Android.Content.Res.Resources Resources => resources ??= new Android.Content.Res.Resources(Registry);

        public static Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();

        public static string PackageName { get; set; } = "com.evvevik.android";

        public static string VersionName { get; set; } = "1.0";

        public static Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();

        /// <summary>The app's Application object, created by Boot.</summary>
        public static Application Application { get; private set; }

        /// <summary>The activities, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities => stack.ToList();

        /// <summary>The activity on top (the one the user sees), or null.</summary>
        public static Activity TopActivity => stack.LastOrDefault(a => !a.IsFinishing) ?? stack.LastOrDefault();

        /// <summary>Whether the phone has a fingerprint sensor.</summary>
        public static bool FingerprintHardware { get; set; } = true;

        /// <summary>Whether a finger is enrolled.</summary>
        public static bool FingerEnrolled { get; set; } = true;

        /// <summary>Whether the phone has a network (Android.Net's connectivity answers from this).</summary>
        public static bool NetworkConnected { get; set; } = true;

        /// <summary>Tried first by Back(): each returns true when it handled the back press (e.g. closed a dialog).</summary>
        public static List<Func<bool>> BackHandlers { get; } = new List<Func<bool>>();

        /// <summary>
        /// Boots the phone: sets the data folder (and HOME), reads the app's Resource class and Resources folder, creates
        /// the [Application] class of the app, sets Application.Context and calls OnCreate. Does not start an activity.
        /// </summary>
        public static void Boot(Type resourceClass, string resourcesDir, string dataDir = null, TextWriter output = null)
        {
            if (output != null)
                Output = output;
            // Each boot is a new process on a phone: the app's own assemblies load afresh, so no static state of an
            // earlier boot in this process carries over.
            var appAssembly = new FreshAppContext(resourceClass.Assembly).LoadFromAssemblyPath(resourceClass.Assembly.Location);
            resourceClass = appAssembly.GetType(resourceClass.FullName);
            AppAssembly = appAssembly;
            DataDir = Path.GetFullPath(dataDir ?? DataDir);
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("HOME", DataDir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(DataDir, ".config"));
            Directory.CreateDirectory(Path.Combine(DataDir, "Documents"));
            UiThread.Clear();
            stack.Clear();
            pendingResults.Clear();
            preferences.Clear();
            pendingAuthentication = null;
            Registry = new ResourceRegistry(resourceClass, resourcesDir);
            resources = null;
            ReadManifest(resourcesDir);
            HttpTracker.Start();
            UiThread.ResetTimerBaseline();

            var appType = appAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null && typeof(Application).IsAssignableFrom(t));
            UiThread.Run(() =>
            {
                Application = appType != null ? (Application)Create(appType) : new Application();
                Android.App.Application.Context = Application;
                Application.Attach(null);
                Application.OnCreate();
            });
            RunUntilIdle();
        }

        /// <summary>
        /// Loads the app's assemblies (EvveVik.*) from its folder anew, and sqlite-net, whose table mappings are kept
        /// per class name for the process; everything else is shared.
        /// </summary>
        sealed class FreshAppContext : System.Runtime.Loader.AssemblyLoadContext
        {
            readonly string folder;

            public FreshAppContext(Assembly app) : base("app") { folder = Path.GetDirectoryName(app.Location); }

            protected override Assembly Load(AssemblyName name)
            {
                var path = Path.Combine(folder, name.Name + ".dll");
                return (name.Name.StartsWith("EvveVik.") || name.Name == "SQLite-net") && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }

        static void ReadManifest(string resourcesDir)
        {
            if (resourcesDir == null)
                return;
            var manifest = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(resourcesDir)), "Properties", "AndroidManifest.xml");
            if (!File.Exists(manifest))
                return;
            var root = XDocument.Load(manifest).Root;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            PackageName = (string)root.Attribute("package") ?? PackageName;
            VersionName = (string)root.Attribute(android + "versionName") ?? VersionName;
        }

        /// <summary>Creates an instance of an app class by its parameterless constructor (public or not).</summary>
        static object Create(Type type) => Activator.CreateInstance(type, true);

        /// <summary>Starts the app's [Activity(MainLauncher = true)] and runs until idle.</summary>
        public static void StartLauncher(double boundSeconds = 10)
        {
            var launcher = AppAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("The app has no MainLauncher activity.");
            UiThread.Run(() => StartActivity(Application, new Intent(Application, launcher).SetAction(Intent.ActionMain), null));
            RunUntilIdle(boundSeconds);
        }

        /// <summary>Runs the UI queue until the app is idle (or the bound is reached: then false).</summary>
        public static bool RunUntilIdle(double boundSeconds = 10) => UiThread.RunUntilIdle(boundSeconds);

        /// <summary>Runs an input (a touch) on the UI thread, then runs until idle.</summary>
        public static bool Do(Action input, double boundSeconds = 10)
        {
            UiThread.Run(input);
            return RunUntilIdle(boundSeconds);
        }

        /// <summary>The back key: a back handler (dialog) first, else the top activity's OnBackPressed. Runs until idle.</summary>
        public static bool Back(double boundSeconds = 10) => Do(() =>
        {
            foreach (var handler in BackHandlers.ToList())
                if (handler())
                    return;
            TopActivity?.OnBackPressed();
        }, boundSeconds);

        /// <summary>Writes a line to the phone's output.</summary>
        public static void Print(string line)
        {
            lock (Output)
                Output.WriteLine(line);
        }

        /// <summary>An exception escaped the app's UI code: printed as "crash: Type: message", details on standard error.</summary>
        public static void ReportCrash(Exception e)
        {
            if (e is TargetInvocationException tie && tie.InnerException != null)
                e = tie.InnerException;
            Print("crash: " + e.GetType().FullName + ": " + e.Message);
            Console.Error.WriteLine(e);
        }

        // ---- activities ----

        /// <summary>
        /// Starts the activity an intent names (after the current UI work, as the phone does): creates it, gives it the
        /// intent and runs OnCreate/OnStart/OnResume; the one below is paused, then stopped. An intent with an action
        /// only is printed as "intent: ACTION DATA {EXTRAS}" (data and extras when present), as the phone would hand it to another app.
        /// A result (SetResult) goes back to the caller's OnActivityResult when requestCode is given, or to resultTarget.
        /// </summary>
        public static void StartActivity(Context from, Intent intent, int? requestCode, Action<int, Result, Intent> resultTarget = null)
        {
            if (intent == null)
                throw new ArgumentNullException(nameof(intent));
            if (intent.ComponentType == null)
            {
                var text = "intent: " + (intent.Action ?? "(none)");
                if (intent.Data != null)
                    text += " " + intent.Data;
                if (intent.Extras != null)
                    text += " " + intent.ExtrasText();
                Print(text);
                return;
            }
            var delivered = intent.Deliver();
            var caller = from as Activity;
            UiThread.Enqueue(() => Launch(caller, delivered, requestCode, resultTarget), 0);
        }

        sealed class ResultRecord
        {
            public Activity Caller;
            public int RequestCode;
            public Action<int, Result, Intent> Target;
        }

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Activity, ResultRecord> results = new System.Runtime.CompilerServices.ConditionalWeakTable<Activity, ResultRecord>();

        static void Launch(Activity caller, Intent intent, int? requestCode, Action<int, Result, Intent> resultTarget)
        {
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                var existing = stack.FindLastIndex(a => a.GetType() == intent.ComponentType && !a.IsFinishing);
                if (existing >= 0)
                    for (var i = stack.Count - 1; i >= existing; i--)
                        Destroy(stack[i]);
            }
            if ((intent.Flags & (ActivityFlags.ClearTask | ActivityFlags.NewTask)) == (ActivityFlags.ClearTask | ActivityFlags.NewTask))
                foreach (var a in stack.ToList())
                    Destroy(a);

            var below = stack.LastOrDefault(a => a.State == LifecycleState.Resumed);
            below?.PerformPause();

            var activity = (Activity)Create(intent.ComponentType);
            activity.Attach(Application);
            activity.Intent = intent;
            if (requestCode.HasValue || resultTarget != null)
                results.Add(activity, new ResultRecord { Caller = caller, RequestCode = requestCode ?? -1, Target = resultTarget });
            stack.Add(activity);
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
            {
                activity.PerformStart();
                activity.PerformResume();
            }
            if (below != null && stack.Contains(below))
            {
                below.PerformSaveInstanceState(new Bundle());
                below.PerformStop();
            }
        }

        /// <summary>Finishes an activity after the current UI work: it is destroyed; when it was on top the one below resumes.</summary>
        public static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
                return;
            activity.IsFinishing = true;
            UiThread.Enqueue(() => Close(activity), 0);
        }

        /// <summary>Finishes every activity (FinishAffinity).</summary>
        public static void FinishAll()
        {
            foreach (var a in stack.ToList())
                Finish(a);
        }

        static void Close(Activity activity)
        {
            if (!stack.Contains(activity))
                return;
            var wasTop = stack.Last() == activity;
            if (activity.State == LifecycleState.Resumed)
                activity.PerformPause();
            if (results.TryGetValue(activity, out var record))
            {
                if (record.Target != null)
                    record.Target(record.RequestCode, activity.ResultCode, activity.ResultData?.Deliver());
                else if (record.Caller != null && stack.Contains(record.Caller) && record.RequestCode >= 0)
                    pendingResults.Add((record.Caller, record.RequestCode, activity.ResultCode, activity.ResultData?.Deliver()));
            }
            // As on the phone: the one below comes back (with the result) before the finished one is stopped and destroyed.
            if (wasTop)
                ResumeTop();
            Destroy(activity);
        }

        static readonly List<(Activity Caller, int RequestCode, Result Code, Intent Data)> pendingResults = new List<(Activity, int, Result, Intent)>();

        static void ResumeTop()
        {
            var top = stack.LastOrDefault(a => !a.IsFinishing);
            if (top == null || top.State == LifecycleState.Resumed)
            {
                DeliverResults(top);
                return;
            }
            if (top.State == LifecycleState.Stopped)
            {
                top.PerformRestart();
                top.PerformStart();
            }
            DeliverResults(top);
            top.PerformResume();
        }

        static void DeliverResults(Activity top)
        {
            foreach (var r in pendingResults.ToList())
            {
                if (r.Caller != top && top != null)
                    continue;
                pendingResults.Remove(r);
                if (top != null)
                    r.Caller.PerformActivityResult(r.RequestCode, r.Code, r.Data);
            }
        }

        static void Destroy(Activity activity)
        {
            activity.IsFinishing = true;
            if (activity.State == LifecycleState.Resumed)
                activity.PerformPause();
            if (activity.State == LifecycleState.Paused || activity.State == LifecycleState.Started)
                activity.PerformStop();
            stack.Remove(activity);
            activity.PerformDestroy();
        }

        // ---- storage, services, permissions ----

        /// <summary>The shared preferences of a name: &lt;data&gt;/shared_prefs/&lt;name&gt;.json.</summary>
        public static ISharedPreferences Preferences(string name)
        {
            lock (preferences)
            {
                if (!preferences.TryGetValue(name ?? "", out var prefs))
                    preferences[name ?? ""] = prefs = new SharedPreferencesFile(Path.Combine(DataDir, "shared_prefs", (name ?? "default") + ".json"));
                return prefs;
            }
        }

        static readonly Dictionary<string, string> serviceTypes = new Dictionary<string, string>
        {
            [Context.LayoutInflaterService] = "Android.Views.LayoutInflater",
            [Context.InputMethodService] = "Android.Views.InputMethods.InputMethodManager",
            [Context.WindowService] = "Android.Views.WindowManager",
            [Context.ConnectivityService] = "Android.Net.ConnectivityManager",
        };

        static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();

        /// <summary>
        /// The system service of a name: an instance of the stand-in class for it (made by its static From(Context),
        /// a (Context) constructor or a parameterless one); null when the phone has none.
        /// </summary>
        public static Java.Lang.Object GetSystemService(Context context, string name)
        {
            if (name == null || !serviceTypes.TryGetValue(name, out var typeName))
                return null;
            var type = typeof(Device).Assembly.GetType(typeName);
            if (type == null)
                return null;
            var from = type.GetMethod("From", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(Context) }, null);
            if (from != null)
                return (Java.Lang.Object)from.Invoke(null, new object[] { context });
            var withContext = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null);
            if (withContext != null)
                return (Java.Lang.Object)withContext.Invoke(new object[] { context });
            lock (services)
            {
                if (!services.TryGetValue(name, out var service))
                    services[name] = service = (Java.Lang.Object)Activator.CreateInstance(type, true);
                return service;
            }
        }

        /// <summary>The app's permissions (the manifest's) are granted.</summary>
        public static Android.Content.PM.Permission CheckPermission(string permission) => Android.Content.PM.Permission.Granted;

        // ---- fingerprint ----

        sealed class PendingAuthentication
        {
            public Action<bool> Callback;
            public Func<bool> IsCancelled;
        }

        /// <summary>
        /// Registers an authentication that waits for a finger (both Android.Hardware.Fingerprints and AndroidX's
        /// fingerprint compat use it): the callback gets true (recognised) or false (not recognised) on the UI thread.
        /// </summary>
        public static void AwaitFinger(Action<bool> callback, Func<bool> isCancelled = null)
        {
            pendingAuthentication = new PendingAuthentication { Callback = callback, IsCancelled = isCancelled ?? (() => false) };
        }

        /// <summary>
        /// A finger on the sensor: ok = recognised. Raises the app's callback and runs until idle. A failed finger keeps
        /// the authentication waiting (as the phone lets the user try again). False when nothing waits for a finger.
        /// </summary>
        public static bool Finger(bool ok, double boundSeconds = 10)
        {
            var pending = pendingAuthentication;
            if (pending == null || pending.IsCancelled())
            {
                pendingAuthentication = null;
                return false;
            }
            if (ok)
                pendingAuthentication = null;
            Do(() => pending.Callback(ok), boundSeconds);
            return true;
        }
    }
}
