/*
 * Fetches the daily attendance dashboard through the student facade and maps an attendance type
 * string to a tab index. It derives from plain ViewModel and takes no Application.
 */
using EvveVik.Entity;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using AndroidX.Lifecycle;
using System;
using System.Threading.Tasks;
using EvveVik.Entity.Common;

namespace EvveVik.Android.ViewModels
{
    public class DailyAttendanceViewModel : ViewModel
    {
        private readonly IStudent studentFacade;

        public DailyAttendanceViewModel()
        {
            studentFacade = StudentFactory.GetInstance.CreateSearchInstance(StudentTypeEnum.Revere);
        }

        public async Task<BaseEntity<DashboardAttendanceResponse>> GetDashboardStudentAttendace(string schoolCode, string userGuid, string date, string attype)
        {
            return await studentFacade.GetDashboardStudentAttendace(schoolCode, userGuid, date, attype);
        }

        public int GetTabIndexFromAttendanceType(string type)
        {
            // The string is compared case-insensitively with the Present, Tardy and Absent enum
            // names, so "tardy" yields AttendanceTabType.Tardy. Any other string, including null,
            // gives 0.
            return string.Equals(AttendanceType.Present.ToString(), type, StringComparison.OrdinalIgnoreCase) ? (int)AttendanceTabType.Present : string.Equals(AttendanceType.Tardy.ToString(), type, StringComparison.OrdinalIgnoreCase) ? (int)AttendanceTabType.Tardy : string.Equals(AttendanceType.Absent.ToString(), type, StringComparison.OrdinalIgnoreCase) ? (int)AttendanceTabType.Absent : 0;
        }
    }
}
