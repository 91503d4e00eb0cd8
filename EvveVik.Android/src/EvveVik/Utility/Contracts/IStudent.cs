/*
 * Student service contract covering attendance, demographic and contact field settings, emergency
 * info, dashboard attendance, tallies, grades and GPA, schedules, and the discipline incident
 * lifecycle. Settings come as get and update pairs keyed by schoolCode and userGuid. Asynchronous
 * members wrap their results in BaseEntity. The Process, Group and GetFieldResponse members
 * reshape already fetched data synchronously.
 */
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.Discipline;
using EvveVik.Entity.Grades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveVik.Utility.Contracts
{
    public interface IStudent
    {
        /// <summary>
        /// The attendance settings pair and the discipline settings pair both use
        /// AttendanceSettingsResponse as the request type and the response type.
        /// </summary>
        Task<BaseEntity<string>> UpdateStudentAttendaceSetting(string schoolCode,string userGuid, AttendanceSettingsResponse attendanceSettingsRequest);

        Task<BaseEntity<AttendanceSettingsResponse>> GetStudentAttendaceSetting(string schoolCode,string userGuid);

        /// <summary>
        /// Contact demographics, basic info and emergency info are fetched per studentId, and
        /// emergency info also needs a contactId.
        /// </summary>
        Task<BaseEntity<StudentContactDemographicResponse>> GetStudentContactDemographic(string schoolCode, string userGuid, int studentId);

        Task<BaseEntity<StudentDemoBasicInfoResponse>> GetStudentDemoBasicInfo(string schoolCode, string userGuid, int studentId);

        Task<BaseEntity<StudentEmergency>> GetStudentEmergencyInfo(string schoolCode,
            string userGuid, int studentId, int contactId);

        /// <summary>
        /// Demo fields, contact fields and contact relationships each use a List of
        /// StudentDemoFieldResponse for both reading and updating.
        /// </summary>
        Task<BaseEntity<List<StudentDemoFieldResponse>>> GetDemoFieldSettings(string schoolCode, string userGuid);

        Task<BaseEntity<string>> UpdateDemoFieldSettings(string schoolCode, string userGuid, List<StudentDemoFieldResponse> demoFieldsRequest);

        Task<BaseEntity<List<StudentDemoFieldResponse>>> GetContactFieldSettings(string schoolCode, string userGuid);

        Task<BaseEntity<string>> UpdateContactFieldSettings(string schoolCode, string userGuid,List<StudentDemoFieldResponse> contactFieldsRequest);

        Task<BaseEntity<List<StudentDemoFieldResponse>>> GetContactRelationshipSettings(string schoolCode, string userGuid);

        Task<BaseEntity<string>> UpdateContactRelationshipSettings(string schoolCode, string userGuid,List<StudentDemoFieldResponse> contactRelationshipsRequest);

        /// <summary>
        /// Synchronously converts a StudentContactDemographicResponse, as
        /// GetStudentContactDemographic returns, into DemoStudentAndContactModel entries.
        /// </summary>
        List<DemoStudentAndContactModel> ProcessStdContactResponse(StudentContactDemographicResponse studentContact);

        Task<BaseEntity<DemoSettingsCountResponse>> GetDemoSettingsCount(string schoolCode, string userGuid);

        Task<BaseEntity<AttendanceResponse>> GetStudentAttendace(string schoolCode, string userGuid, int studentId);

        /// <summary>
        /// Converts an AttendanceResponse from GetStudentAttendace into StudentAttendanceDetails
        /// without returning a task.
        /// </summary>
        StudentAttendanceDetails ProcessStudentAttendance(AttendanceResponse attendance);

        /// <summary>
        /// Dashboard attendance is chosen by a date string and attype, and the student list call
        /// also takes an apGradeLevelId.
        /// </summary>
        Task<BaseEntity<DashboardAttendanceResponse>> GetDashboardStudentAttendace(string schoolCode, string userGuid, string date, string attype);

        Task<BaseEntity<List<DailyAttendanceStudent>>> GetDashboardStudentListByAttendaceType(string schoolCode, string userGuid, string date, string attype, int apGradeLevelId);

        Task<BaseEntity<StudentTallyResponse>> GetStudentTally(string schoolCode, string userGuid, int groupBy, int thenBy);

        Task<BaseEntity<List<StudentBase>>> GetStudentListByIds(string schoolCode, StudentListByIds studentListByIds);

        Task<BaseEntity<GradeSettingResponse>> GetStudentGradeSetting(string schoolCode, string userGuid);

        /// <summary>
        /// The grade setting getter returns GradeSettingResponse, while its update takes a
        /// MarkingPeriodSelection.
        /// </summary>
        Task<BaseEntity<string>> UpdateStudentGradeSetting(string schoolCode, string userGuid, MarkingPeriodSelection request);

        Task<BaseEntity<ScheduleSettingsResponse>> GetStudentScheduleSetting(string schoolCode, string userGuid);

        Task<BaseEntity<string>> UpdateStudentScheduleSetting(string schoolCode, string userGuid, ScheduleSettingSelectionDto selectionDto);

        /// <summary>
        /// Takes a rotationId, an id and a type string in addition to the school and user.
        /// </summary>
        Task<BaseEntity<List<StudentSchedule>>> GetStudentSchedule(string schoolCode, string userGuid, int rotationId, int id, string type);

        /// <summary>
        /// Infractions, places and actions are keyed only by schoolCode, with no userGuid.
        /// </summary>
        Task<BaseEntity<List<Infraction>>> GetInfractions(string schoolCode);

        Task<BaseEntity<List<Place>>> GetPlaces(string schoolCode);

        Task<BaseEntity<List<InfractionAction>>> GetActions(string schoolCode);

        /// <summary>
        /// AddNewIncident and UpdateNewIncident take the same AddNewIncidentRequest type.
        /// </summary>
        Task<BaseEntity<string>> AddNewIncident(string schoolCode, string userGuid, AddNewIncidentRequest addNewIncidentRequest);

        Task<BaseEntity<string>> UpdateNewIncident(string schoolCode, string userGuid, AddNewIncidentRequest UpdateIncidentRequest);

        /// <summary>
        /// GetSubmittal and GetDisciplineHistory work per studentId. GetIncidentDetail needs both a
        /// studentId and an incidentId, plus a type string.
        /// </summary>
        Task<BaseEntity<List<SubmitedIncident>>> GetSubmittal(string schoolCode, string userGuid, int studentId);

        Task<BaseEntity<AttendanceSettingsResponse>> GetDisciplineSetting(string schoolCode, string userGuid);

        Task<BaseEntity<string>> UpdateDisciplineSetting(string schoolCode, string userGuid, AttendanceSettingsResponse disciplineSettingsRequest);

        Task<BaseEntity<StudentDisciplineResponse>> GetDisciplineHistory(string schoolCode, string userGuid, int studentId);

        Task<BaseEntity<IncidentDetailsResponse>> GetIncidentDetail(string schoolCode, string userGuid, int studentId, int incidentId, string type);

        Task<BaseEntity<StudentGpaResponse>> GetStudentGPA(string schoolCode, int studentId);

        List<DemoStudentAndContactModel> ProcessStudentDemo(StudentDemoBasicInfoResponse studentDemoBasicInfoResponse);

        /// <summary>
        /// Each grade call adds one argument: GetGrades takes a studentId, GetCourseGrades adds a
        /// sectionId, and GetMPDetails also adds an mpId.
        /// </summary>
        Task<BaseEntity<List<StudentGrade>>> GetGrades(string schoolCode, string userGuid, int studentId);

        Task<BaseEntity<CourseGrade>> GetCourseGrades(string schoolCode, int studentId, int sectionId);

        Task<BaseEntity<MPDetailResponse>> GetMPDetails(string schoolCode, int studentId, int sectionId, int mpId);

        /// <summary>
        /// Synchronously groups a SubmitedIncident list, such as the one GetSubmittal returns, into
        /// IncidentsSubmitted entries.
        /// </summary>
        List<IncidentsSubmitted> GroupSubmittalByYear(List<SubmitedIncident> submitedIncident);
 
        /// <summary>
        /// RemoveIncident and SubmitIncident act on an existing incidentId. They take userGuid
        /// first and schoolCode last, unlike the other members.
        /// </summary>
        Task<BaseEntity<string>> RemoveIncident(string userGuid, int incidentId, string schoolCode);

        Task<BaseEntity<string>> SubmitIncident(string userGuid, int incidentId, string schoolCode);
        /// <summary>
        /// The three GetFieldResponse helpers are synchronous, taking and returning FieldResponse
        /// lists, and only the sort variant takes includeUniqueID.
        /// </summary>
        List<FieldResponse> GetFieldResponseSort(List<FieldResponse> responses, bool includeUniqueID);

        List<FieldResponse> GetFieldResponseGroupBy(List<FieldResponse> responses);

        List<FieldResponse> GetFieldResponseThenBy(List<FieldResponse> responses);
    }
}
