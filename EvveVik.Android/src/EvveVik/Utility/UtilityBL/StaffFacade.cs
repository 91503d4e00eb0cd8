/*
 * Implements IStaff by forwarding each staff request to a fresh StaffServiceProxy and returning
 * its BaseEntity result unchanged. This covers demographic field settings, demographics,
 * attendance settings and records, and schedule settings. The settings methods come in Get and
 * Update pairs keyed by the same schoolCode and userGuid, and each Update returns the service's
 * string result. ProcessStaffDemoResponse is the only local step: it turns demographic rows into
 * display models through StudentBL without a network call.
 */
using EvveVik.Core;
using EvveVik.Entity;
using EvveVik.ServiceAccess;
using EvveVik.Utility.Contracts;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveVik.Utility.UtilityBL
{
    public class StaffFacade: IStaff
    {
        /// <summary>
        /// Staff demographic settings reuse the StudentDemoFieldResponse type, and
        /// UpdateStaffDemoSettings sends a list of the same type back.
        /// </summary>
        public async Task<BaseEntity<List<StudentDemoFieldResponse>>> GetStaffDemoSettings(string schoolCode, string userGuid)
        {
            StaffServiceProxy staffServiceProxy = new StaffServiceProxy();
            return await staffServiceProxy.GetStaffDemoSettings(schoolCode, userGuid);
        }
        public async Task<BaseEntity<string>> UpdateStaffDemoSettings(string schoolCode, string userGuid, List<StudentDemoFieldResponse> studentDemoFields)
        {
            StaffServiceProxy staffServiceProxy = new StaffServiceProxy();
            return await staffServiceProxy.UpdateStaffDemoSettings(schoolCode, userGuid, studentDemoFields);
        }
        public async Task<BaseEntity<StaffDemographicResponse>> GetStaffDemographics(string schoolCode, string userGuid, int staffId)
        {
            StaffServiceProxy staffServiceProxy = new StaffServiceProxy();
            return await staffServiceProxy.GetStaffDemographics(schoolCode, userGuid, staffId);
        }

        /// <summary>
        /// No network call: StudentBL.ProcessStaffDemoResponse does the conversion, and its result
        /// is returned as is.
        /// </summary>
        public List<DemoStudentAndContactModel> ProcessStaffDemoResponse(List<DemographicDto> basicInfoDetails)
        {
            StudentBL studentBL = new StudentBL();
            return studentBL.ProcessStaffDemoResponse(basicInfoDetails);
        }

        public async Task<BaseEntity<AttendanceSettingsResponse>> GetStaffAttendanceSetting(string schoolCode, string userGuid)
        {
            StaffServiceProxy staffServiceProxy = new StaffServiceProxy();
            return await staffServiceProxy.GetStaffAttendanceSetting(schoolCode, userGuid);
        }

        public async Task<BaseEntity<string>> UpdateStaffAttendanceSetting(string schoolCode, string userGuid, AttendanceSettingsResponse attendanceSettingsRequest)
        {
            StaffServiceProxy staffServiceProxy = new StaffServiceProxy();
            return await staffServiceProxy.UpdateStaffAttendanceSetting(schoolCode, userGuid, attendanceSettingsRequest);
        }

        /// <summary>
        /// id is forwarded unchecked alongside schoolCode and userGuid.
        /// </summary>
        public async Task<BaseEntity<AttendanceResponse>> GetStaffAttendace(string schoolCode, string userGuid, int id)
        {
            StaffServiceProxy staffServiceProxy = new StaffServiceProxy();
            return await staffServiceProxy.GetStaffAttendace(schoolCode, userGuid, id);
        }

        public async Task<BaseEntity<ScheduleSettingsResponse>> GetStaffScheduleSetting(string schoolCode, string userGuid)
        {
            StaffServiceProxy staffServiceProxy = new StaffServiceProxy();
            return await staffServiceProxy.GetStaffScheduleSetting(schoolCode, userGuid);
        }

        /// <summary>
        /// Sends a ScheduleSettingSelectionDto rather than the ScheduleSettingsResponse that
        /// GetStaffScheduleSetting returns, so the caller must convert between the two.
        /// </summary>
        public async Task<BaseEntity<string>> UpdateStaffScheduleSetting(string schoolCode, string userGuid, ScheduleSettingSelectionDto selectionDto)
        {
            StaffServiceProxy staffServiceProxy = new StaffServiceProxy();
            return await staffServiceProxy.UpdateStaffScheduleSetting(schoolCode, userGuid, selectionDto);
        }
    }
}
