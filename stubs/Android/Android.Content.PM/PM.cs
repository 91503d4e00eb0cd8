// Stand-in for Android.Content.PM: permission results, the screen orientation of the manifest and the package manager (phone stand-in).
namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
    }

    [System.Flags]
    public enum PackageInfoFlags
    {
        None = 0,
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The app's package as the manifest names it (package and versionName).</summary>
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo
        {
            PackageName = packageName,
            VersionName = StandIn.Device.VersionName,
        };
    }
}
