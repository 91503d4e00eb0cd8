/*
 * Search contract that fetches address fields, runs full or paged quick searches for students or
 * staff selected by a type string, loads photos for a string of ids, and works on field lists
 * locally.
 */
using EvveVik.Entity;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveVik.Utility.Contracts
{
    public interface ISearch
    {
        Task<BaseEntity<List<FieldResponse>>> GetAddressField(string schoolCode,string type,bool includeFields,string excludeFields);

        Task<BaseEntity<List<StudentResultResponse>>> SearchStudentOrStaff(string schoolCode, string userGuid, string type,
            string attendanceDate, string nameOrId, string criteri, bool isBenginsWith);

        Task<BaseEntity<QuickSearchResponse>> QuickSearchStudentOrStaff(string schoolCode, string userGuid, string type,
            string attendanceDate, string nameOrId, int pageNumber, int pageSize, bool isBeginsWith);

        Task<BaseEntity<List<StudentPhotoResponse>>> GetStudentOrStaffPhoto(string schoolCode, string type, string ids);

        /// <summary>
        /// Works synchronously on an existing FieldResponse list, such as the one GetAddressField
        /// returns, steered by includeUniqueID.
        /// </summary>
        List<FieldResponse> GetFieldForSearch(List<FieldResponse> responses, bool includeUniqueID);
    }
}
