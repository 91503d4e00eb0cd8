/*
 * Gives the notification screens one place to reach two facades. School-level calls go to the
 * notify facade and district-level calls go to the district notify facade, and each facade is
 * created once in the constructor from its factory's Standard type. Every async method awaits a
 * single facade call and returns its BaseEntity unchanged, so success flags and messages come
 * entirely from the facade. The two recipient-spec methods are synchronous. The view model keeps
 * no per-screen state of its own.
 */
using System;
using System.Collections.Generic;
using EvveVik.Entity;
using EvveVik.Utility;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using Android.App;
using AndroidX.Lifecycle;
using System.Threading.Tasks;
using EvveVik.Entity.Common;
using EvveVik.Android.Models.Parcelables;
using System.Collections.Concurrent;
using Android.Content;

namespace EvveVik.Android.ViewModels
{
    public class NotifyViewModel : AndroidViewModel
    {

        readonly IAccount accountFacade;
        private readonly IDistrictNotify districtFacade;
        private readonly INotify notifyFacade;

        public NotifyViewModel(Application application) : base(application)
        {
            this.accountFacade = AccountFactory.GetInstance.CreateAccountInstance(AccountTypeEnum.Standard);
            this.districtFacade = DistrictNotifyFactory.GetInstance.CreateNotifyInstance(DistrictNotifyTypeEnum.Standard);
            this.notifyFacade = NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.Standard);

        }

        /// <summary>
        /// Looks up a base school from the school code, district code and user email through the
        /// district facade; the district methods below take a baseSchoolCode alongside the
        /// logged-in school code.
        /// </summary>
        public async Task<BaseEntity<BaseSchoolResponse>> GetBaseSchool(string schoolCode, string districtCode, string userEmail)
        {
            return await districtFacade.GetBaseSchool(schoolCode, districtCode, userEmail);
        }

        public async Task<BaseEntity<List<NotifySettingsResponse>>> GetDistrictNotifySettings(string baseSchoolCode, string loggedInSchoolCode)
        {
            return await districtFacade.GetDistrictNotifySettings(baseSchoolCode, loggedInSchoolCode);
        }

        /// <summary>
        /// School-level counterpart of GetDistrictNotifySettings, keyed only by the school code.
        /// </summary>
        public async Task<BaseEntity<List<NotifySettingsResponse>>> GetNotifySettings(string schoolCode)
        {
           
            return await notifyFacade.GetNotifySettings(schoolCode);
            
        }

        /// <summary>
        /// Passes the type filter and the base school, year and email values straight through;
        /// nothing is checked or defaulted here.
        /// </summary>
        public async Task<BaseEntity<List<NotificationResponse>>> GetDistrictNotificationList(string type, string baseSchoolCode, string baseSchoolID, string baseYearID, string email, string loggedInSchoolCode)
        {
            return await districtFacade.GetDistrictNotificationList(type, baseSchoolCode, baseSchoolID, baseYearID, email, loggedInSchoolCode);
        }


        public async Task<BaseEntity<List<NotificationResponse>>> GetNotificationList(string type, string schoolCode, string schoolID, string yearID, string userGuid)
        {
            return await notifyFacade.GetNotificationList(type, schoolCode, schoolID, yearID, userGuid);
        }

        /// <summary>
        /// Detail lookups go only through the school-level facade, with the logged-in school code
        /// passed alongside the target school.
        /// </summary>
        public async Task<BaseEntity<List<NotificationDetails>>> GetNotificationDetail(string notificationID, string schoolCode, string schoolID, string yearID, string userGuid, string loggedInSchoolCode)
        {
            return await notifyFacade.GetNotificationDetail(notificationID, schoolCode, schoolID, yearID, userGuid, loggedInSchoolCode);
        }

        /// <summary>
        /// The facade takes the school code first, so the ids and the school code are swapped when
        /// they are forwarded.
        /// </summary>
        public async Task<BaseEntity<List<StudentListResponse>>> GetStudentDetails(string studentIDs, string schoolcode, string userGuid)
        {
           return await notifyFacade.GetStudentListForSummary(schoolcode,studentIDs, userGuid);
          
        }

        /// <summary>
        /// Same swap as GetStudentDetails: the facade takes the school code before the grade level
        /// ids.
        /// </summary>
        public async Task<BaseEntity<List<EvveVik.Entity.GradeLevelResponse>>> GetGradeLevelDetails(string gradeLevelIds, string schoolcode)
        {
           
           return await notifyFacade.GetGradeListForSummary(schoolcode,gradeLevelIds);
          
        }

        /// <summary>
        /// Same swap again: the school code is forwarded ahead of the staff ids.
        /// </summary>
        public async Task<BaseEntity<List<StaffListResponse>>> GetStaffDetails(string staffIDs, string schoolcode)
        {
           
            return await notifyFacade.GetStaffListForSummary(schoolcode,staffIDs);
         
        }

        /// <summary>
        /// Synchronous: returns the district recipient spec for a type directly, with nothing
        /// awaited.
        /// </summary>
        public RecipientDto GetDistrictRecipientSpec(string baseSchoolCode,string type)
        {
            return districtFacade.GetDistrictRecipientSpec(baseSchoolCode, type);
        }

        public RecipientDto GetRecipientSpec(string schoolCode, string type)
        {
            return notifyFacade.GetRecipientSpec(schoolCode,type);
        }

        /// <summary>
        /// Sends an existing draft's details as a notification and returns the facade's string
        /// result wrapped in a BaseEntity.
        /// </summary>
        public async Task<BaseEntity<string>> SendDraftAsNotification(NotificationDetails notificationDetails, string loggedInSchoolCode)
        {
            return await notifyFacade.SendDraftAsNotification(notificationDetails,loggedInSchoolCode);
        }

        public async Task<BaseEntity<List<RecordingResponse>>> GetRecordingList(string schoolcode, string loggedInSchool)
        {
            return await notifyFacade.GetRecordingList(schoolcode, loggedInSchool);
        }
    }
}
