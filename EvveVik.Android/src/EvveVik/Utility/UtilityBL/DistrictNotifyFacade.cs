/*
 * Implements IDistrictNotify by forwarding district-wide notification requests to
 * DistNotifyServiceProxy and shaping some results with NotifyBL or DistrictNotifyBL. Grade levels
 * get display text appended, notification lists are ordered newest first and relationships are
 * reordered, each only after a successful response. District notify settings are read from the
 * local store first; the service is called only when NotifyBL finds no usable entry for the base
 * school, and the fetched list is then stored. GetDistrictRecipientSpec and
 * GetSchoolsForDistrictNotify read only the local store, so they rely on data written earlier by
 * GetDistrictNotifySettings and by the account login calls respectively.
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
    public class DistrictNotifyFacade : IDistrictNotify
    {
        /// <summary>
        /// Replaced with a new instance each time a method reads the store.
        /// GetDistrictNotifySettings keeps one instance across its await, so the same instance
        /// reads the cache and later stores the fetched list.
        /// </summary>
        EvveVikDBBL evveVikDBBL;

        public async Task<BaseEntity<BaseSchoolResponse>> GetBaseSchool(string schoolCode, string districtCode, string userEmail)
        {
            DistNotifyServiceProxy notifyServiceProxy = new DistNotifyServiceProxy();
            return await notifyServiceProxy.GetBaseSchool(schoolCode, districtCode, userEmail);
        }
        /// <summary>
        /// Grade text is appended only on success; on failure the response is returned with its
        /// Response untouched.
        /// </summary>
        public async Task<BaseEntity<List<GradeLevelResponse>>> GetDistrictGradeLevel(List<DistrictGradeLvlRequest> districtGradeLvlRequests, string loggedInSchoolCode)
        {
            DistNotifyServiceProxy notifyServiceProxy = new DistNotifyServiceProxy();
            var resultResponse = await notifyServiceProxy.GetDistrictGradeLevels(districtGradeLvlRequests, loggedInSchoolCode);
            if (resultResponse.IsResponseSuccess)
            {
                NotifyBL notifyBL = new NotifyBL();
                var gradeDetails = notifyBL.AppendGradeText(resultResponse.Response);
                resultResponse.Response = gradeDetails;
            }
            return resultResponse;
        }
        public async Task<BaseEntity<List<NotificationResponse>>> GetDistrictNotificationList(string type, string baseSchoolCode, string baseSchoolID, string baseYearID, string userGuid, string loggedInSchoolCode)
        {
            DistNotifyServiceProxy notifyServiceProxy = new DistNotifyServiceProxy();
            var resultResponse = await notifyServiceProxy.GetDistrictNotificationList(type, baseSchoolCode, baseSchoolID, baseYearID, userGuid, loggedInSchoolCode);
            // Sorting runs only for a successful, non-null list; an empty list passes through
            // unchanged.
            if (resultResponse.IsResponseSuccess && resultResponse.Response != null)
            {
                // Comparing y to x orders by CreatedDate descending: items dated the 1st and the
                // 5th come out with the 5th first. List.Sort is not stable, so items with equal
                // dates may swap places.
                resultResponse.Response.Sort(delegate (NotificationResponse x, NotificationResponse y)
                {
                    return y.CreatedDate.CompareTo(x.CreatedDate);
                });
            }
            return resultResponse;
        }
        public async Task<BaseEntity<List<RelationshipResponse>>> GetDistrictRelationship(List<DistrictGradeLvlRequest> districtContactRequests, string loggedInSchoolCode)
        {
            DistNotifyServiceProxy notifyServiceProxy = new DistNotifyServiceProxy();
            var resultResponse = await notifyServiceProxy.GetDistrictRelationship(districtContactRequests, loggedInSchoolCode);
            // The Any check means NotifyBL.SortRelationshipOrder is never handed an empty list.
            if (resultResponse.IsResponseSuccess && resultResponse.Response != null && resultResponse.Response.Any())
            {
                NotifyBL notifyBL = new NotifyBL();
                resultResponse.Response = notifyBL.SortRelationshipOrder(resultResponse.Response);
            }
            return resultResponse;
        }
        public async Task<BaseEntity<List<DistrictSchoolResponse>>> GetDistrictSchools(DistrictSchoolRequest districtSchoolRequest, string loggedInSchoolCode)
        {
            DistNotifyServiceProxy notifyServiceProxy = new DistNotifyServiceProxy();
            return await notifyServiceProxy.GetDistrictSchools(districtSchoolRequest, loggedInSchoolCode);
        }
        /// <summary>
        /// Matches the service's district schools against the schools stored on the device. Returns
        /// null, not an empty list, when the store has no school list.
        /// </summary>
        public List<DistrictSchoolInfo> GetSchoolsForDistrictNotify(List<DistrictSchoolResponse> districtSchoolResponse)
        {
            this.evveVikDBBL = new EvveVikDBBL();
            List<EvveVikUserSchoolDto> schoolDetails = this.evveVikDBBL.GetSchoolDetails();
            if (schoolDetails != null)
            {
                return new DistrictNotifyBL().GetSchoolsForDistrictNotify(districtSchoolResponse, schoolDetails);
            }
            return null;
        }
        /// <summary>
        /// Cache first: NotifyBL picks the entry for baseSchoolCode out of all stored district
        /// settings, and a successful pick is returned with no network call.
        /// </summary>
        public async Task<BaseEntity<List<NotifySettingsResponse>>> GetDistrictNotifySettings(string baseSchoolCode, string loggedInSchoolCode)
        {
            DistNotifyServiceProxy notifyServiceProxy = new DistNotifyServiceProxy();
            BaseEntity<List<NotifySettingsResponse>> resultResponse = null;

            this.evveVikDBBL = new EvveVikDBBL();
            resultResponse = new NotifyBL().GetNotifySettings(this.evveVikDBBL.GetAllDistrictNotifySettings(), baseSchoolCode);
            if (resultResponse.IsResponseSuccess)
            {
                return resultResponse;
            }

            // Reached only when the store had nothing usable. The fetched Response is written to
            // the store under baseSchoolCode so a later call for that code can be served locally,
            // and the service result is returned as is.
            resultResponse = await notifyServiceProxy.GetDistrictNotifySettings(baseSchoolCode, loggedInSchoolCode);
            this.evveVikDBBL.AddDistrictNotifySettings(resultResponse.Response, baseSchoolCode);

            return resultResponse;
        }

        /// <summary>
        /// Store-only lookup with no service call. Returns null when NotifyBL reports no usable
        /// settings for baseSchoolCode; otherwise it returns the recipient spec NotifyBL filters
        /// out for the given type.
        /// </summary>
        public RecipientDto GetDistrictRecipientSpec(string baseSchoolCode, string type)
        {
            RecipientDto recipientDto = null;
            this.evveVikDBBL = new EvveVikDBBL();
            NotifyBL notifyBL = new NotifyBL();
            BaseEntity<List<NotifySettingsResponse>> notifySettingsDetails =
                notifyBL.GetNotifySettings(this.evveVikDBBL.GetAllDistrictNotifySettings(), baseSchoolCode);

            if (notifySettingsDetails.IsResponseSuccess)
            {
                recipientDto = notifyBL.GetFilteredRecipientSpec(notifySettingsDetails.Response, type);
            }
            return recipientDto;
        }
    }
}
