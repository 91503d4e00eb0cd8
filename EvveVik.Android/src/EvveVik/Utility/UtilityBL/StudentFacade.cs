using System.Collections.Generic;
using System.Threading.Tasks;
using EvveVik.Core;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.Discipline;
using EvveVik.Entity.Grades;
using EvveVik.ServiceAccess;
using EvveVik.Utility.Contracts;

namespace EvveVik.Utility.UtilityBL
{
    /// <summary>
    /// Implements IStudent by handing each call to a new StudentServiceProxy, GradeServiceProxy or
    /// StudentBL instance; the facade itself keeps no state between calls.
    /// </summary>
    public class StudentFacade : IStudent
    {
        /// <summary>
        /// The proxy result is returned as is, so callers must check the BaseEntity wrapper for
        /// failure themselves.
        /// </summary>
        public async Task<BaseEntity<StudentDemoBasicInfoResponse>> GetStudentDemoBasicInfo(string schoolCode, string userGuid, int studentId)
        {
            return await new StudentServiceProxy().GetStudentDemoBasicInfo(schoolCode, userGuid, studentId);
        }

        /// <summary>
        /// Both the student and the contact id are passed through unchanged; nothing here checks
        /// that the contact belongs to the student.
        /// </summary>
        public async Task<BaseEntity<StudentEmergency>> GetStudentEmergencyInfo(string schoolCode, string userGuid, int studentId, int contactId)
        {
            return await new StudentServiceProxy().GetStudentEmergencyInfo(schoolCode, userGuid, studentId, contactId);
        }

        /// <summary>
        /// Get Demo Field Settings
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <returns>List<StudentDemoFieldResponse></returns>
        public async Task<BaseEntity<List<StudentDemoFieldResponse>>> GetDemoFieldSettings(string schoolCode, string userGuid)
        {
            // A new proxy is built on every call, so nothing is cached and each read goes back to
            // the remote service.
            return await new StudentServiceProxy().GetDemoFieldSettings(schoolCode, userGuid);
        }

        /// <summary>
        /// Update Demo Field Settings
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="demoFieldsRequest"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> UpdateDemoFieldSettings(string schoolCode, string userGuid, List<StudentDemoFieldResponse> demoFieldsRequest)
        {
            // The list is sent as given; an empty or null list is not rejected here, and the
            // service decides what that means.
            return await new StudentServiceProxy().UpdateDemoFieldSettings(schoolCode, userGuid, demoFieldsRequest);
        }

        /// <summary>
        /// Get Contact Field Settings
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <returns>List<StudentDemoFieldResponse></returns>
        public async Task<BaseEntity<List<StudentDemoFieldResponse>>> GetContactFieldSettings(string schoolCode, string userGuid)
        {
            // Contact field settings reuse the StudentDemoFieldResponse type, so changes to that
            // type affect demographic, contact and relationship settings alike.
            return await new StudentServiceProxy().GetContactFieldSettings(schoolCode, userGuid);
        }

        /// <summary>
        /// Update Contact Field Settings
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="contactFieldsRequest"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> UpdateContactFieldSettings(string schoolCode, string userGuid, List<StudentDemoFieldResponse> contactFieldsRequest)
        {
            // The update reuses the same response type that the matching read returns, so a list
            // read from GetContactFieldSettings can be edited and sent back.
            return await new StudentServiceProxy().UpdateContactFieldSettings(schoolCode, userGuid, contactFieldsRequest);
        }

        /// <summary>
        /// Get Contact Relationship Settings
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <returns>List<StudentDemoFieldResponse></returns>
        public async Task<BaseEntity<List<StudentDemoFieldResponse>>> GetContactRelationshipSettings(string schoolCode, string userGuid)
        {
            // Relationship settings are also carried as StudentDemoFieldResponse items rather than
            // a type of their own.
            return await new StudentServiceProxy().GetContactRelationshipSettings(schoolCode, userGuid);
        }

        /// <summary>
        /// UpdateContactRelationshipSettings
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="contactRelationshipsRequest"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> UpdateContactRelationshipSettings(string schoolCode, string userGuid, List<StudentDemoFieldResponse> contactRelationshipsRequest)
        {
            // The result string is passed straight through from the proxy without being read here.
            return await new StudentServiceProxy().UpdateContactRelationshipSettings(schoolCode, userGuid, contactRelationshipsRequest);
        }

