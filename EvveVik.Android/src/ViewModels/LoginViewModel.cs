/*
 * Adds login-time calls to the home view model: password login, biometric validation by username
 * and device name, and a beta check. Each is forwarded unchanged to the inherited account service.
 * Because the class derives from HomeViewModel, it also has every home call and service.
 */
using System;
using Android.App;
using EvveVik.Entity;
using System.Threading.Tasks;
using EvveVik.Entity.Common;
using System.Collections.Generic;

namespace EvveVik.Android.ViewModels
{
    public class LoginViewModel : HomeViewModel
    {
        public LoginViewModel(Application application) : base(application)
        {
        }
        public async Task<BaseEntity<List<EvveVikUserSchoolDto>>> ValidateBiometricUser(string username, string deviceName)
        {
            return await accountFacade.ValidateBiometricUser(username, deviceName);

        }
        public async Task<BaseEntity<List<EvveVikUserSchoolDto>>> Login(LoginRequest loginRequest)
        {
            return await accountFacade.Login(loginRequest);
        }
        public async Task<BaseEntity<BetaStatusResponse>> CheckForBeta(LoginRequest loginRequest)
        {
            return await accountFacade.CheckForBeta(loginRequest);
        }
    }
}
