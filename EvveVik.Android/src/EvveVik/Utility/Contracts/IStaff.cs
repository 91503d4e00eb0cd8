/*
 * Staff contract covering demographic field settings, demographics, attendance settings and
 * records, and schedule settings. The settings come as get and update pairs keyed by schoolCode
 * and userGuid.
 */
using EvveVik.Entity;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveVik.Utility.Contracts
{
    public interface IStaff
    {
        Task<BaseEntity<List<StudentDemoFieldResponse>>> GetStaffDemoSettings(string schoolCode, string userGuid);

        Task<BaseEntity<string>> UpdateStaffDemoSettings(string schoolCode, string userGuid,
            List<StudentDemoFieldResponse> studentDemoFields);

        Task<BaseEntity<StaffDemographicResponse>> GetStaffDemographics(string schoolCode, string userGuid, int staffId);

        /// <summary>
        /// Synchronously turns DemographicDto entries into the same DemoStudentAndContactModel list
        /// type that the student contract produces, so both use one model type.
        /// </summary>
        List<DemoStudentAndContactModel> ProcessStaffDemoResponse(List<DemographicDto> basicInfoDetails);
        Task<BaseEntity<AttendanceSettingsResponse>> GetStaffAttendanceSetting(string schoolCode, string userGuid);

        Task<BaseEntity<string>> UpdateStaffAttendanceSetting(string schoolCode, string userGuid, AttendanceSettingsResponse attendanceSettingsRequest);

        Task<BaseEntity<AttendanceResponse>> GetStaffAttendace(string schoolCode, string userGuid, int id);

        Task<BaseEntity<ScheduleSettingsResponse>> GetStaffScheduleSetting(string schoolCode, string userGuid);

        /// <summary>
        /// The update takes a ScheduleSettingSelectionDto, which is a different type from the
        /// ScheduleSettingsResponse that the getter returns.
        /// </summary>
        Task<BaseEntity<string>> UpdateStaffScheduleSetting(string schoolCode, string userGuid,
            ScheduleSettingSelectionDto selectionDto);
    }
}
