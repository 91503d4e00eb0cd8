/*
 * A request for schools by user name, flagged as district or not and carrying a list of codes.
 * Also the per-school info returned: notification flags, login state, district code and a
 * selection flag.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class DistrictSchoolRequest
    {
        public string UserName { get; set; }
        public bool IsDistrict { get; set; }
        public List<string> Codes { get; set; }
    }

    public class DistrictSchoolInfo
    {
        public string SchoolCode { get; set; }
        public string SchoolName { get; set; }
        public bool ApNotify { get; set; }
        public bool ApNotifyEnabled { get; set; }
        public bool SendNotifications { get; set; }
        public string ApUserName { get; set; }
        public string RS4Guid { get; set; }
        public string DistrictCode { get; set; }
        public bool IsAuthenticated { get; set; }
        /// <summary>
        /// IsSelected has no JsonIgnore here, so unlike FieldResponse's flag it is serialized.
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
