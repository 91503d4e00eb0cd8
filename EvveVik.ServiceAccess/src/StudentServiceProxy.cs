using System.Collections.Generic;
using System.Threading.Tasks;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.Discipline;
using EvveVik.Entity.Grades;

namespace EvveVik.ServiceAccess
{
    /// <summary>
    /// Client of the student service: demographics, contacts, attendance, settings, schedules and
    /// discipline incidents.
    /// </summary>
    public class StudentServiceProxy
    {
        /// <summary>
        /// URL area for every student call; method names form the next segment.
        /// </summary>
        const string Area = "Student";

        /// <summary>
        /// Get-named calls with only scalar arguments go as GET with everything in the query.
        /// </summary>
        public Task<BaseEntity<StudentDemoBasicInfoResponse>> GetStudentDemoBasicInfo(string schoolCode, string userGuid, int studentId) => ServiceClient.Call<StudentDemoBasicInfoResponse>(Area, new { schoolCode, userGuid, studentId });
        public Task<BaseEntity<StudentEmergency>> GetStudentEmergencyInfo(string schoolCode, string userGuid, int studentId, int contactId) => ServiceClient.Call<StudentEmergency>(Area, new { schoolCode, userGuid, studentId, contactId });
        public Task<BaseEntity<List<StudentDemoFieldResponse>>> GetDemoFieldSettings(string schoolCode, string userGuid) => ServiceClient.Call<List<StudentDemoFieldResponse>>(Area, new { schoolCode, userGuid });
        /// <summary>
        /// The "Update" prefix plus a body gives a POST. The field list is the JSON array body;
        /// schoolCode and userGuid go in the query.
        /// </summary>
        public Task<BaseEntity<string>> UpdateDemoFieldSettings(string schoolCode, string userGuid, List<StudentDemoFieldResponse> request) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, request);
        public Task<BaseEntity<List<StudentDemoFieldResponse>>> GetContactFieldSettings(string schoolCode, string userGuid) => ServiceClient.Call<List<StudentDemoFieldResponse>>(Area, new { schoolCode, userGuid });
        public Task<BaseEntity<string>> UpdateContactFieldSettings(string schoolCode, string userGuid, List<StudentDemoFieldResponse> request) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, request);
        public Task<BaseEntity<List<StudentDemoFieldResponse>>> GetContactRelationshipSettings(string schoolCode, string userGuid) => ServiceClient.Call<List<StudentDemoFieldResponse>>(Area, new { schoolCode, userGuid });
        public Task<BaseEntity<string>> UpdateContactRelationshipSettings(string schoolCode, string userGuid, List<StudentDemoFieldResponse> request) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, request);
        public Task<BaseEntity<StudentContactDemographicResponse>> GetStudentContactDemographic(string schoolCode, string userGuid, int studentId) => ServiceClient.Call<StudentContactDemographicResponse>(Area, new { schoolCode, userGuid, studentId });
        /// <summary>
        /// The segment is taken from this name exactly as written, so renaming the method changes
        /// the endpoint.
        /// </summary>
        public Task<BaseEntity<AttendanceSettingsResponse>> GetStudentAttendaceSetting(string schoolCode, string userGuid) => ServiceClient.Call<AttendanceSettingsResponse>(Area, new { schoolCode, userGuid });
        public Task<BaseEntity<string>> UpdateStudentAttendaceSetting(string schoolCode, string userGuid, AttendanceSettingsResponse request) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, request);
        public Task<BaseEntity<DemoSettingsCountResponse>> GetDemoSettingsCount(string schoolCode, string userGuid) => ServiceClient.Call<DemoSettingsCountResponse>(Area, new { schoolCode, userGuid });
        public Task<BaseEntity<AttendanceResponse>> GetStudentAttendace(string schoolCode, string userGuid, int studentId) => ServiceClient.Call<AttendanceResponse>(Area, new { schoolCode, userGuid, studentId });
        /// <summary>
        /// date and attype are passed through as given strings; the proxy neither formats nor
        /// validates them.
        /// </summary>
        public Task<BaseEntity<DashboardAttendanceResponse>> GetDashboardStudentAttendace(string schoolCode, string userGuid, string date, string attype) => ServiceClient.Call<DashboardAttendanceResponse>(Area, new { schoolCode, userGuid, date, attype });
        public Task<BaseEntity<List<DailyAttendanceStudent>>> GetDashboardStudentListByAttendaceType(string schoolCode, string userGuid, string date, string attype, int apGradeLevelId) => ServiceClient.Call<List<DailyAttendanceStudent>>(Area, new { schoolCode, userGuid, date, attype, apGradeLevelId });
        /// <summary>
        /// groupBy and thenBy go as invariant-culture digits.
        /// </summary>
        public Task<BaseEntity<StudentTallyResponse>> GetStudentTally(string schoolCode, string userGuid, int groupBy, int thenBy) => ServiceClient.Call<StudentTallyResponse>(Area, new { schoolCode, userGuid, groupBy, thenBy });
        /// <summary>
        /// Get-named, but CallWithBody always posts, so this is a POST carrying the id list as JSON
        /// while schoolCode stays in the query.
        /// </summary>
        public Task<BaseEntity<List<StudentBase>>> GetStudentListByIds(string schoolCode, StudentListByIds studentListByIds) => ServiceClient.CallWithBody<List<StudentBase>>(Area, new { schoolCode }, studentListByIds);
        public Task<BaseEntity<GradeSettingResponse>> GetStudentGradeSetting(string schoolCode, string userGuid) => ServiceClient.Call<GradeSettingResponse>(Area, new { schoolCode, userGuid });
        public Task<BaseEntity<string>> UpdateStudentGradeSetting(string schoolCode, string userGuid, MarkingPeriodSelection request) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, request);
        public Task<BaseEntity<ScheduleSettingsResponse>> GetStudentScheduleSetting(string schoolCode, string userGuid) => ServiceClient.Call<ScheduleSettingsResponse>(Area, new { schoolCode, userGuid });
        public Task<BaseEntity<string>> UpdateStudentScheduleSetting(string schoolCode, string userGuid, ScheduleSettingSelectionDto selectionDto) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, selectionDto);
        public Task<BaseEntity<List<Infraction>>> GetInfractions(string schoolCode) => ServiceClient.Call<List<Infraction>>(Area, new { schoolCode });
        public Task<BaseEntity<List<Place>>> GetPlaces(string schoolCode) => ServiceClient.Call<List<Place>>(Area, new { schoolCode });
        public Task<BaseEntity<List<InfractionAction>>> GetActions(string schoolCode) => ServiceClient.Call<List<InfractionAction>>(Area, new { schoolCode });
        /// <summary>
        /// Both id and rotationId go in the query under those names, next to the type string.
        /// </summary>
        public Task<BaseEntity<List<StudentSchedule>>> GetStudentSchedule(string schoolCode, string userGuid, int rotationId, int id, string type) => ServiceClient.Call<List<StudentSchedule>>(Area, new { schoolCode, userGuid, rotationId, id, type });
        /// <summary>
        /// Read and write of the discipline setting both use the attendance settings type.
        /// </summary>
        public Task<BaseEntity<AttendanceSettingsResponse>> GetDisciplineSetting(string schoolCode, string userGuid) => ServiceClient.Call<AttendanceSettingsResponse>(Area, new { schoolCode, userGuid });
        public Task<BaseEntity<string>> UpdateDisciplineSetting(string schoolCode, string userGuid, AttendanceSettingsResponse request) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, request);
        /// <summary>
        /// AddNewIncident and UpdateNewIncident post the same request type; only the segment from
        /// the method name differs.
        /// </summary>
        public Task<BaseEntity<string>> AddNewIncident(string schoolCode, string userGuid, AddNewIncidentRequest request) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, request);
        public Task<BaseEntity<string>> UpdateNewIncident(string schoolCode, string userGuid, AddNewIncidentRequest request) => ServiceClient.CallWithBody<string>(Area, new { schoolCode, userGuid }, request);
        public Task<BaseEntity<List<SubmitedIncident>>> GetSubmittal(string schoolCode, string userGuid, int studentId) => ServiceClient.Call<List<SubmitedIncident>>(Area, new { schoolCode, userGuid, studentId });
        public Task<BaseEntity<StudentDisciplineResponse>> GetDisciplineHistory(string schoolCode, string userGuid, int studentId) => ServiceClient.Call<StudentDisciplineResponse>(Area, new { schoolCode, userGuid, studentId });
        public Task<BaseEntity<IncidentDetailsResponse>> GetIncidentDetail(string schoolCode, string userGuid, int studentId, int incidentId, string type) => ServiceClient.Call<IncidentDetailsResponse>(Area, new { schoolCode, userGuid, studentId, incidentId, type });
        /// <summary>
        /// The "Remove" prefix makes this a POST with no content; the incident id travels only in
        /// the query.
        /// </summary>
        public Task<BaseEntity<string>> RemoveIncident(string userGuid, int incidentId, string schoolCode) => ServiceClient.Call<string>(Area, new { userGuid, incidentId, schoolCode });
        /// <summary>
        /// The "Submit" prefix makes this a POST with no content, like RemoveIncident.
        /// </summary>
        public Task<BaseEntity<string>> SubmitIncident(string userGuid, int incidentId, string schoolCode) => ServiceClient.Call<string>(Area, new { userGuid, incidentId, schoolCode });
    }
}
