/*
 * Serves the student and staff search screens by forwarding calls to a search facade and an
 * account facade, both built once from their factories' Standard types. Search calls and field
 * lookups go through the search facade. Grade levels come from the user's app settings through the
 * account facade: GetGradeLevel fetches the settings, then GetGradeFromUserAppSetting extracts the
 * grades from them. The class also exposes two public lists, one for fields and one for grade
 * levels.
 */
using System;
using System.Collections.Generic;
using EvveVik.Entity;
using EvveVik.Utility;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using Android.App;
using AndroidX.Lifecycle;
using System.Threading.Tasks;
using EvveVik.Entity.Common;

namespace EvveVik.Android.ViewModels
{
    public class SearchStudentStaffViewModel : AndroidViewModel
    {

        readonly ISearch searchFacade;
        readonly IAccount accountFacade;
        public List<FieldResponse> AllFieldList { get; set; }
        public List<GradeLevelResponse> AllGradeLevelList { get; set; }

        public SearchStudentStaffViewModel(Application application) : base(application)
        {
            this.searchFacade = SearchFactory.GetInstance.CreateSearchInstance(SearchTypeEnum.Standard);
            this.accountFacade = AccountFactory.GetInstance.CreateAccountInstance(AccountTypeEnum.Standard);

        }

        public async Task<BaseEntity<List<FieldResponse>>> GetAddressFields(string schoolCode, string type, bool includeField, string exclideFieldIds)
        {
            return await searchFacade.GetAddressField(schoolCode,type, includeField,exclideFieldIds);
        }

        /// <summary>
        /// Returns the full app-settings entity rather than a grade list;
        /// GetGradeFromUserAppSetting extracts the grades from it.
        /// </summary>
        public async Task<BaseEntity<UserAppSettingDetails>> GetGradeLevel(string schoolCode, string userGuid)
        {
            return await accountFacade.GetUserAppSettingDetails(schoolCode, userGuid);
        }

        public List<GradeLevelResponse> GetGradeFromUserAppSetting(UserAppSettingDetails userAppSetting)
        {
            return accountFacade.GetGradeFromUserAppSetting(userAppSetting);
        }

        /// <summary>
        /// Full search by a name or id and a criteria string, with isBeginsWith passed through
        /// unchanged.
        /// </summary>
        public async Task<BaseEntity<List<StudentResultResponse>>> SearchStudentOrStaff(string schoolCode, string userGuid, string type, string attendanceDate, string nameOrId, string criteria, bool isBeginsWith)
        {
            return await searchFacade.SearchStudentOrStaff(schoolCode,userGuid, type,attendanceDate, nameOrId,criteria,isBeginsWith);
        }

        /// <summary>
        /// Paged variant: pageNumber and pageSize go to the facade unchanged, and the result is a
        /// single QuickSearchResponse rather than a list.
        /// </summary>
        public async Task<BaseEntity<QuickSearchResponse>> QuickSearchStudentOrStaff(string schoolCode, string userGuid, string type, string attendanceDate, string nameOrId, int pageNumber, int pageSize, bool isBeginsWith)
        {
            return await searchFacade.QuickSearchStudentOrStaff(schoolCode,userGuid, type,attendanceDate, nameOrId,pageNumber,pageSize, isBeginsWith);
        }

        /// <summary>
        /// Synchronous filter over an already fetched field list; includeUniqueID is passed on to
        /// the facade.
        /// </summary>
        public List<FieldResponse> GetFieldForSearch(List<FieldResponse> responses, bool includeUniqueID)
        {
            return searchFacade.GetFieldForSearch(responses, includeUniqueID);
        }
    }
}
