using System.Collections.Generic;
using System.Threading.Tasks;
using EvveVik.Entity;

namespace EvveVik.ServiceAccess
{
    /// <summary>
    /// Client of the staff service: demographics, attendance and the staff settings.
    /// </summary>
    public class StaffServiceProxy
    {
        /// <summary>
        /// URL area; the method name supplies the next segment.
        /// </summary>
        const string Area = "Staff";

        /// <summary>
        /// The argument names, e.g. staffId, are the query names the server reads.
        /// </summary>
        public Task<BaseEntity<StaffDemographicResponse>> GetStaffDemographics(string schoolCode, string userGuid, int staffId) => ServiceClient.Call<StaffDemographicResponse>(Area, new { schoolCode, userGuid, staffId });
        public Task<BaseEntity<List<StudentDemoFieldResponse>>> GetStaffDemoSettings(string schoolCode, string userGuid) => ServiceClient.Call<List<StudentDemoFieldResponse>>(Area, new { schoolCode, userGuid });
        /// <summary>
        /// The "Update" prefix and the body both make this a POST. The list is the JSON array body;
        /// schoolCode and userGuid still go in the query.
        /// </summary>
        public Task<BaseEntity<string>> UpdateStaffDemoSettings(string schoolCode, string userGuid, List<StudentDemoFieldResponse> fields) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, fields);
        /// <summary>
        /// The segment is the method name as spelled, and the argument is sent under the name id.
        /// </summary>
        public Task<BaseEntity<AttendanceResponse>> GetStaffAttendace(string schoolCode, string userGuid, int id) => ServiceClient.Call<AttendanceResponse>(Area, new { schoolCode, userGuid, id });
        public Task<BaseEntity<AttendanceSettingsResponse>> GetStaffAttendanceSetting(string schoolCode, string userGuid) => ServiceClient.Call<AttendanceSettingsResponse>(Area, new { schoolCode, userGuid });
        public Task<BaseEntity<string>> UpdateStaffAttendanceSetting(string schoolCode, string userGuid, AttendanceSettingsResponse request) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, request);
        public Task<BaseEntity<ScheduleSettingsResponse>> GetStaffScheduleSetting(string schoolCode, string userGuid) => ServiceClient.Call<ScheduleSettingsResponse>(Area, new { schoolCode, userGuid });
        /// <summary>
        /// Same POST shape as the other Update methods, with the selection as the JSON body.
        /// </summary>
        public Task<BaseEntity<string>> UpdateStaffScheduleSetting(string schoolCode, string userGuid, ScheduleSettingSelectionDto selectionDto) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, selectionDto);
    }
}
