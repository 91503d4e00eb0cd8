// Stand-in for AndroidX.Core.SplashScreen.SplashScreen: the launch screen shown before the first activity draws (phone stand-in).

namespace AndroidX.Core.SplashScreen
{
    public sealed class SplashScreen : Java.Lang.Object
    {
        SplashScreen(Android.App.Activity activity) { Activity = activity; }

        public Android.App.Activity Activity { get; }

        /// <summary>The phone shows no launch screen, so the activity draws its own content at once.</summary>
        public static SplashScreen InstallSplashScreen(Android.App.Activity activity) => new SplashScreen(activity);
    }
}