        /// <summary>
        /// GetStudentContactDemographic
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="studentId"></param>
        /// <returns>BaseEntity<StudentContactDemographicResponse>></returns>
        public async Task<BaseEntity<StudentContactDemographicResponse>> GetStudentContactDemographic(string schoolCode, string userGuid, int studentId)
        {
            // The raw response is meant to go to ProcessStdContactResponse before display.
            return await new StudentServiceProxy().GetStudentContactDemographic(schoolCode, userGuid, studentId);
        }

        /// <summary>
        /// GetStudentAttendaceSetting
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <returns>BaseEntity<AttendanceSettingsResponse>></returns>
        public async Task<BaseEntity<AttendanceSettingsResponse>> GetStudentAttendaceSetting(string schoolCode, string userGuid)
        {
            // The method name is spelled "Attendace", matching the proxy and the IStudent
            // contract; renaming it means changing all three.
            return await new StudentServiceProxy().GetStudentAttendaceSetting(schoolCode, userGuid);
        }
        /// <summary>
        /// Process Student contact response
        /// </summary>
        /// <param name="studentContact"></param>
        /// <returns>List<DemoStudentAndContactModel></returns>
        public List<DemoStudentAndContactModel> ProcessStdContactResponse(StudentContactDemographicResponse studentContact)
        {
            // A pure local transform with no network call; the output shape comes entirely from
            // StudentBL.GetStdContacts.
            return new StudentBL().GetStdContacts(studentContact);
        }

        /// <summary>
        /// GetDemoSettingsCount
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <returns>BaseEntity<DemoSettingsCountResponse>></returns>
        public async Task<BaseEntity<DemoSettingsCountResponse>> GetDemoSettingsCount(string schoolCode, string userGuid)
        {
            // Forwarded unchanged to the student service proxy.
            return await new StudentServiceProxy().GetDemoSettingsCount(schoolCode, userGuid);
        }

        /// <summary>
        /// UpdateStudentAttendaceSetting
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="attendanceSettingsRequest"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> UpdateStudentAttendaceSetting(string schoolCode, string userGuid, AttendanceSettingsResponse attendanceSettingsRequest)
        {
            // The update takes the same AttendanceSettingsResponse type the read returns, so the
            // read result can be edited and posted back.
            return await new StudentServiceProxy().UpdateStudentAttendaceSetting(schoolCode, userGuid, attendanceSettingsRequest);
        }

        /// <summary>
        /// Get Student attendace
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="studentId"></param>
        /// <returns>BaseEntity<AttendanceResponse></returns>
        public async Task<BaseEntity<AttendanceResponse>> GetStudentAttendace(string schoolCode, string userGuid, int studentId)
        {
            // The result is raw; ProcessStudentAttendance turns it into the display model.
            return await new StudentServiceProxy().GetStudentAttendace(schoolCode, userGuid, studentId);
        }

        /// <summary>
        /// Process Student Attendance
        /// </summary>
        /// <param name="attendanceResponse"></param>
        /// <returns>StudentAttendanceDetails</returns>
        public StudentAttendanceDetails ProcessStudentAttendance(AttendanceResponse attendanceResponse)
        {
            // Runs synchronously on the calling thread, so it should be handed an already awaited
            // response.
            return new StudentBL().ProcessStudentAttendance(attendanceResponse);
        }

        /// <summary>
        /// ProcessStudentDemo
        /// </summary>
        /// <param name="studentDemoBasicInfoResponse"></param>
        /// <returns>List<DemoStudentAndContactModel></returns>
        public List<DemoStudentAndContactModel> ProcessStudentDemo(StudentDemoBasicInfoResponse studentDemoBasicInfoResponse)
        {
            // Builds display rows from the basic info response; null handling is left to
            // StudentBL.
            return new StudentBL().ProcessStudentDemo(studentDemoBasicInfoResponse);
        }

