/*
 * Offers two queries for the attendance-by-grade-level screen. Each awaits the student facade,
 * which the constructor creates once, and returns its BaseEntity result unchanged. No state is
 * kept between calls.
 */
using EvveVik.Entity;
using EvveVik.Entity.Grades;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using AndroidX.Lifecycle;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveVik.Entity.Common;

namespace EvveVik.Android.ViewModels
{
    public class AttendanceGradeLevelViewModel : AndroidViewModel
    {
        private readonly IStudent studentFacade;

        public AttendanceGradeLevelViewModel(global::Android.App.Application application) : base(application)
        {
            // The facade comes from the Revere search instance. It is built once per view model
            // and both queries reuse it.
            studentFacade = StudentFactory.GetInstance.CreateSearchInstance(StudentTypeEnum.Revere);
        }

        public async Task<BaseEntity<List<DailyAttendanceStudent>>> GetAttendanceStudentList(string schoolCode, string userGuid, string date, string attyp, int apGradeLevelId)
        {
            return await studentFacade.GetDashboardStudentListByAttendaceType(schoolCode, userGuid, date, attyp, apGradeLevelId);
        }

        public async Task<BaseEntity<List<StudentBase>>> GetStudentListByIds(string schoolCode, StudentListByIds studentListByIds)
        {
            return await studentFacade.GetStudentListByIds(schoolCode, studentListByIds);
        }
    }
}
