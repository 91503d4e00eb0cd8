// Stand-in for the members of Xamarin.Essentials the app calls: Platform and FilePicker, whose pick waits for the user's file (phone stand-in).
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>The activity Essentials was initialised with.</summary>
        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;

        /// <summary>Essentials asks for no permissions here, so no request waits for these results.</summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }
    }

    public class PickOptions
    {
        public string PickerTitle { get; set; }

        public static PickOptions Default => new PickOptions();
    }

    /// <summary>A file the user picked.</summary>
    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }
        public string FileName { get; set; }
    }

    public static class FilePicker
    {
        /// <summary>Shows the picker; the task ends with the file the user picks, or null when the pick is cancelled.</summary>
        public static Task<FileResult> PickAsync(PickOptions options = null) => StandIn.FilePick.Open(options ?? PickOptions.Default);
    }
}

namespace StandIn
{
    /// <summary>The open file picker of Xamarin.Essentials, waiting for the user's file.</summary>
    public static class FilePick
    {
        static TaskCompletionSource<Xamarin.Essentials.FileResult> pending;

        /// <summary>The options of the open picker, null when none is open.</summary>
        public static Xamarin.Essentials.PickOptions OpenOptions { get; private set; }

        public static bool IsOpen => pending != null;

        internal static Task<Xamarin.Essentials.FileResult> Open(Xamarin.Essentials.PickOptions options)
        {
            pending?.TrySetResult(null);
            pending = new TaskCompletionSource<Xamarin.Essentials.FileResult>();
            OpenOptions = options;
            return pending.Task;
        }

        /// <summary>The user picks the file at the path (null cancels); false when no picker is open.</summary>
        public static bool Pick(string path)
        {
            var waiting = pending;
            if (waiting == null)
                return false;
            pending = null;
            OpenOptions = null;
            waiting.TrySetResult(path == null ? null : new Xamarin.Essentials.FileResult(path));
            return true;
        }
    }
}