        /// <summary>
        /// GetDashboardStudentAttendace
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        ///  <param name="date"></param>
        ///  <param name="attype"></param>
        /// <returns>BaseEntity<DashboardAttendanceResponse></returns>
        public async Task<BaseEntity<DashboardAttendanceResponse>> GetDashboardStudentAttendace(string schoolCode, string userGuid, string date,string attype)
        {
            // The date and attendance type travel as strings and are not parsed or checked here,
            // so their format must match what the service expects.
            return await new StudentServiceProxy().GetDashboardStudentAttendace(schoolCode, userGuid, date, attype);
        }
        /// <summary>
        /// GetDashboardStudentListByAttendaceType
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        ///  <param name="date"></param>
        ///  <param name="attype"></param>
        ///  <param name="apGradeLevelId"></param>
        /// <returns>BaseEntity<List<DailyAttendanceStudent>></returns>
        public async Task<BaseEntity<List<DailyAttendanceStudent>>> GetDashboardStudentListByAttendaceType(string schoolCode, string userGuid, string date, string attype, int apGradeLevelId)
        {
            // The grade level id narrows the dashboard list; the same date and type strings as the
            // dashboard call should be used for consistent results.
            return await new StudentServiceProxy().GetDashboardStudentListByAttendaceType(schoolCode, userGuid, date, attype, apGradeLevelId);
        }

        /// <summary>
        /// GetStudentTally
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        ///  <param name="groupBy"></param>
        ///  <param name="thenBy"></param>
        /// <returns>BaseEntity<StudentTallyResponse></returns>
        public async Task<BaseEntity<StudentTallyResponse>> GetStudentTally(string schoolCode, string userGuid, int groupBy, int thenBy)
        {
            // groupBy and thenBy are plain ints passed through unchanged; their meaning is defined
            // by the service.
            return await new StudentServiceProxy().GetStudentTally(schoolCode, userGuid, groupBy, thenBy);
        }

        /// <summary>
        /// GetStudentListByIds
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="studentListByIds"></param>
        /// <returns>BaseEntity<List<StudentBase>></returns>
        public async Task<BaseEntity<List<StudentBase>>> GetStudentListByIds(string schoolCode, StudentListByIds studentListByIds)
        {
            // This call takes no userGuid, unlike most others in this class.
            return await new StudentServiceProxy().GetStudentListByIds(schoolCode, studentListByIds);
        }

        /// <summary>
        /// GetStudentGradeSetting
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <returns>BaseEntity<GradeSettingResponse>></returns>
        public async Task<BaseEntity<GradeSettingResponse>> GetStudentGradeSetting(string schoolCode, string userGuid)
        {
            // Forwarded unchanged to the student service proxy.
            return await new StudentServiceProxy().GetStudentGradeSetting(schoolCode, userGuid);
        }

        /// <summary>
        /// UpdateStudentGradeSetting
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="request"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> UpdateStudentGradeSetting(string schoolCode, string userGuid, MarkingPeriodSelection request)
        {
            // The request is a MarkingPeriodSelection, not the GradeSettingResponse returned by
            // the read.
            return await new StudentServiceProxy().UpdateStudentGradeSetting(schoolCode, userGuid, request);
        }

        /// <summary>
        /// GetStudentScheduleSetting
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <returns>BaseEntity<ScheduleSettingsResponse>></returns>
        public async Task<BaseEntity<ScheduleSettingsResponse>> GetStudentScheduleSetting(string schoolCode, string userGuid)
        {
            // Forwarded unchanged to the student service proxy.
            return await new StudentServiceProxy().GetStudentScheduleSetting(schoolCode, userGuid);
        }

        /// <summary>
        /// UpdateStudentScheduleSetting
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="selectionDto"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> UpdateStudentScheduleSetting(string schoolCode, string userGuid, ScheduleSettingSelectionDto selectionDto)
        {
            // The update takes a ScheduleSettingSelectionDto rather than the
            // ScheduleSettingsResponse that the read returns.
            return await new StudentServiceProxy().UpdateStudentScheduleSetting(schoolCode, userGuid, selectionDto);
        }

        /// <summary>
        /// GetInfractions
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <returns>BaseEntity<List<Infraction>></returns>
        public async Task<BaseEntity<List<Infraction>>> GetInfractions(string schoolCode)
        {
            // Lookup data scoped by school code only, with no user.
            return await new StudentServiceProxy().GetInfractions(schoolCode);
        }

        /// <summary>
        /// GetStudentSchedule
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="rotationId"></param>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <returns>BaseEntity<List<StudentSchedule>>></returns>
        public async Task<BaseEntity<List<StudentSchedule>>> GetStudentSchedule(string schoolCode, string userGuid, int rotationId, int id, string type)
        {
            // rotationId, id and type are forwarded unchanged, so how id is read depends on the
            // type string.
            return await new StudentServiceProxy().GetStudentSchedule(schoolCode, userGuid, rotationId, id, type);
        }

