/*
 * Internal callback contract that hands over an AttendanceCountDto for updating tab item counts.
 */
using EvveVik.Entity;

namespace EvveVik.Android.Fragments.DailyAttendance
{
    interface UpdateCountListener
    {
        void UpdateTabItemsCount(AttendanceCountDto attendanceCount);
    }
}
