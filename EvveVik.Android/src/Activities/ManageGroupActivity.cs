namespace EvveVik.Android.Activities
{
    public static class ManageGroupActivity
    {
        /// <summary>
        /// The "Page" extra of StudentAndStaffDetailsActivity: 1 is the student view.
        /// </summary>
        public enum ViewType
        {
            STUDENTS = 1
        }
    }
}
