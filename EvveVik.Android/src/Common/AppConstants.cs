using EvveVik.Android.Activities;

namespace EvveVik.Android.Common
{
    /// <summary>
    /// The BaseActivity picture keys under the name the incident preview uses.
    /// </summary>
    public static class AppConstants
    {
        public static string DUMMY_PIC_URL => BaseActivity.DUMMY_PIC_URL;

        public static string KEY_PIC_TYPE => BaseActivity.KEY_PIC_TYPE;

        public static string KEY_PIC_STAFF => BaseActivity.KEY_PIC_STAFF;

        public static string KEY_PIC_SCHOOL => BaseActivity.KEY_PIC_SCHOOL;
    }
}
