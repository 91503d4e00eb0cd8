using EvveVik.Android.Activities;

namespace EvveVik.Android.Common
{
    /// <summary>
    /// The BaseActivity keys under the name the Notify screens use, and their request code.
    /// </summary>
    public static class Variables
    {
        public static string KEY_DISTRICNOTIFY => BaseActivity.KEY_DISTRICNOTIFY;

        /// <summary>
        /// Request code of the send-to choices; 1201–1204 are taken by NotifyNewActivity.
        /// </summary>
        public const int RESULT_SELECTED_SCHOOL = 1205;
    }
}
