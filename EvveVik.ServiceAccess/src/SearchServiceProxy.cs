using System.Collections.Generic;
using System.Threading.Tasks;
using EvveVik.Entity;

namespace EvveVik.ServiceAccess
{
    /// <summary>
    /// Client of the search service: student and staff search, address fields and photos.
    /// </summary>
    public class SearchServiceProxy
    {
        /// <summary>
        /// URL area; each method's name is the segment after it.
        /// </summary>
        const string Area = "Search";

        /// <summary>
        /// isBeginsWith is sent as lowercase "true" or "false"; attendanceDate is a string passed
        /// through unformatted.
        /// </summary>
        public Task<BaseEntity<List<StudentResultResponse>>> SearchStudentOrStaff(string schoolCode, string userGuid, string type, string attendanceDate, string nameOrId, string criteria, bool isBeginsWith) => ServiceClient.Call<List<StudentResultResponse>>(Area, new { schoolCode, userGuid, type, attendanceDate, nameOrId, criteria, isBeginsWith });
        /// <summary>
        /// This service names its page parameter pageNumber; the name goes on the wire exactly as
        /// written.
        /// </summary>
        public Task<BaseEntity<QuickSearchResponse>> QuickSearchStudentOrStaff(string schoolCode, string userGuid, string type, string attendanceDate, string nameOrId, int pageNumber, int pageSize, bool isBeginsWith) => ServiceClient.Call<QuickSearchResponse>(Area, new { schoolCode, userGuid, type, attendanceDate, nameOrId, pageNumber, pageSize, isBeginsWith });
        public Task<BaseEntity<List<FieldResponse>>> GetAddressField(string schoolCode, string type, bool includeFields, string excludeFields) => ServiceClient.Call<List<FieldResponse>>(Area, new { schoolCode, type, includeFields, excludeFields });
        /// <summary>
        /// ids is one string sent as a single escaped value.
        /// </summary>
        public Task<BaseEntity<List<StudentPhotoResponse>>> GetStudentOrStaffPhoto(string schoolCode, string type, string ids) => ServiceClient.Call<List<StudentPhotoResponse>>(Area, new { schoolCode, type, ids });
    }
}
