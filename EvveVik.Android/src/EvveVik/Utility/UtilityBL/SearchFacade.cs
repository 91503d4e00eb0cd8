/*
 * Implements ISearch by forwarding address-field, photo and student or staff search requests to a
 * new SearchServiceProxy for each call and returning the service result unchanged.
 * QuickSearchStudentOrStaff is paged by pageNumber and pageSize, while SearchStudentOrStaff takes
 * a criteria string and no paging. GetFieldForSearch is the one local step: it hands an already
 * fetched field list, such as one from GetAddressField, to StudentBL.
 */
using EvveVik.Core;
using EvveVik.Entity;
using EvveVik.ServiceAccess;
using EvveVik.Utility.Common;
using EvveVik.Utility.Contracts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveVik.Utility.UtilityBL
{
    public class SearchFacade : ISearch
    {
        public async Task<BaseEntity<List<FieldResponse>>> GetAddressField(string schoolCode, string type, bool includeFields, string excludeFields)
        {
            SearchServiceProxy searchServiceProxy = new SearchServiceProxy();
            return await searchServiceProxy.GetAddressField(schoolCode, type, includeFields, excludeFields);
        }

        /// <summary>
        /// ids and type are passed to the service as given; nothing here parses or checks them.
        /// </summary>
        public async Task<BaseEntity<List<StudentPhotoResponse>>> GetStudentOrStaffPhoto(string schoolCode, string type, string ids)
        {
            SearchServiceProxy searchServiceProxy = new SearchServiceProxy();
            return await searchServiceProxy.GetStudentOrStaffPhoto(schoolCode, type, ids);
        }

        public async Task<BaseEntity<QuickSearchResponse>> QuickSearchStudentOrStaff(string schoolCode, string userGuid, string type, string attendanceDate,
            string nameOrId, int pageNumber, int pageSize, bool isBeginsWith)
        {
            SearchServiceProxy searchServiceProxy = new SearchServiceProxy();
            return await searchServiceProxy.QuickSearchStudentOrStaff(schoolCode,userGuid, type, attendanceDate,nameOrId, pageNumber, pageSize, isBeginsWith);
        }

        public async Task<BaseEntity<List<StudentResultResponse>>> SearchStudentOrStaff(string schoolCode, string userGuid, string type, string attendanceDate,
            string nameOrId, string criteria, bool isBenginsWith)
        {
            SearchServiceProxy searchServiceProxy = new SearchServiceProxy();
            return await searchServiceProxy.SearchStudentOrStaff(schoolCode, userGuid, type,attendanceDate, nameOrId, criteria, isBenginsWith);
        }
        /// <summary>
        /// No service call: StudentBL.GetFieldForSearch does the filtering, and includeUniqueID is
        /// forwarded to it.
        /// </summary>
        public List<FieldResponse> GetFieldForSearch(List<FieldResponse> responses, bool includeUniqueID)
        {
            StudentBL studentBL = new StudentBL();
            return studentBL.GetFieldForSearch(responses, includeUniqueID);
        }
    }
}
