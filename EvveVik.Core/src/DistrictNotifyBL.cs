/*
 * Builds the district schools offered for district notification: it keeps only entries whose three
 * notify flags are all set, copies their fields, and adds authentication state and RS4Guid from
 * the user's stored school list, matched by school code.
 */
using EvveVik.Entity;
using System.Collections.Generic;
using System.Linq;

namespace EvveVik.Core
{
    public class DistrictNotifyBL
    {
        #region Public Class

        /// <summary>
        /// CheckFlag to select whether the notification is enabled for the school for the district in mobile app
        /// </summary>
        /// <param name="districtSchoolResponse"></param>
        /// <param name="evveVikUserSchoolDto"></param>
        /// <returns></returns> 
        public List<DistrictSchoolInfo> GetSchoolsForDistrictNotify(List<DistrictSchoolResponse> districtSchoolResponse, List<EvveVikUserSchoolDto> evveVikUserSchoolDto)
        {
            var districSchoolsList = new List<DistrictSchoolInfo>();
            foreach (var districtSchool in districtSchoolResponse)
            {
                var districSchoolInfo = new DistrictSchoolInfo();
                // All three flags must be true, or the school is left out. The result can
                // therefore be shorter than the input, and an empty input gives an empty list.
                if (districtSchool.ApNotify && districtSchool.ApNotifyEnabled && districtSchool.SendNotifications)
                {
                    districSchoolInfo.SchoolCode = districtSchool.SchoolCode;
                    districSchoolInfo.SchoolName = districtSchool.SchoolName;
                    districSchoolInfo.ApUserName = districtSchool.ApUserName;
                    districSchoolInfo.DistrictCode = districtSchool.DistrictCode;
                    districSchoolInfo.ApNotify = districtSchool.ApNotify;
                    districSchoolInfo.ApNotifyEnabled = districtSchool.ApNotifyEnabled;
                    districSchoolInfo.SendNotifications = districtSchool.SendNotifications;
                    districSchoolInfo.IsSelected = false;
                    // Matching is by SchoolCode only. If several stored entries share a code, the
                    // first one supplies the values.
                    var school = evveVikUserSchoolDto.FirstOrDefault(x => x.SchoolCode == districtSchool.SchoolCode);
                    // With no match, IsAuthenticated and RS4Guid keep the values the new object
                    // starts with.
                    if (school != null)
                    {
                        districSchoolInfo.IsAuthenticated = school.IsAuthenticated;
                        districSchoolInfo.RS4Guid = school.RS4Guid;
                    }                    
                    districSchoolsList.Add(districSchoolInfo);
                }
            }
            return districSchoolsList;

        }
        #endregion
    }
}
