using System.Collections.Generic;
using System.Threading.Tasks;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.TwoAF;

namespace EvveVik.ServiceAccess
{
    /// <summary>
    /// Client of the account service: sign-in, two-factor codes, school list, app settings and
    /// dashboard. The authToken arguments are the signed login tokens and go in the header.
    /// </summary>
    public class AccountServiceProxy
    {
        /// <summary>
        /// Service area name passed with every call in this class.
        /// </summary>
        const string Area = "Account";

        /// <summary>
        /// The request goes in the body with no query values, together with the token.
        /// </summary>
        public Task<BaseEntity<List<EvveVikUserSchoolDto>>> Login(LoginRequest loginRequest, string authToken) => ServiceClient.CallWithBody<List<EvveVikUserSchoolDto>>(Area, null, loginRequest, authToken);
        /// <summary>
        /// Sends no auth token, and neither does GetSchoolInfo.
        /// </summary>
        public Task<BaseEntity<List<EvveVikUserSchoolDto>>> ReloadSchoolList(string username) => ServiceClient.Call<List<EvveVikUserSchoolDto>>(Area, new { username });
        public Task<BaseEntity<List<EvveVikUserSchoolDto>>> ValidateBiometricUser(string username, string deviceName, string authToken) => ServiceClient.Call<List<EvveVikUserSchoolDto>>(Area, new { username, deviceName }, authToken);
        public Task<BaseEntity<SchoolInfoResponse>> GetSchoolInfo(string schoolCode) => ServiceClient.Call<SchoolInfoResponse>(Area, new { schoolCode });
        public Task<BaseEntity<PrivacyResponse>> GetPrivacyURL(string key, string schoolCode) => ServiceClient.Call<PrivacyResponse>(Area, new { key, schoolCode });
        public Task<BaseEntity<UserAppSettingDetails>> GetUserAppSettingDetails(string schoolCode, string userGuid) => ServiceClient.Call<UserAppSettingDetails>(Area, new { schoolCode, userGuid });
        /// <summary>
        /// Settings go in the body; userGuid and the school code go alongside, with no token.
        /// </summary>
        public Task<BaseEntity<string>> UpdateUserAppSettings(UserAppSettingDetails userAppSettingDetails, string userGuid, string loggedInSchoolCode) => ServiceClient.CallWithBody<string>(Area, new { userGuid, loggedInSchoolCode }, userAppSettingDetails);
        public Task<BaseEntity<DashboardDetailResponse>> GetUserDashboardDetails(string date, string schoolCode, string userGuid) => ServiceClient.Call<DashboardDetailResponse>(Area, new { date, schoolCode, userGuid });
        public Task<BaseEntity<DashboardIncidentDetailsResponse>> GetDashboardIncidentDetails(string date, string schoolCode, string userGuid) => ServiceClient.Call<DashboardIncidentDetailsResponse>(Area, new { date, schoolCode, userGuid });
        public Task<BaseEntity<ModuleRights>> GetModuleRights(string schoolCode, string userGuid) => ServiceClient.Call<ModuleRights>(Area, new { schoolCode, userGuid });
        /// <summary>
        /// Sends nothing but the token.
        /// </summary>
        public Task<BaseEntity<BetaStatusResponse>> CheckForBeta(string authToken) => ServiceClient.Call<BetaStatusResponse>(Area, null, authToken);
        /// <summary>
        /// Anonymous-object property names come from the parameter names, so renaming a parameter
        /// renames what ServiceClient receives.
        /// </summary>
        public Task<BaseEntity<TwoAFCodeRequest>> GetCode(string username, string userGuid, string deviceName, string authToken) => ServiceClient.Call<TwoAFCodeRequest>(Area, new { username, userGuid, deviceName }, authToken);
        public Task<BaseEntity<TwoAFCodeRequest>> ResendCode(string username, string userGuid, string twoFactorId, string deviceName, string authToken) => ServiceClient.Call<TwoAFCodeRequest>(Area, new { username, userGuid, twoFactorId, deviceName }, authToken);
        public Task<BaseEntity<VerifyCodeResponse>> VerifyCode(string userGuid, string twoFactorId, string code, string authToken) => ServiceClient.Call<VerifyCodeResponse>(Area, new { userGuid, twoFactorId, code }, authToken);
    }
}
