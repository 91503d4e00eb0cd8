/*
 * District-wide notification contract covering grade levels, relationships, base school,
 * notification lists, district schools and notify settings. Most of these are fetched
 * asynchronously and take a logged-in school code. Two synchronous helpers build their results
 * without returning a task.
 */
using EvveVik.Entity;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveVik.Utility.Contracts
{
   public interface IDistrictNotify
    {
        /// <summary>
        /// Grade levels and relationships both take a list of the same DistrictGradeLvlRequest
        /// type.
        /// </summary>
        Task<BaseEntity<List<GradeLevelResponse>>> GetDistrictGradeLevel(List<DistrictGradeLvlRequest> districtGradeLvlRequests,string loggedInSchoolCode);

        Task<BaseEntity<List<RelationshipResponse>>> GetDistrictRelationship(List<DistrictGradeLvlRequest> districtContactRequests, string loggedInSchoolCode);

        Task<BaseEntity<BaseSchoolResponse>> GetBaseSchool(string schoolCode, string districtCode, string userEmail);

        Task<BaseEntity<List<NotificationResponse>>> GetDistrictNotificationList(string type, string baseSchoolCode, string baseSchoolID, string baseYearID, string userGuid, string loggedInSchoolCode);

        Task<BaseEntity<List<DistrictSchoolResponse>>> GetDistrictSchools(DistrictSchoolRequest districtSchoolRequest,string loggedInSchoolCode);

        /// <summary>
        /// Converts a DistrictSchoolResponse list, such as the one GetDistrictSchools yields, into
        /// DistrictSchoolInfo items without returning a task.
        /// </summary>
        List<DistrictSchoolInfo> GetSchoolsForDistrictNotify(List<DistrictSchoolResponse> districtSchoolResponse);

        Task<BaseEntity<List<NotifySettingsResponse>>> GetDistrictNotifySettings(string baseSchoolCode, string loggedInSchoolCode);

        RecipientDto GetDistrictRecipientSpec(string baseSchoolCode, string type);

    }
}
