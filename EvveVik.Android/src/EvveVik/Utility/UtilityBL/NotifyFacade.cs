/*
 * Implements INotify for school-level notifications by forwarding each request to a new
 * NotifyServiceProxy and reshaping some results with NotifyBL. Grade lists and student summaries
 * gain grade text, notification lists are sorted newest first and relationship lists are
 * reordered, each only after a successful response. Notify settings follow a cache-first path: the
 * local store is checked through NotifyBL, and the service is called only when that check fails,
 * with the fetched list then stored. GetRecipientSpec reads only that store, so it returns null
 * whenever no usable settings are stored for the school; GetNotifySettings is the path shown here
 * that fills the store.
 */
using EvveVik.Core;
using EvveVik.Entity;
using EvveVik.ServiceAccess;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.DataAccess;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvveVik.Utility.UtilityBL
{
    public class NotifyFacade: INotify
    {
        /// <summary>
        /// Set to a fresh instance by GetNotifySettings and GetRecipientSpec; no other method here
        /// uses it.
        /// </summary>
        EvveVikDBBL evveVikDBBL;
        /// <summary>
        /// yeardId is passed to the service unchanged, and grade display text is appended only when
        /// the call succeeds.
        /// </summary>
        public async Task<BaseEntity<List<GradeLevelResponse>>> GetGradeLevel(int yeardId, string schoolCode)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            var resultResponse = await notifyServiceProxy.GetGradeLevels(yeardId, schoolCode);
            if (resultResponse.IsResponseSuccess)
            {
                NotifyBL notifyBL = new NotifyBL();
                var gradeDetails = notifyBL.AppendGradeText(resultResponse.Response);
                resultResponse.Response = gradeDetails;
            }
            return resultResponse;
        }

        /// <summary>
        /// Paged fetch: pageIndex and pageSize go to the service as given, with no range check
        /// here.
        /// </summary>
        public async Task<BaseEntity<List<StudentByGradeResponse>>> GetStudentByGrades(int gradeLevelID, 
            int pageIndex, int pageSize, string schoolCode, string userGuid)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            return await notifyServiceProxy.GetStudentByGrades(gradeLevelID, pageIndex, pageSize, schoolCode, userGuid);
        }
        public async Task<BaseEntity<NotifyPermissionResponse>> GetNotifyPermission(string schoolCode, string userEmail)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            return await notifyServiceProxy.GetNotifyPermission(schoolCode, userEmail);
        }
        public async Task<BaseEntity<List<StaffResponse>>> GetStaffList(int pageIndex, int pageSize, string schoolCode, string userGuid)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            return await notifyServiceProxy.GetStaffList(pageIndex, pageSize, schoolCode, userGuid);
        }

        /// <summary>
        /// Returns the stored settings for schoolCode when NotifyBL reports success on them,
        /// skipping the network entirely.
        /// </summary>
        public async Task<BaseEntity<List<NotifySettingsResponse>>> GetNotifySettings(string schoolCode)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            BaseEntity<List<NotifySettingsResponse>> resultResponse = null;

            this.evveVikDBBL = new EvveVikDBBL();
            resultResponse = new NotifyBL().GetNotifySettings(this.evveVikDBBL.GetAllNotifySettings(), schoolCode);
            if (resultResponse.IsResponseSuccess)
            {
                return resultResponse;
            }

            // The store instance created above is reused after the await to save the fetched
            // Response under schoolCode, so a later call can be answered locally.
            resultResponse = await notifyServiceProxy.GetNotifySettings(schoolCode);
            this.evveVikDBBL.AddNotifySettings(resultResponse.Response, schoolCode);

            return resultResponse;
        }
        public async Task<BaseEntity<List<RelationshipResponse>>> GetRelationship(string schoolCode)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            var resultResponse = await notifyServiceProxy.GetRelationship(schoolCode);
            // Reordering is skipped for a failed, null or empty list, which is returned as
            // received.
            if (resultResponse.IsResponseSuccess && resultResponse.Response != null && resultResponse.Response.Any())
            {
                NotifyBL notifyBL = new NotifyBL();
                resultResponse.Response = notifyBL.SortRelationshipOrder(resultResponse.Response);
            }
            return resultResponse;
        }
        public async Task<BaseEntity<List<NotificationResponse>>> GetNotificationList(string type, string schoolCode, string schoolID, string yearID, string userGuid)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            var resultResponse = await notifyServiceProxy.GetNotificationList(type, schoolCode, schoolID, yearID, userGuid);
            if (resultResponse.IsResponseSuccess && resultResponse.Response != null)
            {
                // The y-to-x comparison sorts by CreatedDate descending, newest first. Ties may
                // not keep their incoming order, because List.Sort is unstable.
                resultResponse.Response.Sort(delegate (NotificationResponse x, NotificationResponse y)
                {
                    return y.CreatedDate.CompareTo(x.CreatedDate);
                });
            }
            return resultResponse;
        }
        public async Task<BaseEntity<List<RecordingResponse>>> GetRecordingList(string schoolCode, string loggedInSchoolCode)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            return await notifyServiceProxy.GetRecordingList(schoolCode, loggedInSchoolCode);
        }

        /// <summary>
        /// Never calls the service. The type argument selects which recipient spec NotifyBL filters
        /// from the stored settings for schoolCode.
        /// </summary>
        public RecipientDto GetRecipientSpec(string schoolCode, string type)
        {
            RecipientDto recipientDto = null;
            this.evveVikDBBL = new EvveVikDBBL();
            NotifyBL notifyBL = new NotifyBL();
            BaseEntity<List<NotifySettingsResponse>> notifySettingsDetails = 
                notifyBL.GetNotifySettings(this.evveVikDBBL.GetAllNotifySettings(), schoolCode);

            if (notifySettingsDetails.IsResponseSuccess)
            {
                recipientDto = notifyBL.GetFilteredRecipientSpec(notifySettingsDetails.Response, type);
            }
            return recipientDto;
        }

        /// <summary>
        /// SendAPNotification and SendDraftAsNotification both forward the details and the
        /// signed-in school's code unchanged and return the service's string result.
        /// </summary>
        public async Task<BaseEntity<string>> SendAPNotification(NotificationDetails notificationDetails, string loggedInSchoolCode)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            return await notifyServiceProxy.SendAPNotification(notificationDetails, loggedInSchoolCode);
        }


        public async Task<BaseEntity<List<NotificationDetails>>> GetNotificationDetail(string notificationID, string schoolCode, string schoolID, string yearID, string userGuid, string loggedInSchoolCode)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            return await notifyServiceProxy.GetNotificationDetail(notificationID, schoolCode, schoolID, yearID, userGuid, loggedInSchoolCode);
        }
        public async Task<BaseEntity<string>> SendDraftAsNotification(NotificationDetails notificationDetails, string loggedInSchoolCode)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            return await notifyServiceProxy.SendDraftAsNotification(notificationDetails, loggedInSchoolCode);
        }
        /// <summary>
        /// studentIds is one string passed through as is. On success, NotifyBL adds grade text to
        /// the student rows before the result is returned.
        /// </summary>
        public async Task<BaseEntity<List<StudentListResponse>>> GetStudentListForSummary(string schoolCode, string studentIds, string userGuid)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            var resultResponse = await notifyServiceProxy.GetStudentListForSummary(schoolCode, studentIds, userGuid);
            if (resultResponse.IsResponseSuccess)
            {
                NotifyBL notifyBL = new NotifyBL();
                resultResponse.Response = notifyBL.AppendGradeTextToStudentResponse(resultResponse.Response);
            }
            return resultResponse;
        }
        public async Task<BaseEntity<List<StaffListResponse>>> GetStaffListForSummary(string schoolCode, string staffIds)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            return await notifyServiceProxy.GetStaffListForSummary(schoolCode, staffIds);
        }
        /// <summary>
        /// Applies the same grade-text step as GetGradeLevel to the summary grade list, only on
        /// success.
        /// </summary>
        public async Task<BaseEntity<List<GradeLevelResponse>>> GetGradeListForSummary(string schoolCode, string gradeIds)
        {
            NotifyServiceProxy notifyServiceProxy = new NotifyServiceProxy();
            var resultResponse = await notifyServiceProxy.GetGradeListForSummary(schoolCode,gradeIds);
            if (resultResponse.IsResponseSuccess)
            {
                NotifyBL notifyBL = new NotifyBL();
                resultResponse.Response = notifyBL.AppendGradeText(resultResponse.Response);
            }
            return resultResponse;
        }
    }
}