        /// <summary>
        /// GetPlaces
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <returns>BaseEntity<List<Place>></returns>
        public async Task<BaseEntity<List<Place>>> GetPlaces(string schoolCode)
        {
            // School-level lookup with no user parameter.
            return await new StudentServiceProxy().GetPlaces(schoolCode);
        }

        /// <summary>
        /// GetActions
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <returns>BaseEntity<List<InfractionAction>></returns>
        public async Task<BaseEntity<List<InfractionAction>>> GetActions(string schoolCode)
        {
            // School-level lookup of infraction actions with no user parameter.
            return await new StudentServiceProxy().GetActions(schoolCode);
        }

        /// <summary>
        /// GetDisciplineSetting
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <returns>BaseEntity<AttendanceSettingsResponse>></returns>
        public async Task<BaseEntity<AttendanceSettingsResponse>> GetDisciplineSetting(string schoolCode, string userGuid)
        {
            // Discipline settings reuse the attendance settings type.
            return await new StudentServiceProxy().GetDisciplineSetting(schoolCode, userGuid);
        }

        /// <summary>
        /// UpdateDisciplineSetting
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="disciplineSettingsRequest"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> UpdateDisciplineSetting(string schoolCode, string userGuid, AttendanceSettingsResponse disciplineSettingsRequest)
        {
            // The request type is AttendanceSettingsResponse, the same shape the discipline read
            // returns.
            return await new StudentServiceProxy().UpdateDisciplineSetting(schoolCode, userGuid, disciplineSettingsRequest);
        }

        /// <summary>
        /// UpdateNewIncident
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="updateIncidentRequest"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> UpdateNewIncident(string schoolCode, string userGuid, AddNewIncidentRequest updateIncidentRequest)
        {
            // Update and add share the AddNewIncidentRequest type; which endpoint is called is
            // decided only by the method chosen.
            return await new StudentServiceProxy().UpdateNewIncident(schoolCode, userGuid, updateIncidentRequest);
        }

        /// <summary>
        /// AddNewIncident
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="addNewIncidentRequest"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> AddNewIncident(string schoolCode, string userGuid, AddNewIncidentRequest addNewIncidentRequest)
        {
            // Forwarded unchanged to the student service proxy.
            return await new StudentServiceProxy().AddNewIncident(schoolCode, userGuid, addNewIncidentRequest);
        }

        /// <summary>
        /// GetSubmittal
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="studentId"></param>
        /// <returns>BaseEntity<List<SubmitedIncident>></returns>
        public async Task<BaseEntity<List<SubmitedIncident>>> GetSubmittal(string schoolCode, string userGuid, int studentId)
        {
            // The returned list is meant to go through GroupSubmittalByYear before display.
            return await new StudentServiceProxy().GetSubmittal(schoolCode, userGuid, studentId);
        }

        /// <summary>
        /// GetDisciplineHistory
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="studentId"></param>
        /// <returns>BaseEntity<StudentDisciplineResponse></returns>
        public async Task<BaseEntity<StudentDisciplineResponse>> GetDisciplineHistory(string schoolCode, string userGuid, int studentId)
        {
            // Forwarded unchanged to the student service proxy.
            return await new StudentServiceProxy().GetDisciplineHistory(schoolCode, userGuid, studentId);
        }

        /// <summary>
        /// GetIncidentDetail
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="studentId"></param>
        /// <param name="incidentId"></param>
        /// <param name="type"></param>
        /// <returns>BaseEntity<IncidentDetailsResponse></returns>
        public async Task<BaseEntity<IncidentDetailsResponse>> GetIncidentDetail(string schoolCode, string userGuid, int studentId, int incidentId, string type)
        {
            // studentId, incidentId and the type string are all forwarded without checks.
            return await new StudentServiceProxy().GetIncidentDetail(schoolCode, userGuid, studentId, incidentId, type);
        }

