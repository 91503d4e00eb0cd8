/*
 * Shows and edits one attendance setting screen for students, staff or discipline, chosen by the
 * integer "settingType" extra read at startup. OnCreate must run GetArgument before InitViews and
 * SetListener, and those before the first fetch. View setup branches on type, and the fetch and
 * the listeners use the views found there. The fetched response lives in the view model and is
 * shared by the date-range row, the switch and the result handler. The date-range row opens
 * AttendanceDateRangeActivity, and its result is merged back into that response. isUpdatRequire
 * records whether anything changed and is handed to the caller when the screen is left through
 * back.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "Attendance Settings", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class AttendanceSettingsActivity : BaseActivity
    {
        /// <summary>
        /// Extra key that, in LlItem1_Click, carries the current DateRangeName string to the range
        /// picker.
        /// </summary>
        public const string ATTENDANCE_SETTING_OPTION_LIST = "attendanceSettingOptions";
        /// <summary>
        /// Request code checked in OnActivityResult; results for any other request code are ignored
        /// there.
        /// </summary>
        public const int ATTENDANCE_SETTING_REQUEST = 1003;
        /// <summary>
        /// Extra key under which the range picker returns the chosen option's API key; a result
        /// without it is ignored.
        /// </summary>
        public const string ATTENDANCE_SETTING_KEY = "selectedAPIKey";
        public const string ATTENDANCE_SETTING_ENTRY_STATUS = "EntryWithdrawalStatus";
        public const string ATTENDANCE_SETTING_FROMDATE = "selectedFromDate";
        public const string ATTENDANCE_SETTING_TODATE = "selectedToDate";
        /// <summary>
        /// Used both to display dates and to pass them as strings to and from the range picker,
        /// where they are parsed back with the invariant culture, so both sides must use this exact
        /// pattern.
        /// </summary>
        public const string DATE_FORMATE = "MMM dd, yyyy";
        /// <summary>
        /// Range API key, compared ignoring case, meaning explicit from/to dates are used instead
        /// of a named range.
        /// </summary>
        public const string RANGE_TYPE = "PickRange";
        private Switch withdrawlSwitch;
        TextView dateRangeValue; 
        LinearLayout progressBar;
        private ISharedPreferences prefs;
        /// <summary>
        /// Returned to the caller by SetReturnResult; set true after a successful switch save and
        /// replaced by the picker's value when a range result arrives.
        /// </summary>
        private bool isUpdatRequire = false;
        private AttendanceSettingViewModel viewModel;
        // Student - 1
        // Staff - 2
        // Discipline - 3
        public const int Student = 1;
        public const int Staff = 2;
        public const int Discipline = 3;
        /// <summary>
        /// Stays 0 when the launching intent has no extras, which matches none of the three
        /// constants; GetRetryMessage then uses its default branch and InitViews treats it like
        /// Student or Staff.
        /// </summary>
        private int type;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.All_header_book_blue)));
                SetContentView(Resource.Layout.activity_AttandanceSettings);
                // Obtained through ViewModelProvider so the same view model instance is returned
                // for this activity across configuration changes.
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(AttendanceSettingViewModel))) as AttendanceSettingViewModel;
                prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, global::Android.Content.FileCreationMode.Private);

                // GetArgument has not run yet, so type is still 0 here; SetDateRange reloads the
                // options with the real type once settings arrive.
                viewModel.AttendanceSettingOptions = AttendanceSettingViewModel.GetAttendanceSettingOptions(type);
                GetArgument();
                InitViews();
                SetListener();
                GetAttendanceSetting();
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Shows the progress bar and starts the save without awaiting it; the async method hides
        /// the bar itself on every outcome. Offline, the switch keeps its new value and nothing is
        /// sent.
        /// </summary>
        private void UpdateStudentAttendanceSetting()
        {
            if (IsInternetAvailable())
            {
                progressBar.Visibility = ViewStates.Visible;
                CallUpdateStudentAttendanceSettingAPI();
            }
            else
            {
                Utils.NetworkMessage(this);
            }
        }

        private async Task CallUpdateStudentAttendanceSettingAPI()
        {
            try
            {
            var response = await viewModel.UpdateAttendaceSetting(prefs.GetString(KEY_SCHOOLCODE, ""), prefs.GetString(KEY_USERGUID, ""), type);
            // On success the switch keeps its new value and isUpdatRequire marks the change for
            // the caller.
            if (response.IsResponseSuccess)
            {
                progressBar.Visibility = ViewStates.Gone;
                isUpdatRequire = true;
            }
            else if (response.IsUnauthorized)
            {
                progressBar.Visibility = ViewStates.Gone;
                // Checked holds the tapped value, so flipping it undoes the tap; the view model
                // flag is then synced back to the restored value.
                withdrawlSwitch.Checked = !withdrawlSwitch.Checked;
                viewModel.AttendanceSettingsResponse.IsViewEntryWithdrawalStatusSelected = withdrawlSwitch.Checked;
                Utils.UnAuthorizedAlert(this);
            }
            else
            {
                progressBar.Visibility = ViewStates.Gone;
                // Only the switch is flipped back here; the retry action calls
                // UpdateStudentAttendanceSetting again without changing the view model.
                withdrawlSwitch.Checked = !withdrawlSwitch.Checked;
                Utils.ShowErrorRetryPopup(this, () => UpdateStudentAttendanceSetting(), GetString(Resource.String.ERROR_RETRY_MESSAGE));
            }
            }
            catch (Exception e)
            {
                progressBar.Visibility = ViewStates.Gone;
                withdrawlSwitch.Checked = !withdrawlSwitch.Checked;
                // Guarded so restoring state cannot throw a second exception inside this handler.
                if (viewModel.AttendanceSettingsResponse != null)
                    viewModel.AttendanceSettingsResponse.IsViewEntryWithdrawalStatusSelected = withdrawlSwitch.Checked;
                Utils.LogException(this, e);
            }
        }

        private void GetAttendanceSetting()
        {
            // Like the save path, the fetch is started without awaiting; offline there is no retry
            // popup, only the network message.
            if (IsInternetAvailable())
            {
                progressBar.Visibility = ViewStates.Visible;
                CallGetAttendanceAPI();
            }
            else
            {
                Utils.NetworkMessage(this);
            }
        }

        private async Task CallGetAttendanceAPI()
        {
            try
            {
                var response = await viewModel.GetSettings(prefs.GetString(KEY_SCHOOLCODE, ""), prefs.GetString(KEY_USERGUID, ""), type);
                if (response.IsResponseSuccess)
                {
                    progressBar.Visibility = ViewStates.Gone;
                    // Stored before SetDateRange, which reads DateRangeName and the dates from it.
                    viewModel.AttendanceSettingsResponse = response.Response;
                    SetDateRange();
                    // Setting Checked in code does not raise Click, so this does not reach
                    // Sw_entry_Click and no save is sent.
                    withdrawlSwitch.Checked = response.Response.IsViewEntryWithdrawalStatusSelected;
                }
                else if (response.IsUnauthorized)
                {
                    progressBar.Visibility = ViewStates.Gone;
                    Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    progressBar.Visibility = ViewStates.Gone;
                    // Retry reruns the connectivity check and the whole fetch.
                    Utils.ShowErrorRetryPopup(this, () => GetAttendanceSetting(), GetRetryMessage());
                }
            }
            catch (Exception e)
            {
                progressBar.Visibility = ViewStates.Gone;
                Utils.ShowErrorRetryPopup(this, () => GetAttendanceSetting(), GetRetryMessage());
                Utils.LogException(this, e);
            }
        }
        /// <summary>
        /// Student and Staff share one message; Discipline and any other value, including the
        /// default 0, get the date-range permission string.
        /// </summary>
        public string GetRetryMessage()
        {
            switch (type)
            {
                case Student:
                    // student attendance overview section
                    return GetString(Resource.String.retry_message_attendance);
                case Staff:
                    // staff attendance overview section
                    return GetString(Resource.String.retry_message_attendance);
                default:
                    // Discipline attendance overview section
                    return GetString(Resource.String.permission_dateRange);
            }
        }

        private void SetDateRange()
        {
            try
            {
                // Reloaded for the current type before marking, so the check flags are set against
                // that type's option list.
                viewModel.AttendanceSettingOptions = AttendanceSettingViewModel.GetAttendanceSettingOptions(type);
                foreach (AttendanceDateRangeSelection item in viewModel.AttendanceSettingOptions)
                {
                    // Every option whose APIKey equals DateRangeName, ignoring case, is checked
                    // and all others are cleared.
                    if (string.Equals(item.APIKey, viewModel.AttendanceSettingsResponse.DateRangeName, StringComparison.OrdinalIgnoreCase))
                    {
                        item.IsChecked = true;
                    }
                    else
                    {
                        item.IsChecked = false;
                    }
                }
                // If no option matched, ToList()[0] throws ArgumentOutOfRangeException, the catch
                // logs it and the label keeps its old text; if several matched, the first in list
                // order is used.
                AttendanceDateRangeSelection selectedItem = viewModel.AttendanceSettingOptions.Where(x => x.IsChecked).ToList()[0];
                if (string.Equals(selectedItem.APIKey, RANGE_TYPE, StringComparison.OrdinalIgnoreCase))
                {
                    // Each side reads as a three-letter month, two-digit day and four-digit year;
                    // a null date adds an empty string, leaving only " - " and the other side.
                    dateRangeValue.Text = viewModel.AttendanceSettingsResponse.DateRangeFrom?.ToString(DATE_FORMATE) + " - " + viewModel.AttendanceSettingsResponse.DateRangeTo?.ToString(DATE_FORMATE);
                }
                else
                {
                    // Named ranges show the option's Field text instead of dates.
                    dateRangeValue.Text = selectedItem.Field;
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Opens the range picker. When settings have not loaded, the intent carries no extras, so
        /// the picker gets neither the type nor the current range.
        /// </summary>
        private void LlItem1_Click(object sender, EventArgs e)
        {
            try
            {
                Intent dateSelectionIntent = new Intent(this, typeof(AttendanceDateRangeActivity));

                // If selection options is exists
                if (viewModel.AttendanceSettingsResponse != null)
                {
                    dateSelectionIntent.PutExtra("settingType", type);
                    dateSelectionIntent.PutExtra(ATTENDANCE_SETTING_OPTION_LIST, viewModel.AttendanceSettingsResponse.DateRangeName);
                    // Discipline hides the entry/withdrawal row in InitViews, so its flag is not
                    // sent.
                    if (type != Discipline)
                        dateSelectionIntent.PutExtra(ATTENDANCE_SETTING_ENTRY_STATUS, viewModel.AttendanceSettingsResponse.IsViewEntryWithdrawalStatusSelected);
                    // Dates are sent for an explicit range and always for Discipline, whatever the
                    // range name; a null date is sent as a null string.
                    if (string.Equals(viewModel.AttendanceSettingsResponse.DateRangeName, RANGE_TYPE, StringComparison.OrdinalIgnoreCase) || type == Discipline)
                    {
                        dateSelectionIntent.PutExtra(ATTENDANCE_SETTING_FROMDATE, viewModel.AttendanceSettingsResponse.DateRangeFrom?.ToString(DATE_FORMATE));
                        dateSelectionIntent.PutExtra(ATTENDANCE_SETTING_TODATE, viewModel.AttendanceSettingsResponse.DateRangeTo?.ToString(DATE_FORMATE));
                    }
                }

                StartActivityForResult(dateSelectionIntent, ATTENDANCE_SETTING_REQUEST);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// resultCode is not checked; only the request code, a non-null intent with extras and the
        /// range key decide whether the result is applied.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            try
            {
                if (requestCode == ATTENDANCE_SETTING_REQUEST && data != null && data.Extras != null)
                {
                    if (data.Extras.ContainsKey(ATTENDANCE_SETTING_KEY))
                    {
                        string key = data.Extras.GetString(ATTENDANCE_SETTING_KEY);
                        if (viewModel.AttendanceSettingsResponse == null)
                        {
                            // A result can arrive before settings have loaded, so a fresh response
                            // is created to hold the picked range.
                            viewModel.AttendanceSettingsResponse = new AttendanceSettingsResponse();
                        }
                        viewModel.AttendanceSettingsResponse.DateRangeName = key;
                        // The flag takes the picker's value rather than combining with it; a
                        // missing extra reads as false.
                        isUpdatRequire = data.Extras.GetBoolean("isUpdateRequire");
                        if (string.Equals(viewModel.AttendanceSettingsResponse.DateRangeName, RANGE_TYPE, StringComparison.OrdinalIgnoreCase))
                        {
                            // ParseExact throws on a null or differently formatted string; the
                            // catch logs it after DateRangeName has already changed, and
                            // SetDateRange is skipped.
                            viewModel.AttendanceSettingsResponse.DateRangeFrom = DateTime.ParseExact(data.Extras.GetString(ATTENDANCE_SETTING_FROMDATE), DATE_FORMATE, System.Globalization.CultureInfo.InvariantCulture);
                            viewModel.AttendanceSettingsResponse.DateRangeTo = DateTime.ParseExact(data.Extras.GetString(ATTENDANCE_SETTING_TODATE), DATE_FORMATE, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        SetDateRange();
                    }
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        public override void OnBackPressed()
        {
            // The result must be set before base.OnBackPressed finishes the activity, or the
            // caller would not receive isUpdatRequire.
            SetReturnResult();
            base.OnBackPressed();
        }

        private void SetReturnResult()
        {
            var returnIntent = new Intent();
            returnIntent.PutExtra("isUpdateRequire", isUpdatRequire);
            SetResult(Result.Ok, returnIntent);
        }

        private void GetArgument()
        {
            // Without extras, type keeps its default 0; with extras but no settingType, it becomes
            // Student.
            if (Intent.Extras != null)
            {
                type = Intent.GetIntExtra("settingType", Student);
            }
        }

        private void InitViews()
        {
            try
            {
                withdrawlSwitch = FindViewById<Switch>(Resource.Id.sw_entry);
                // For Discipline the entry row and its divider are hidden and the label is given
                // different text.
                if (type != Discipline)
                {
                    FindViewById<TextView>(Resource.Id.tv_entry_with).Text = GetString(Resource.String.all_ViewEntryWithdrawalStat);
                }
                else
                {
                    FindViewById<RelativeLayout>(Resource.Id.rl_entry).Visibility = ViewStates.Gone;
                    FindViewById<View>(Resource.Id.view_divider_permisson_generation).Visibility = ViewStates.Gone;
                    FindViewById<TextView>(Resource.Id.tv_entry_with).Text = GetString(Resource.String.view_permission_status);
                }
                progressBar = FindViewById<LinearLayout>(Resource.Id.ll_commonText);
                dateRangeValue = FindViewById<TextView>(Resource.Id.tv_DateRange_val);
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        private void SetListener()
        {
            FindViewById<LinearLayout>(Resource.Id.ll_backButton).Click += (sender, e) =>
            {
                OnBackPressed();
            };
            // Subscribed to Click so only user taps start a save.
            withdrawlSwitch.Click += Sw_entry_Click;
            FindViewById<LinearLayout>(Resource.Id.ll_item1).Click += LlItem1_Click;
        }

        private void Sw_entry_Click(object sender, EventArgs e)
        {
            // Checked already holds the new value when Click fires. If settings never loaded,
            // the response is still null, so the tap is undone.
            if (viewModel.AttendanceSettingsResponse == null)
            {
                withdrawlSwitch.Checked = !withdrawlSwitch.Checked;
                return;
            }
            // The view model is updated first so LlItem1_Click forwards the tapped value.
            viewModel.AttendanceSettingsResponse.IsViewEntryWithdrawalStatusSelected = withdrawlSwitch.Checked;
            UpdateStudentAttendanceSetting();
        }
    }
}
