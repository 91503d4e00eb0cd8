using System.Collections.Generic;
using System.Threading.Tasks;
using EvveVik.Entity;

namespace EvveVik.ServiceAccess
{
    /// <summary>
    /// Client of the district notification service: base school, district schools, grade levels,
    /// relationships, notification lists and settings.
    /// </summary>
    public class DistNotifyServiceProxy
    {
        /// <summary>
        /// Service area name passed with every call in this class.
        /// </summary>
        const string Area = "DistNotify";

        public Task<BaseEntity<BaseSchoolResponse>> GetBaseSchool(string schoolCode, string districtCode, string userEmail) => ServiceClient.Call<BaseSchoolResponse>(Area, new { schoolCode, districtCode, userEmail });
        /// <summary>
        /// Request objects go in the body, and the signed-in school code goes alongside them.
        /// </summary>
        public Task<BaseEntity<List<DistrictSchoolResponse>>> GetDistrictSchools(DistrictSchoolRequest districtSchoolRequest, string loggedInSchoolCode) => ServiceClient.CallWithBody<List<DistrictSchoolResponse>>(Area, new { loggedInSchoolCode }, districtSchoolRequest);
        public Task<BaseEntity<List<GradeLevelResponse>>> GetDistrictGradeLevels(List<DistrictGradeLvlRequest> requests, string loggedInSchoolCode) => ServiceClient.CallWithBody<List<GradeLevelResponse>>(Area, new { loggedInSchoolCode }, requests);
        /// <summary>
        /// Takes the same request list as GetDistrictGradeLevels but returns relationships.
        /// </summary>
        public Task<BaseEntity<List<RelationshipResponse>>> GetDistrictRelationship(List<DistrictGradeLvlRequest> requests, string loggedInSchoolCode) => ServiceClient.CallWithBody<List<RelationshipResponse>>(Area, new { loggedInSchoolCode }, requests);
        public Task<BaseEntity<List<NotificationResponse>>> GetDistrictNotificationList(string type, string baseSchoolCode, string baseSchoolID, string baseYearID, string userGuid, string loggedInSchoolCode) => ServiceClient.Call<List<NotificationResponse>>(Area, new { type, baseSchoolCode, baseSchoolID, baseYearID, userGuid, loggedInSchoolCode });
        public Task<BaseEntity<List<NotifySettingsResponse>>> GetDistrictNotifySettings(string baseSchoolCode, string loggedInSchoolCode) => ServiceClient.Call<List<NotifySettingsResponse>>(Area, new { baseSchoolCode, loggedInSchoolCode });
    }
}
