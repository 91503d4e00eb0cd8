/*
 * Shows the user's app settings screen. It loads the settings record from the server through
 * SettingsViewModel and fills in the grade count, the name format and the include-inactive switch.
 * From here the user can open the grade-level and name-format screens or toggle the switch. The
 * view model's UserAppSettingDetailsDTO is the shared state: it is replaced after a load or when a
 * sub-screen returns, and every change ends in BindDataToUI. After any successful change,
 * SetIntentResult hands a dashboardUpdateRequire flag back to the screen that started this one.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "Settings", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : BaseActivity
    {
        /// <summary>
        /// Extra keys shared with the grade-level and name-format screens; OnActivityResult reads
        /// NAME_FORMATE, GRADE_LIST and INCLUDEINACTIVE back under the same names.
        /// </summary>
        public const string NAME_FORMATE = "NameFormat";
        public const string GRADE_LIST = "GradeList";
        public const string FROM = "from";
        public const string INCLUDEINACTIVE = "includeInactive";
        /// <summary>
        /// Request codes for the two sub-screens; OnActivityResult does not compare them and
        /// instead decides by which extras the returned intent carries.
        /// </summary>
        public const int APP_SETTING_GRADE_REQUEST = 1011;
        public const int APP_SETTING_NAMEFORMAT_REQUEST = 1012;
        private SettingsViewModel viewModel;
        
        ISharedPreferences prefs;
        LinearLayout llSettingDashboard, llSettingsGradelevel, llSettingNameFormat, llSettingLogin, llMain, llRetry;
        TextView txtSchoolName, txtTotalGrade, txtNameFormat, txtLoginType, txtRetry;
        ImageView imgClockNameFormat, imgClockGradeLevel, imgClockInactive;
        SwitchCompat switchInActive;
        /// <summary>
        /// Once set to true it is never reset here, so the result sent to the caller stays true
        /// after any successful change during this visit.
        /// </summary>
        bool isUpdateRequire = false;
        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);

            Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.colorAccent)));

            SetContentView(Resource.Layout.activity_settings);
            
            viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(SettingsViewModel))) as SettingsViewModel;

            prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);

            // InitViews must run first because SetEventListeners attaches handlers to txtRetry and
            // switchInActive, which InitViews assigns.
            InitViews();
            SetEventListeners();
            SetData();
            // Started without awaiting, so OnCreate returns while the request runs and the views
            // are filled when the response arrives.
            CallGetUserAppSetting();
        }

        /// <summary>
        /// The login label follows the fingerprint flag, and the school name falls back to an empty
        /// string when the preference is not stored. OnStart also calls this, so a change made in
        /// AppLoginActivity shows on return.
        /// </summary>
        private void SetData()
        {
            if(UserDetails.IsFingerEnable())
            {
                txtLoginType.SetText(Resource.String.text_easy_login);
            }
            else
            {
                txtLoginType.SetText(Resource.String.text_user_name_password);
            }
            txtSchoolName.Text = prefs.GetString(KEY_SHCOOLNAME, "");
        }

        private void InitViews()
        {
            FindViewById<TextView>(Resource.Id.view1).Text = GetString(Resource.String.App_Version);
            llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
            llRetry = FindViewById<LinearLayout>(Resource.Id.llRetry);
            txtRetry = FindViewById<TextView>(Resource.Id.txtRetry);

            txtSchoolName = FindViewById<TextView>(Resource.Id.txtSchoolName);
            txtTotalGrade = FindViewById<TextView>(Resource.Id.txtTotalGrade);
            txtNameFormat = FindViewById<TextView>(Resource.Id.txtNameFormat);
            txtLoginType = FindViewById<TextView>(Resource.Id.txtLoginType);

            imgClockNameFormat = FindViewById<ImageView>(Resource.Id.imgClockNameFormat);
            imgClockGradeLevel = FindViewById<ImageView>(Resource.Id.imgClockGradeLevel);

            imgClockInactive = FindViewById<ImageView>(Resource.Id.imgClockInactive);
            switchInActive = FindViewById<SwitchCompat>(Resource.Id.switchInActive);
        }
        private void SetEventListeners()
        {
            llSettingDashboard = FindViewById<LinearLayout>(Resource.Id.llSettingsDashboard);
            llSettingDashboard.Click += delegate
            {
                OnBackPressed();
            };
            llSettingsGradelevel = FindViewById<LinearLayout>(Resource.Id.llSettingsGradelevel);
            llSettingsGradelevel.Click += delegate
            {
                GotoGradeLevelSelection();
            };

            llSettingNameFormat = FindViewById<LinearLayout>(Resource.Id.llSettingsNameFormat);
            llSettingNameFormat.Click += delegate
            {
                GotoNameFormartSelection();
            };

            llSettingLogin = FindViewById<LinearLayout>(Resource.Id.llSettingsLogin);
            llSettingLogin.Click += delegate
            {
                GotoAppLogin();
            };
            txtRetry.Click += RetryClick;
            switchInActive.Click += SwitchInActive_Click;
        }

        /// <summary>
        /// Click fires after the switch has toggled, so Checked already holds the new value, which
        /// is copied into the DTO before the update is sent.
        /// </summary>
        private void SwitchInActive_Click(object sender, EventArgs e)
        { 
            Common.Utils.LogDebug("TAG", switchInActive.Checked.ToString());
            viewModel.UserAppSettingDetailsDTO.IncludeInactive = switchInActive.Checked;

            CheckForAPICondition();
        }
        /// <summary>
        /// Shared by the switch and the retry popup: with no connection only a network message is
        /// shown, and the DTO keeps the new value unsent.
        /// </summary>
        private void CheckForAPICondition()
        {
            if(IsInternetAvailable())
            {
                CallUpdateUserAPI();
            }
            else
            {
                Common.Utils.NetworkMessage(this);
            }
        }
        /// <summary>
        /// Clears the values, hides the switch and shows the clock icons as a busy state while the
        /// server update runs; BindDataToUI reverses this on success.
        /// </summary>
        public async Task CallUpdateUserAPI()
        {
            imgClockGradeLevel.Visibility = ViewStates.Visible;
            imgClockNameFormat.Visibility = ViewStates.Visible;
            imgClockInactive.Visibility = ViewStates.Visible;
            switchInActive.Visibility = ViewStates.Gone;

            txtTotalGrade.Text = "";
            txtNameFormat.Text = "";

            var response = await viewModel.UpdateUserAppSetting(UserDetails.GetUserGuid(),UserDetails.GetSchoolCode());
            // On success the flag and the result are set so the caller receives
            // dashboardUpdateRequire as true; an unauthorized reply only shows the alert.
            if (response.IsResponseSuccess)
            {
                isUpdateRequire = true;
                                
                BindDataToUI();
                SetIntentResult();
            }
            else if (response.IsUnauthorized)
            {
                Common.Utils.UnAuthorizedAlert(this);
            }
            else
            {
                // The retry action goes back through CheckForAPICondition, so the connection is
                // checked again before the update is resent.
                Common.Utils.ShowErrorRetryPopup(this, () =>
                {
                    CheckForAPICondition();
                }, GetString(Resource.String.error_something_went_wrong));
            }
        }
        /// <summary>
        /// Undoes the failure state set by CallGetUserAppSetting: shows the main layout with busy
        /// clocks again, hides the retry panel and reloads.
        /// </summary>
        private void RetryClick(object sender, EventArgs e)
        {
            txtTotalGrade.Text = "";
            txtNameFormat.Text = "";

            llMain.Visibility = ViewStates.Visible;
            imgClockNameFormat.Visibility = ViewStates.Visible;
            imgClockGradeLevel.Visibility = ViewStates.Visible;
            llRetry.Visibility = ViewStates.Gone;
            CallGetUserAppSetting();
        }
        private void GotoAppLogin()
        {
            var intent = new Intent(this, typeof(AppLoginActivity));
            intent.PutExtra(FROM, "applogin");
            StartActivity(intent);
        }

        protected override void OnStart()
        {
            base.OnStart();
            Common.Utils.LogDebug("TAG", "OnStart");
            SetData();
        }

        /// <summary>
        /// Passes the current name format, grade list and include-inactive value so the sub-screen
        /// can return an edited full set; GotoNameFormartSelection sends the same three extras.
        /// </summary>
        private void GotoGradeLevelSelection()
        {
            var intent = new Intent(this, typeof(Settings.SettingGradeLevelActivity));
            intent.PutExtra(NAME_FORMATE, viewModel.UserAppSettingDetailsDTO.NameFormat);
            intent.PutParcelableArrayListExtra(GRADE_LIST, viewModel.GetGradeParcebleList());
            intent.PutExtra(INCLUDEINACTIVE, viewModel.UserAppSettingDetailsDTO.IncludeInactive);
            StartActivityForResult(intent, APP_SETTING_GRADE_REQUEST);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A result is applied only when it carries both the grade list and the update flag,
            // whichever sub-screen sent it; a cancelled or empty result leaves the settings
            // unchanged.
            if (data != null && data.Extras!=null && data.Extras.ContainsKey(GRADE_LIST) && data.Extras.ContainsKey("dashboardUpdateRequire"))
            {
                string strNameFormate = data.Extras.GetString(NAME_FORMATE);
                bool includeInactive = data.Extras.GetBoolean(INCLUDEINACTIVE);

                // Each item is unwrapped from its parcelable wrapper to rebuild a plain
                // GradeLevelDTO list.
                System.Collections.IList grades = data.Extras.GetParcelableArrayList(GRADE_LIST);
                List<Models.GradeLevelDTO> gradeLevels = new List<Models.GradeLevelDTO>(); 
                foreach (var g in grades)
                {
                    var gr = g as Models.Parcelables.GradeLevelDTOParceble;
                    gradeLevels.Add(gr.gradeLevel);
                }

                if (data.Extras.GetBoolean("dashboardUpdateRequire"))
                 {
                     isUpdateRequire = true;
                 }

                // The DTO is replaced as a whole, so any field not carried in the extras is
                // dropped; a missing boolean extra reads as false.
                viewModel.UserAppSettingDetailsDTO = new Models.UserAppSettingDetailsDTO { NameFormat = strNameFormate, GradeLevels = gradeLevels, IncludeInactive = includeInactive };
                BindDataToUI();                
                
                SetIntentResult();
            }
        }

        private void GotoNameFormartSelection()
        {
            var intent = new Intent(this, typeof(SettingsScreens.SettingsNameFormatActivity));
            intent.PutExtra(NAME_FORMATE, viewModel.UserAppSettingDetailsDTO.NameFormat);
            intent.PutParcelableArrayListExtra(GRADE_LIST, viewModel.GetGradeParcebleList());
            intent.PutExtra(INCLUDEINACTIVE, viewModel.UserAppSettingDetailsDTO.IncludeInactive);
            StartActivityForResult(intent, APP_SETTING_NAMEFORMAT_REQUEST);
        }

        private void BindDataToUI()
        {
            // Counts only the selected grade levels; for example, five levels with three selected
            // shows "Total 3".
            txtTotalGrade.Text = "Total " + viewModel.UserAppSettingDetailsDTO.GradeLevels.Where(x => x.IsSelected == true).ToList().Count.ToString();
            // Takes the first entry that GetNameFormatList marks as selected for the current
            // format, so that list must contain at least one selected entry.
            txtNameFormat.Text = viewModel.GetNameFormatList(viewModel.UserAppSettingDetailsDTO.NameFormat).Where(x => x.IsSelected == true).ToList()[0].DisplayName;
            imgClockGradeLevel.Visibility = ViewStates.Gone;
            imgClockNameFormat.Visibility = ViewStates.Gone;
            imgClockInactive.Visibility = ViewStates.Gone;

            switchInActive.Visibility = ViewStates.Visible;
            switchInActive.Checked = viewModel.UserAppSettingDetailsDTO.IncludeInactive;
        }
        private async Task CallGetUserAppSetting()
        {
            if (IsInternetAvailable())
            {
                // Blocks touches on the whole window while loading; every response branch clears
                // the flag again, and the offline branch never sets it.
                Window.AddFlags(WindowManagerFlags.NotTouchable);
                var response = await viewModel.GetUserAppSetting(prefs.GetString(KEY_USERGUID, ""), prefs.GetString(KEY_SCHOOLCODE, ""));
                if(response.IsResponseSuccess)
                {
                    Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    // Converts the server response into the DTO that the sub-screens and the
                    // switch then edit.
                    viewModel.UserAppSettingDetailsDTO = Models.UserAppSettingDetailsDTO.ConvertToDTO(response.Response);
                    BindDataToUI();
                }
                else if (response.IsUnauthorized)
                {
                    Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    Common.Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    // A general failure swaps the main layout for the retry panel, which
                    // RetryClick restores.
                    llMain.Visibility = ViewStates.Gone;
                    llRetry.Visibility = ViewStates.Visible;
                }

            }
            else
            {
                Common.Utils.NetworkMessage(this);
            }
        }
        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

        /// <summary>
        /// Builds a fresh result on each call; the latest call decides what the calling screen
        /// receives when this activity finishes.
        /// </summary>
        private void SetIntentResult()
        {
            Intent intent = new Intent();
            intent.PutExtra("dashboardUpdateRequire", isUpdateRequire);
            SetResult(Result.Ok, intent);
        }
    }
}
