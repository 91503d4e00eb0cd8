using System.Collections.Generic;
using System.Threading.Tasks;
using EvveVik.Entity;

namespace EvveVik.ServiceAccess
{
    /// <summary>
    /// Client of the school notification service: recipients, settings, recordings, notification
    /// lists and sending.
    /// </summary>
    public class NotifyServiceProxy
    {
        /// <summary>
        /// URL area for every method below; the method name itself is the next segment.
        /// </summary>
        const string Area = "Notify";

        /// <summary>
        /// The argument names become the query names as written, e.g.
        /// ?schoolCode=...&amp;userEmail=...; renaming a parameter changes what the server
        /// receives.
        /// </summary>
        public Task<BaseEntity<NotifyPermissionResponse>> GetNotifyPermission(string schoolCode, string userEmail) => ServiceClient.Call<NotifyPermissionResponse>(Area, new { schoolCode, userEmail });
        /// <summary>
        /// Sent under the query name "yeardId" exactly as the parameter is spelled.
        /// </summary>
        public Task<BaseEntity<List<GradeLevelResponse>>> GetGradeLevels(int yeardId, string schoolCode) => ServiceClient.Call<List<GradeLevelResponse>>(Area, new { yeardId, schoolCode });
        /// <summary>
        /// gradeIds goes as one string, escaped as a single query value; the proxy neither splits
        /// nor joins the ids.
        /// </summary>
        public Task<BaseEntity<List<GradeLevelResponse>>> GetGradeListForSummary(string schoolCode, string gradeIds) => ServiceClient.Call<List<GradeLevelResponse>>(Area, new { schoolCode, gradeIds });
        public Task<BaseEntity<List<NotificationResponse>>> GetNotificationList(string type, string schoolCode, string schoolID, string yearID, string userGuid) => ServiceClient.Call<List<NotificationResponse>>(Area, new { type, schoolCode, schoolID, yearID, userGuid });
        public Task<BaseEntity<List<NotificationDetails>>> GetNotificationDetail(string notificationID, string schoolCode, string schoolID, string yearID, string userGuid, string loggedInSchoolCode) => ServiceClient.Call<List<NotificationDetails>>(Area, new { notificationID, schoolCode, schoolID, yearID, userGuid, loggedInSchoolCode });
        public Task<BaseEntity<List<NotifySettingsResponse>>> GetNotifySettings(string schoolCode) => ServiceClient.Call<List<NotifySettingsResponse>>(Area, new { schoolCode });
        public Task<BaseEntity<List<RecordingResponse>>> GetRecordingList(string schoolCode, string loggedInSchoolCode) => ServiceClient.Call<List<RecordingResponse>>(Area, new { schoolCode, loggedInSchoolCode });
        public Task<BaseEntity<List<RelationshipResponse>>> GetRelationship(string schoolCode) => ServiceClient.Call<List<RelationshipResponse>>(Area, new { schoolCode });
        /// <summary>
        /// pageIndex and pageSize go as invariant-culture digits; no range is checked here, so zero
        /// or negative values reach the server unchanged.
        /// </summary>
        public Task<BaseEntity<List<StaffResponse>>> GetStaffList(int pageIndex, int pageSize, string schoolCode, string userGuid) => ServiceClient.Call<List<StaffResponse>>(Area, new { pageIndex, pageSize, schoolCode, userGuid });
        public Task<BaseEntity<List<StaffListResponse>>> GetStaffListForSummary(string schoolCode, string staffIds) => ServiceClient.Call<List<StaffListResponse>>(Area, new { schoolCode, staffIds });
        public Task<BaseEntity<List<StudentByGradeResponse>>> GetStudentByGrades(int gradeLevelID, int pageIndex, int pageSize, string schoolCode, string userGuid) => ServiceClient.Call<List<StudentByGradeResponse>>(Area, new { gradeLevelID, pageIndex, pageSize, schoolCode, userGuid });
        public Task<BaseEntity<List<StudentListResponse>>> GetStudentListForSummary(string schoolCode, string studentIds, string userGuid) => ServiceClient.Call<List<StudentListResponse>>(Area, new { schoolCode, studentIds, userGuid });
        /// <summary>
        /// Both the "Send" prefix and CallWithBody make this a POST. The notification is the JSON
        /// body; only loggedInSchoolCode goes in the query.
        /// </summary>
        public Task<BaseEntity<string>> SendAPNotification(NotificationDetails notificationDetails, string loggedInSchoolCode) => ServiceClient.CallWithBody<string>(Area, new { loggedInSchoolCode }, notificationDetails);
        /// <summary>
        /// Same request shape as SendAPNotification. Only the URL segment differs, and it comes
        /// from this method's name.
        /// </summary>
        public Task<BaseEntity<string>> SendDraftAsNotification(NotificationDetails notificationDetails, string loggedInSchoolCode) => ServiceClient.CallWithBody<string>(Area, new { loggedInSchoolCode }, notificationDetails);
    }
}
