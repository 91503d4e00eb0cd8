// Stand-in for Android.OS.Looper and Handler: work queued to the phone's UI thread (phone stand-in).
using Java.Lang;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        Looper()
        {
        }

        /// <summary>The UI thread's looper; the phone's UI queue runs everything posted to it.</summary>
        public static Looper MainLooper { get; } = new Looper();
    }

    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public bool Post(System.Action action) => PostDelayed(action, 0);

        /// <summary>Runs the action on the UI thread after the delay (in the phone's time), in time order.</summary>
        public bool PostDelayed(System.Action action, long delayMillis)
        {
            StandIn.Device.UiThread.Enqueue(action, delayMillis);
            return true;
        }

        public bool Post(IRunnable r) => PostDelayed(r.Run, 0);

        public bool PostDelayed(IRunnable r, long delayMillis) => PostDelayed(r.Run, delayMillis);
    }
}