        /// <summary>
        /// GetStudentGPA
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="studentId"></param>
        /// <returns>BaseEntity<StudentGpaResponse></returns>
        public async Task<BaseEntity<StudentGpaResponse>> GetStudentGPA(string schoolCode, int studentId)
        {
            // Grade calls go to GradeServiceProxy, not the student proxy, and this one takes no
            // userGuid.
            return await new GradeServiceProxy().GetStudentGPA(schoolCode, studentId);
        }
        /// <summary>
        /// GetGrades
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="userGuid"></param>
        /// <param name="studentId"></param>
        /// <returns>BaseEntity<List<StudentGrade>></returns>
        public async Task<BaseEntity<List<StudentGrade>>> GetGrades(string schoolCode, string userGuid, int studentId)
        {
            // This is the only grade call that sends a userGuid.
            return await new GradeServiceProxy().GetGrades(schoolCode, userGuid, studentId);
        }
        /// <summary>
        /// Course Grades
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="studentId"></param>
        /// <param name="sectionId"></param>
        /// <returns>BaseEntity<CourseGrade></returns>
        public async Task<BaseEntity<CourseGrade>> GetCourseGrades(string schoolCode, int studentId, int sectionId)
        {
            // Forwarded unchanged to the grade service proxy.
            return await new GradeServiceProxy().GetCourseGrades(schoolCode, studentId, sectionId);
        }
        /// <summary>
        /// Course Grades MP Details
        /// </summary>
        /// <param name="schoolCode"></param>
        /// <param name="studentId"></param>
        /// <param name="sectionId"></param>
        /// <param name="mpId"></param>
        /// <returns>BaseEntity<MPDetailResponse></returns>
        public async Task<BaseEntity<MPDetailResponse>> GetMPDetails(string schoolCode, int studentId, int sectionId, int mpId)
        {
            // mpId selects a marking period inside the given section and is passed as is.
            return await new GradeServiceProxy().GetMPDetails(schoolCode, studentId, sectionId, mpId);
        }

        /// <summary>
        /// GroupSubmittalByYear
        /// </summary>
        /// <param name="submitedIncident"></param>
        /// <returns>List<IncidentsSubmitted></returns>
        public List<IncidentsSubmitted> GroupSubmittalByYear(List<SubmitedIncident> submitedIncident)
        {
            // Local grouping with no network call; the grouping rules come from StudentBL.
            return new StudentBL().GroupSubmittalByYear(submitedIncident);
        }

        /// <summary>
        /// RemoveIncident
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="incidentId"></param>
        /// <param name="schoolCode"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> RemoveIncident(string userGuid, int incidentId, string schoolCode)
        {
            // The parameter order here is userGuid, incidentId, schoolCode, unlike most methods
            // that start with schoolCode.
            return await new StudentServiceProxy().RemoveIncident(userGuid, incidentId, schoolCode);
        }

        /// <summary>
        /// SubmitIncident
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="incidentId"></param>
        /// <param name="schoolCode"></param>
        /// <returns>BaseEntity<string>></returns>
        public async Task<BaseEntity<string>> SubmitIncident(string userGuid, int incidentId, string schoolCode)
        {
            // Uses the same reordered parameters as RemoveIncident, so check argument order when
            // calling.
            return await new StudentServiceProxy().SubmitIncident(userGuid, incidentId, schoolCode);
        }

        /// <summary>
        /// GetFieldResponseGroupBy
        /// </summary>
        /// <param name="responses"></param>
        /// <returns>List<FieldResponse></returns>
        public List<FieldResponse> GetFieldResponseGroupBy(List<FieldResponse> responses)
        {
            // Local transform; the result depends only on the list passed in.
            return new StudentBL().GetFieldResponseGroupBy(responses);
        }

        /// <summary>
        /// GetFieldResponseThenBy
        /// </summary>
        /// <param name="responses"></param>
        /// <returns> List<FieldResponse> </returns>
        public List<FieldResponse> GetFieldResponseThenBy(List<FieldResponse> responses)
        {
            // Local transform that prepares options for the secondary grouping.
            return new StudentBL().GetFieldResponseThenBy(responses);
        }
        /// <summary>
        /// GetFieldResponseSort
        /// </summary>
        /// <param name="responses"></param>
        /// <param name="includeUniqueID"></param>
        /// <returns> List<FieldResponse> </returns>
        public List<FieldResponse> GetFieldResponseSort(List<FieldResponse> responses, bool includeUniqueID)
        {
            // includeUniqueID is passed to StudentBL, which decides what it adds to the sort
            // options.
            return new StudentBL().GetFieldResponseSort(responses, includeUniqueID);
        }
    }
}
