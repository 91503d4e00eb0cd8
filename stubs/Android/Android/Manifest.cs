// Stand-in for the root Android namespace: Manifest permission names and the platform's own resource ids (phone stand-in).
namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string UseBiometric = "android.permission.USE_BIOMETRIC";
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
        }
    }

    /// <summary>The platform's resources (android.R): ids only.</summary>
    public static class Resource
    {
        public static class Id
        {
            /// <summary>The frame that holds an activity's content view.</summary>
            public const int Content = 16908290;
        }

        public static class Style
        {
            public const int ThemeMaterialLightDialogAlert = 16974394;
        }
    }
}
