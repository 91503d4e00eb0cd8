// Stand-in for Android.OS.IBinder and Build: what the phone reports about itself (phone stand-in).
namespace Android.OS
{
    /// <summary>A window's token (views hand it to the input method manager).</summary>
    public interface IBinder : Android.Runtime.IJavaObject
    {
    }

    public enum BuildVersionCodes
    {
        M = 23,
        P = 28,
        Tiramisu = 33,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The phone runs Android 13.</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }
}
