/*
 * Account-level service contract covering login and biometric validation, school info and privacy
 * lookups, per-user app settings, dashboard data, module rights, beta checks and a two-factor code
 * exchange. Most members are asynchronous and wrap their results in BaseEntity.
 * GetSortedSchoolListWithColors, CheckDistNotifyTabPermission and GetGradeFromUserAppSetting
 * return their values directly.
 */
using EvveVik.Entity;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveVik.Utility.Contracts
{
    public interface IAccount
    {
        Task<BaseEntity<List<EvveVikUserSchoolDto>>> Login(LoginRequest loginRequest);

        Task<BaseEntity<SchoolInfoResponse>> GetSchoolInfo(string schoolCode);

        Task<BaseEntity<PrivacyResponse>> GetPrivacyURL(string key, string schoolCode);

        /// <summary>
        /// Takes no arguments, so the schools it sorts must come from the implementer's own data
        /// rather than from a parameter.
        /// </summary>
        List<APUserSchool> GetSortedSchoolListWithColors();

        /// <summary>
        /// AuthorizeUserForRS4, ReloadSchoolList and ValidateBiometricUser all return the same
        /// wrapped EvveVikUserSchoolDto list type as Login.
        /// </summary>
        Task<BaseEntity<List<EvveVikUserSchoolDto>>> AuthorizeUserForRS4(LoginRequest loginRequest);

        Task<BaseEntity<List<EvveVikUserSchoolDto>>> ReloadSchoolList(string username);

        Task<BaseEntity<List<EvveVikUserSchoolDto>>> ValidateBiometricUser(string username,string deviceName);

        /// <summary>
        /// Settings fetched here can be sent back through UpdateUserAppSettings, which takes the
        /// same UserAppSettingDetails type along with a userGuid and a loggedInSchoolCode.
        /// </summary>
        Task<BaseEntity<UserAppSettingDetails>> GetUserAppSettingDetails(string schoolCode,string userGuid);

        Task<BaseEntity<DashboardDetailResponse>> GetUserDashboardDetails(string date,string schoolCode,string userGuid);

        Task<BaseEntity<DashboardIncidentDetailsResponse>> GetDashboardIncidentDetails(string date,string schoolCode,string userGuid);

        bool CheckDistNotifyTabPermission();

        Task<BaseEntity<string>> UpdateUserAppSettings(UserAppSettingDetails userAppSettingDetails,string userGuid,string loggedInSchoolCode);

        Task<BaseEntity<ModuleRights>> GetModuleRights(string schoolCode, string userGuid);

        /// <summary>
        /// Derives grade levels synchronously from an already fetched UserAppSettingDetails, such
        /// as the one GetUserAppSettingDetails returns.
        /// </summary>
        List<GradeLevelResponse> GetGradeFromUserAppSetting(UserAppSettingDetails userAppSetting);

        Task<BaseEntity<Entity.Common.BetaStatusResponse>> CheckForBeta(LoginRequest loginRequest);

        /// <summary>
        /// VerifyCode and ResendCode both take a twoFactorId alongside the userGuid and username.
        /// GetCode and ResendCode return the same TwoAFCodeRequest type.
        /// </summary>
        Task<BaseEntity<Entity.TwoAF.TwoAFCodeRequest>> GetCode(string username, string userGuid, string deviceName);

        Task<BaseEntity<Entity.TwoAF.VerifyCodeResponse>> VerifyCode(string userGuid, string twoFactorId, string code, string username);

        Task<BaseEntity<Entity.TwoAF.TwoAFCodeRequest>> ResendCode(string username, string userGuid, string twoFactorId, string deviceName);
    }
}
