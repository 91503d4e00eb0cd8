/*
 * Schools for a user, kept in two lists named for authenticated and non-authenticated schools.
 * Each entry holds the school identity, login token and expiry, a display color and a district
 * code.
 */
using System;
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class FilteredSchoolList
    {
        public List<APUserSchool> AuthenticatedSchools { get; set; }
        public List<APUserSchool> NonAuthSchools { get; set; }
    }
    public class APUserSchool
    {
        /// <summary>
        /// The constructor sets every property in one call. Arguments are taken by position, so
        /// apUserName must be the fourth argument, color the ninth and districtCode the last.
        /// </summary>
        public APUserSchool(string userGuid, string schoolCode, string schoolName
            , string apUserName, bool isAuthenticated, string rs4Guid, string authToken
            , DateTime? expiresOn, string color, string districtCode)
        {
            UserGuid = userGuid;
            SchoolCode = schoolCode;
            SchoolName = schoolName;
            IsAuthenticated = isAuthenticated;
            RS4Guid = rs4Guid;
            Color = color;
            ApUserName = apUserName;
            AuthToken = authToken;
            ExpiresOn = expiresOn;
            DistrictCode = districtCode;
        }

        public string UserGuid { get; set; }
        public string SchoolCode { get; set; }
        public string SchoolName { get; set; }
        public string ApUserName { get; set; }
        public bool IsAuthenticated { get; set; }
        public string RS4Guid { get; set; }
        public string AuthToken { get; set; }
        public DateTime? ExpiresOn { get; set; }
        public string Color { get; set; }
        public string DistrictCode { get; set; }
    }
}
