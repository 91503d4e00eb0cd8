namespace EvveVik.Android
{
    public static class Constant
    {
        /// <summary>
        /// The "settingType" extra of the attendance settings screens: 1 student, 2 staff, 3 incident.
        /// </summary>
        public enum DailyAttendanceSettingEnum
        {
            Student = 1,
            Staff = 2,
            Incident = 3
        }
    }
}
