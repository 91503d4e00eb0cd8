/*
 * Runs the two-factor code flow, which requests a code, verifies it or resends it. Each call is
 * forwarded to the account facade inherited from HomeViewModel.
 */
using System.Threading.Tasks;
using EvveVik.Entity;
using EvveVik.Entity.TwoAF;
using Android.App;
using Android.OS;

namespace EvveVik.Android.ViewModels
{
    public class TwoFactorAuthViewModel : HomeViewModel
    {
        public TwoFactorAuthViewModel(Application application) : base(application)
        {
            
        }

        public async Task<BaseEntity<TwoAFCodeRequest>> GetCode(string username, string userGuid, string deviceName)
        {
            return await accountFacade.GetCode(username, userGuid,deviceName);
        }

        /// <summary>
        /// VerifyCode and ResendCode both take a twoFactorId alongside the user guid and username,
        /// and each returns the facade's BaseEntity unchanged.
        /// </summary>
        public async Task<BaseEntity<VerifyCodeResponse>> VerifyCode(string userGuid, string twoFactorId, string code, string username)
        {
            return await accountFacade.VerifyCode(userGuid, twoFactorId, code, username);
        }
        public async Task<BaseEntity<TwoAFCodeRequest>> ResendCode(string username, string userGuid, string twoFactorId, string deviceName)
        {
            return await accountFacade.ResendCode(username, userGuid, twoFactorId,deviceName);
        }
    }
}
