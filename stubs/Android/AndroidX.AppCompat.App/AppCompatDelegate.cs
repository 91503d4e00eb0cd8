// Stand-in for AndroidX.AppCompat.App.AppCompatDelegate: the app-wide night mode setting (phone stand-in).
namespace AndroidX.AppCompat.App
{
    public abstract class AppCompatDelegate : Java.Lang.Object
    {
        public const int ModeNightFollowSystem = -1;
        public const int ModeNightNo = 1;

        public static int DefaultNightMode { get; set; } = ModeNightFollowSystem;
    }
}
