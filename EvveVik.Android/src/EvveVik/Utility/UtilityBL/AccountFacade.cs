/*
 * Implements IAccount by pairing calls to AccountServiceProxy with the school list kept on the
 * device through EvveVikDBBL. Login, AuthorizeUserForRS4, ValidateBiometricUser, CheckForBeta and
 * the two-factor calls send a token that GetAuthTokenForLogin builds from the user name and the
 * current time. ReloadSchoolList and the other service calls send no token. When a school-list
 * call succeeds, the server list is written to the local store: Login stores it as returned, and
 * the other school-list calls first merge it with the stored rows through AccountBL. The remaining
 * methods either pass straight through to the proxy or read the stored list and hand it to
 * AccountBL.
 */
using EvveVik.Entity;
using EvveVik.Utility.DataAccess;
using EvveVik.Core;
using EvveVik.ServiceAccess;
using EvveVik.Utility.Common;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using EvveVik.Utility.Contracts;
using EvveVik.Entity.Common;
using EvveVik.Entity.TwoAF;

namespace EvveVik.Utility.UtilityBL
{
    public class AccountFacade: IAccount
    {
        /// <summary>
        /// Reassigned with a fresh EvveVikDBBL in each method that touches the local store, so no
        /// state carries over between calls through this field.
        /// </summary>
        EvveVikDBBL evveVikDBBL;
        /// <summary>
        /// Returns the service result unchanged whether or not it succeeded. Only on success is the
        /// returned school list written to the local store, and it is written as it came back, with
        /// no merge against stored rows, unlike AuthorizeUserForRS4 and ReloadSchoolList.
        /// </summary>
        public async Task<BaseEntity<List<EvveVikUserSchoolDto>>> Login(LoginRequest loginRequest)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();

