/*
 * Fetches one attendance record from either the student or the staff facade. It then derives
 * display data from the response held in AttendanceResponse. Both ProcessAttendanceResponse and
 * GetDateRange read that property, so it must be assigned before either is called.
 */
using EvveVik.Entity;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using AndroidX.Lifecycle;
using System.Threading.Tasks;
using EvveVik.Entity.Common;

namespace EvveVik.Android.ViewModels
{
    public class AttendanceViewModel : AndroidViewModel
    {
        private readonly IStudent studentFacade;
        private readonly IStaff staffFacade;
        public AttendanceResponse AttendanceResponse { get; set; }

        public AttendanceViewModel(global::Android.App.Application application) : base(application)
        {
            studentFacade = StudentFactory.GetInstance.CreateSearchInstance(StudentTypeEnum.Revere);
            staffFacade = StaffFactory.GetInstance.CreateSearchInstance(StaffTypeEnum.Revere);
        }

        /// <summary>
        /// isStudent picks the facade, and Id is passed unchanged to whichever call runs.
        /// </summary>
        public async Task<BaseEntity<AttendanceResponse>> GetAttendace(string schoolCode, string userGuid, int Id, bool isStudent)
        {
            if (isStudent)
                return await studentFacade.GetStudentAttendace(schoolCode, userGuid, Id);
            else
                return await staffFacade.GetStaffAttendace(schoolCode, userGuid, Id);
        }

        /// <summary>
        /// Processing always goes through the student facade, even when the response came from the
        /// staff call.
        /// </summary>
        public StudentAttendanceDetails ProcessAttendanceResponse()
        {
            return studentFacade.ProcessStudentAttendance(AttendanceResponse);
        }

        public string GetDateRange()
        {
            var startDate = AttendanceResponse.AttendanceSummary.FromDate;
            var endDate = AttendanceResponse.AttendanceSummary.ToDate;

            // Both dates use the pattern MMM dd, yyyy, with month abbreviations from the current
            // culture. A null response or a null AttendanceSummary throws NullReferenceException
            // here.
            return $@"From {AttendanceResponse.AttendanceSummary.FromDate.ToString("MMM dd, yyyy")} to {AttendanceResponse.AttendanceSummary.ToDate.ToString("MMM dd, yyyy")}";
        }

    }
}
