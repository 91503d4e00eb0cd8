/*
 * School-level notification contract that looks up grades, students by grade, staff, relationships
 * and recordings, reads permissions and settings, sends notifications and drafts, and resolves id
 * lists for a summary. Every member except GetRecipientSpec returns a task that wraps a
 * BaseEntity.
 */
using EvveVik.Entity;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveVik.Utility.Contracts
{
    public interface INotify
    {
        Task<BaseEntity<List<GradeLevelResponse>>> GetGradeLevel(int yeardId,string schoolCode);

        /// <summary>
        /// GetStudentByGrades and GetStaffList page their results with pageIndex and pageSize.
        /// </summary>
        Task<BaseEntity<List<StudentByGradeResponse>>> GetStudentByGrades(int gradeLevelID, int pageIndex, int pageSize, string schoolCode, string userGuid);

        Task<BaseEntity<NotifyPermissionResponse>> GetNotifyPermission(string schoolCode, string userEmail);

        Task<BaseEntity<List<StaffResponse>>> GetStaffList(int pageIndex, int pageSize, string schoolCode, string userGuid);

        Task<BaseEntity<List<NotifySettingsResponse>>> GetNotifySettings(string schoolCode);

        Task<BaseEntity<List<NotificationResponse>>> GetNotificationList(string type, string schoolCode, string schoolID, string yearID, string userGuid);

        Task<BaseEntity<List<RelationshipResponse>>> GetRelationship(string schoolCode);

        Task<BaseEntity<List<RecordingResponse>>> GetRecordingList(string schoolCode, string loggedInSchoolCode);

        RecipientDto GetRecipientSpec(string schoolCode, string type);

        /// <summary>
        /// SendAPNotification and SendDraftAsNotification each take a NotificationDetails plus a
        /// loggedInSchoolCode. GetNotificationDetail returns a list of that same
        /// NotificationDetails type.
        /// </summary>
        Task<BaseEntity<string>> SendAPNotification(NotificationDetails notificationDetails,string loggedInSchoolCode);

        Task<BaseEntity<List<NotificationDetails>>> GetNotificationDetail(string notificationID, string schoolCode, string schoolID, string yearID,string userGuid,string loggedInSchoolCode);

        Task<BaseEntity<string>> SendDraftAsNotification(NotificationDetails notificationDetails, string loggedInSchoolCode);

        /// <summary>
        /// The three summary lookups each take their ids as a single string (studentIds, staffIds,
        /// gradeIds) rather than as a list.
        /// </summary>
        Task<BaseEntity<List<StudentListResponse>>> GetStudentListForSummary(string schoolCode, string studentIds,string userGuid);

        Task<BaseEntity<List<StaffListResponse>>> GetStaffListForSummary(string schoolCode, string staffIds);

        Task<BaseEntity<List<GradeLevelResponse>>> GetGradeListForSummary(string schoolCode, string gradeIds);
    }
}
