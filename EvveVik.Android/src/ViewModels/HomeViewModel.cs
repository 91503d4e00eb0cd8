/*
 * Backs the home screen: it creates the student, account and notify services and forwards module
 * rights, school info, notify permission, notify settings and school list calls to them. The
 * factories and facades are public and readonly, so derived view models such as the login one call
 * them directly. HomeActiveTab keeps the selected tab on the view model.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using AndroidX.Lifecycle;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;

namespace EvveVik.Android.ViewModels
{
    public class HomeViewModel : AndroidViewModel
    {
        public readonly StudentFactory studentFactory;
        public readonly IStudent studentFacade;
        public readonly IAccount accountFacade;
        public readonly AccountFactory accountFactory;
        public readonly NotifyFactory notifyFactory;
        public readonly INotify notifyFacade;
        public int HomeActiveTab { get; set; }

        /// <summary>
        /// Each service instance is made by its singleton factory with the EVVEVIK type.
        /// </summary>
        public HomeViewModel(Application application) : base(application)
        {
            studentFactory = StudentFactory.GetInstance;
            studentFacade = studentFactory.CreateSearchInstance(StudentTypeEnum.EVVEVIK);
            accountFactory = AccountFactory.GetInstance;
            accountFacade = accountFactory.CreateAccountInstance(AccountTypeEnum.EVVEVIK);
            notifyFactory = NotifyFactory.GetInstance;
            notifyFacade = notifyFactory.CreateNotifyInstance(NotifyTypeEnum.EVVEVIK);
        }

        public async Task<BaseEntity<ModuleRights>> GetModuleRights(string schoolCode, string userGuid)
        {
            return await accountFacade.GetModuleRights(schoolCode, userGuid);
        }

        public async Task<BaseEntity<SchoolInfoResponse>> GetSchoolInfo(string schoolCode)
        {
            return await accountFacade.GetSchoolInfo(schoolCode);
        }

        /// <summary>
        /// Notify permission is looked up by user email rather than by user GUID.
        /// </summary>
        public async Task<BaseEntity<NotifyPermissionResponse>> GetNotifyPermission(string schoolCode, string userEmail)
        {
            return await notifyFacade.GetNotifyPermission(schoolCode, userEmail);
        }
        public async Task<BaseEntity<List<NotifySettingsResponse>>> GetNotifySettings(string schoolCode)
        {
            return await notifyFacade.GetNotifySettings(schoolCode);
        }

        /// <summary>
        /// This is the only synchronous call here; it returns the account service's list without
        /// awaiting anything.
        /// </summary>
        public List<APUserSchool> GetSortedSchoolListWithColors()
        {
            return accountFacade.GetSortedSchoolListWithColors();
        }

        /// <summary>
        /// Takes only the username. AuthorizeUserForRS4 below takes a whole LoginRequest instead.
        /// Both return the user's school list.
        /// </summary>
        public async Task<BaseEntity<List<EvveVikUserSchoolDto>>> ReloadSchoolList(string username)
        {
            return await accountFacade.ReloadSchoolList(username);
        }

        public async Task<BaseEntity<List<EvveVikUserSchoolDto>>> AuthorizeUserForRS4(LoginRequest loginRequest)
        {
            return await accountFacade.AuthorizeUserForRS4(loginRequest);
        }

    }
}
