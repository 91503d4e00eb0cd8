/*
 * School entry with code, name, notification flags, user name and district code, without the login
 * or selection state of DistrictSchoolInfo.
 */
namespace EvveVik.Entity
{
    public class DistrictSchoolResponse
    {
        public string SchoolCode { get; set; }
        public string SchoolName { get; set; }
        public bool ApNotify { get; set; }
        public bool ApNotifyEnabled { get; set; }
        public bool SendNotifications { get; set; }
        public string ApUserName { get; set; }
        public string DistrictCode { get; set; }
    }
}
