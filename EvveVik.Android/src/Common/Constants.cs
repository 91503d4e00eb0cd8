using EvveVik.Android.Activities;

namespace EvveVik.Android.Common
{
    /// <summary>
    /// The BaseActivity keys under the name some screens use.
    /// </summary>
    public static class Constants
    {
        public static string KEY_PREFERENCE => BaseActivity.KEY_PREFERENCE;

        public static string KEY_2AF_TIMESTAMP => BaseActivity.KEY_2AF_TIMESTAMP;
    }
}
