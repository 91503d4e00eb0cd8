/*
 * Shared base for settings screens that loads the current settings from the launching Intent into
 * the view model and saves changes to the server. It reports the outcome to the subclass through
 * UpdateUIAfterAPICall and to the calling activity through the activity result.
 * CheckForAPIConditionAsync checks connectivity, shows Progress and awaits CallUpdateUserAPI.
 * Going offline, a thrown exception or a failed response each call UpdateUIAfterAPICall(false) so
 * the subclass can roll back. Subclasses must assign ViewModel, Prefs and Progress before using
 * these methods.
 */
using EvveVik.Android.Models;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using EvveVik.Android.Common;
using Android.App;
using Android.Widget;
using Android.Content;

namespace EvveVik.Android.Activities.SettingsScreens
{
    public abstract class BaseSettingActivity : BaseActivity
    {
        public SettingsViewModel ViewModel { get; set; }
        public LinearLayout Progress { get; set; }
        public ISharedPreferences Prefs { get; set; }
        /// <summary>
        /// Becomes true after the first successful save and is never reset, so every later result
        /// reports that the dashboard needs an update.
        /// </summary>
        private bool isUpdateRequire = false;

        public abstract void UpdateUIAfterAPICall(bool status);        

        /// <summary>
        /// The extra keys read here are the same ones SetIntentResult writes, so a screen's result
        /// has the shape its own launch Intent had.
        /// </summary>
        public void GetArguments()
        {
            if (Intent.Extras != null)
            {
                string nameFormat = Intent.GetStringExtra("NameFormat");
                bool isIncludeInactive = Intent.GetBooleanExtra("includeInactive", false);
                var list = Intent.GetParcelableArrayListExtra("GradeList");
                List<GradeLevelDTO> gradeLevels = new List<GradeLevelDTO>();
                foreach (GradeLevelDTOParceble item in list)
                    gradeLevels.Add(item.gradeLevel);

                ViewModel.UserAppSettingDetailsDTO = new UserAppSettingDetailsDTO() 
                { 
                    NameFormat = nameFormat, 
                    GradeLevels = gradeLevels, 
                    IncludeInactive = isIncludeInactive 
                };
            }
        }

        public async Task CheckForAPIConditionAsync(string errorMessage)
        {
            try
            {
                if (Common.Utils.IsConnected(this))
                {
                    Progress.Visibility = global::Android.Views.ViewStates.Visible;
                    await CallUpdateUserAPI(errorMessage);
                }
                else
                {
                    UpdateUIAfterAPICall(false);
                    Progress.Visibility = global::Android.Views.ViewStates.Gone;
                    Common.Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                UpdateUIAfterAPICall(false);
                Progress.Visibility = global::Android.Views.ViewStates.Gone;
                EvveVik.Android.Common.Utils.LogException(this, ex);
            }
        }

        public async Task CallUpdateUserAPI(string errorMessage)
        {
            // Missing preference values are sent as empty strings.
            var response = await ViewModel.UpdateUserAppSetting(Prefs.GetString(KEY_USERGUID, ""),
                    Prefs.GetString(KEY_SCHOOLCODE, ""));


            if (response.IsResponseSuccess)
            {
                isUpdateRequire = true;
                Progress.Visibility = global::Android.Views.ViewStates.Gone;
                SetIntentResult();
                UpdateUIAfterAPICall(true);
            }
            else if (response.IsUnauthorized)
            {
                Progress.Visibility = global::Android.Views.ViewStates.Gone;
                EvveVik.Android.Common.Utils.UnAuthorizedAlert(this);
            }
            else
            {
                UpdateUIAfterAPICall(false);
                Progress.Visibility = global::Android.Views.ViewStates.Gone;
                // The retry reruns the whole connectivity check and save with the same error
                // message.
                Common.Utils.ShowErrorRetryPopup(this, () => CheckForAPIConditionAsync(errorMessage), errorMessage);
            }
        }

        private void SetIntentResult()
        {
            var intent = new Intent();
            intent.PutExtra("dashboardUpdateRequire", isUpdateRequire);

            intent.PutExtra("NameFormat", ViewModel.UserAppSettingDetailsDTO.NameFormat);
            intent.PutExtra("includeInactive", ViewModel.UserAppSettingDetailsDTO.IncludeInactive);
            intent.PutParcelableArrayListExtra("GradeList", ViewModel.GetGradeParcebleList());

            // Each successful save replaces the previous result with the latest settings from the
            // view model.
            SetResult(Result.Ok, intent);
        }
    }
}