            var resultResponse = await accountServiceProxy.Login(loginRequest, this.GetAuthTokenForLogin(loginRequest));
            if (resultResponse.IsResponseSuccess)
            {
                evveVikDBBL = new EvveVikDBBL();
                evveVikDBBL.AddSchoolDetails(resultResponse.Response);
            }
            return resultResponse;
        }
        /// <summary>
        /// Builds the comma-joined text appName,userName,time,cipher, where the cipher is
        /// CipherUtility.Encrypt over the same three values joined with no separators, then
        /// Base64-encodes its ASCII bytes. For user name user1 the plain text is
        /// EvveVikMobileService,user1,&lt;time&gt;,&lt;cipher&gt;. Only UserName is read from the
        /// request, which is why other methods build a LoginRequest that holds just that field.
        /// </summary>
        string GetAuthTokenForLogin(LoginRequest loginRequest)
        {
            var appName = "EvveVikMobileService";
            // Local clock time formatted with the invariant culture, so the layout does not depend
            // on the device language. The same string feeds both the plain part and the encrypted
            // part, so both must be built from this one value.
            var currentDate = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
            var authToken = appName + "," + loginRequest.UserName+","+currentDate+","+CipherUtility.Encrypt(appName + loginRequest.UserName + currentDate);
            // Encoding.ASCII replaces any non-ASCII character, for example one in a user name,
            // with a question mark before the Base64 step.
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(authToken));

        }

        public async Task<BaseEntity<SchoolInfoResponse>> GetSchoolInfo(string schoolCode)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            return await accountServiceProxy.GetSchoolInfo(schoolCode);
        }

        public async Task<BaseEntity<PrivacyResponse>> GetPrivacyURL(string key, string schoolCode)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            return await accountServiceProxy.GetPrivacyURL(key, schoolCode);
        }

        /// <summary>
        /// Reads the stored school list and returns it sorted and coloured by AccountBL. When the
        /// store yields null, this returns null rather than an empty list, so callers must check
        /// for null.
        /// </summary>
        public List<APUserSchool> GetSortedSchoolListWithColors()
        {
            this.evveVikDBBL = new EvveVikDBBL();
            List<EvveVikUserSchoolDto> schoolListFromDB = this.evveVikDBBL.GetSchoolDetails();
            if (schoolListFromDB != null)
            {
                return new AccountBL().SortSchoolListByRS4WithColors(schoolListFromDB);
            }
            return null;
        }

        /// <summary>
        /// Sends the same login request and token as Login, but on success it merges. The stored
        /// list and the server list go to AccountBL.AuthorizeSchoolsInTable, and its result is
        /// written to the store. The service result is returned unchanged either way.
        /// </summary>
        public async Task<BaseEntity<List<EvveVikUserSchoolDto>>> AuthorizeUserForRS4(LoginRequest loginRequest)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();

            var resultResponse = await accountServiceProxy.Login(loginRequest, this.GetAuthTokenForLogin(loginRequest));
            if (resultResponse.IsResponseSuccess)
            {
                this.evveVikDBBL = new EvveVikDBBL();
                // The stored rows must be read before AddSchoolDetails runs, since the merge is
                // computed from them.
                List<EvveVikUserSchoolDto> schoolListFromDB = this.evveVikDBBL.GetSchoolDetails();
                var schoolListToUpdateDB = new AccountBL().AuthorizeSchoolsInTable(schoolListFromDB, resultResponse.Response);
                this.evveVikDBBL.AddSchoolDetails(schoolListToUpdateDB);
            }
            return resultResponse;
        }

        /// <summary>
        /// Fetches the school list by user name alone, with no auth token. On success it merges the
        /// list into the stored one through AccountBL.RefreshLocalDBSchoolList before writing back,
        /// and the service result is returned as received.
        /// </summary>
        public async Task<BaseEntity<List<EvveVikUserSchoolDto>>> ReloadSchoolList(string username)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            var resultResponse = await accountServiceProxy.ReloadSchoolList(username);
            if (resultResponse.IsResponseSuccess)
            {
                this.evveVikDBBL = new EvveVikDBBL();
                List<EvveVikUserSchoolDto> schoolDetailsFromLocalDB = this.evveVikDBBL.GetSchoolDetails();
                var schoolListToUpdateDB = new AccountBL().RefreshLocalDBSchoolList(schoolDetailsFromLocalDB, resultResponse.Response);
                this.evveVikDBBL.AddSchoolDetails(schoolListToUpdateDB);
            }
            return resultResponse;
        }

        /// <summary>
        /// The token needs only a user name, so a LoginRequest carrying just that field is enough
        /// here. On success the stored list is refreshed with the same merge as ReloadSchoolList.
        /// </summary>
        public async Task<BaseEntity<List<EvveVikUserSchoolDto>>> ValidateBiometricUser(string username, string deviceName)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            var loggedinUser = new LoginRequest() { UserName = username };
            var resultResponse = await accountServiceProxy.ValidateBiometricUser(username, deviceName, GetAuthTokenForLogin(loggedinUser));
            if (resultResponse.IsResponseSuccess)
            {
                this.evveVikDBBL = new EvveVikDBBL();
                List<EvveVikUserSchoolDto> schoolDetailsFromLocalDB = this.evveVikDBBL.GetSchoolDetails();
                var schoolListToUpdateDB = new AccountBL().RefreshLocalDBSchoolList(schoolDetailsFromLocalDB, resultResponse.Response);
                this.evveVikDBBL.AddSchoolDetails(schoolListToUpdateDB);
            }
            return resultResponse;
        }

        /// <summary>
        /// Works only on the stored school list, with no service call. The list goes to AccountBL
        /// even when the store returns null, so AccountBL.CheckDistNotifyTabPermsn decides how a
        /// null list is answered.
        /// </summary>
        public bool CheckDistNotifyTabPermission()
        {
            this.evveVikDBBL = new EvveVikDBBL();
            List<EvveVikUserSchoolDto> schoolListFromDB = this.evveVikDBBL.GetSchoolDetails();
            return new AccountBL().CheckDistNotifyTabPermsn(schoolListFromDB);
        }

        public async Task<BaseEntity<UserAppSettingDetails>> GetUserAppSettingDetails(string schoolCode, string userGuid)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            var resultResponse = await accountServiceProxy.GetUserAppSettingDetails(schoolCode, userGuid);
            return resultResponse;
        }
        public async Task<BaseEntity<string>> UpdateUserAppSettings(UserAppSettingDetails userAppSettingDetails, string userGuid, string loggedInSchoolCode)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            var resultResponse = await accountServiceProxy.UpdateUserAppSettings(userAppSettingDetails, userGuid, loggedInSchoolCode);
            return resultResponse;
        }
        
        public async Task<BaseEntity<DashboardDetailResponse>> GetUserDashboardDetails(string date, string schoolCode, string userGuid)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            return await accountServiceProxy.GetUserDashboardDetails(date, schoolCode, userGuid);
        }

        public async Task<BaseEntity<DashboardIncidentDetailsResponse>> GetDashboardIncidentDetails(string date, string schoolCode, string userGuid)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            return await accountServiceProxy.GetDashboardIncidentDetails(date, schoolCode, userGuid);
        }
        public async Task<BaseEntity<ModuleRights>> GetModuleRights(string schoolCode, string userGuid)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            return await accountServiceProxy.GetModuleRights(schoolCode, userGuid);
        }
        /// <summary>
        /// Local step only: it delegates to AccountBL without touching the service or the store.
        /// </summary>
        public List<GradeLevelResponse> GetGradeFromUserAppSetting(UserAppSettingDetails userAppSetting)
        {
            return new AccountBL().GetGradeFromUserAppSetting(userAppSetting);
        }
        /// <summary>
        /// Only the auth token built from the request reaches the proxy; no other field of
        /// loginRequest is sent.
        /// </summary>
        public async Task<BaseEntity<BetaStatusResponse>> CheckForBeta(LoginRequest loginRequest)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            return await accountServiceProxy.CheckForBeta(GetAuthTokenForLogin(loginRequest));
        }
        /// <summary>
        /// Shares its name with the two-factor GetCode below but takes a different parameter list.
        /// This overload issues the proxy's module-rights request, the same call GetModuleRights
        /// makes.
        /// </summary>
        public async Task<BaseEntity<ModuleRights>> GetCode(string schoolCode, string userGuid)
        {
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            return await accountServiceProxy.GetModuleRights(schoolCode, userGuid);
        }
        /// <summary>
        /// Requests a two-factor code. The token is built from the user name, and the user name,
        /// GUID and device name are also sent separately. VerifyCode and ResendCode add a
        /// twoFactorId and build their token the same way from the user name.
        /// </summary>
        public async Task<BaseEntity<TwoAFCodeRequest>> GetCode(string username, string userGuid, string deviceName)
        {
            var loggedinUser = new LoginRequest() { UserName = username };
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            return await accountServiceProxy.GetCode(username, userGuid, deviceName, GetAuthTokenForLogin(loggedinUser));
        }
        public async Task<BaseEntity<VerifyCodeResponse>> VerifyCode(string userGuid,string twoFactorId, string code, string username)
        {
            var loggedinUser = new LoginRequest() { UserName = username };
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            return await accountServiceProxy.VerifyCode(userGuid, twoFactorId, code, GetAuthTokenForLogin(loggedinUser));
        }
        public async Task<BaseEntity<TwoAFCodeRequest>> ResendCode(string username, string userGuid, string twoFactorId, string deviceName)
        {
            var loggedinUser = new LoginRequest() { UserName = username };
            AccountServiceProxy accountServiceProxy = new AccountServiceProxy();
            return await accountServiceProxy.ResendCode(username, userGuid,twoFactorId,deviceName, GetAuthTokenForLogin(loggedinUser));
        }
    }
}
