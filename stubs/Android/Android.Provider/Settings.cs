// Stand-in for Android.Provider.Settings: the system settings screen an intent can open (phone stand-in).
namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionSecuritySettings = "android.settings.SECURITY_SETTINGS";
    }
}
