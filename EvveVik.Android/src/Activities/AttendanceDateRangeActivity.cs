/*
 * Shows the attendance date-range options for one setting type, saves the user's choice to the
 * server straight away and hands the result back to the calling screen. OnCreate reads the intent
 * extras, binds the views, fills the list and then attaches listeners. Picking a list item, or
 * picking a from or to date while the custom range row is visible, goes through
 * UpdateStudentAttendanceSetting. That method checks connectivity and starts the API call. The
 * call builds its request from the selected item and the two date texts. On success it stores the
 * selection as the activity result; otherwise it offers a retry popup.
 */
using System;
using System.Collections.Generic;
using AndroidX.AppCompat.App;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Widget;
using System.Threading.Tasks;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments;
using EvveVik.Android.Models;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using AndroidX.Core.Content;
using Android.App;
using Android.Content.PM;

namespace EvveVik.Android.Activities
{
    /// <summary>
    /// Attendance setting screen used to change date period.
    /// </summary>
    [Activity(Label = "Date Range", Theme = "@style/MyTheme.NoActionBar",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class AttendanceDateRangeActivity : BaseActivity
    {
        /// <summary>
        /// Display format of the from and to texts: three-letter month, two-digit day and
        /// four-digit year. PrepareRequest parses the texts back with this same format.
        /// </summary>
        public const String DATE_FORMATE = "MMM dd, yyyy";
        public const String DATE_FORMATE_UTC = "yyyy-MM-ddTHH:mm:ss.000";


        ISharedPreferences prefs;
        /// <summary>
        /// Read from the intent and copied unchanged into every request.
        /// </summary>
        bool entryStatus;
        /// <summary>
        /// Both dates default to today in the display format; GetArguments replaces them for the
        /// custom range or for setting type 3.
        /// </summary>
        private string selectedFromDate = DateTime.Today.ToString("MMM dd, yyyy");
        private string selectedToDate = DateTime.Today.ToString("MMM dd, yyyy");
        /// <summary>
        /// Key of the option marked checked in SetData, compared case-insensitively; an empty key
        /// leaves no option checked. It is reassigned to the selected item's key on each save
        /// attempt.
        /// </summary>
        string apiKey = "";
        /// <summary>
        /// Set after the first successful save and never reset, so every later result reports that
        /// an update happened.
        /// </summary>
        private bool isUpdatRequire = false;
        LinearLayout progress;
        RecyclerView recyclerView;
        LinearLayout datePicker;
        TextView fromDate;
        TextView toDate;

        AttendanceDateRangeAdapter adapter;
        AttendanceSettingViewModel viewModel;
        /// <summary>
        /// Setting type from the intent, 1 when absent. It picks the option list, is sent with the
        /// request and chooses the retry error text.
        /// </summary>
        int type;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                Window.SetStatusBarColor(new global::Android.Graphics.Color(ContextCompat.GetColor(this,Resource.Color.app_background)));
                SetContentView(Resource.Layout.activity_attendance_date_range);
                // Obtained through ViewModelProvider, so the same instance is returned for this
                // activity across configuration changes.
                viewModel = new ViewModelProvider(this).Get(Java.Lang.Class.FromType(typeof(AttendanceSettingViewModel))) as AttendanceSettingViewModel;
                prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
                // Order matters: SetData needs the views bound by InitViews and the values read by
                // GetArguments, and SetViewListener subscribes to the adapter that SetData
                // creates.
                GetArguments();
                InitViews();
                SetData();
                SetViewListener();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void GetArguments()
        {
            if (Intent.Extras != null)
            {
                apiKey = Intent.Extras.GetString("attendanceSettingOptions");
                entryStatus = Intent.Extras.GetBoolean("EntryWithdrawalStatus");
                type = Intent.GetIntExtra("settingType", 1);

                // Only the custom range or type 3 take dates from the intent; otherwise both stay
                // at today. SetViewListener later parses these strings with DateTime.Parse, so
                // they must be parseable dates.
                if (string.Equals(apiKey, "PickRange", StringComparison.OrdinalIgnoreCase) || type == 3)
                {
                    selectedFromDate = Intent.Extras.GetString("selectedFromDate");
                    selectedToDate = Intent.Extras.GetString("selectedToDate");
                }

            }
        }

        private void InitViews()
        {

            progress = FindViewById<LinearLayout>(Resource.Id.progress);
            FindViewById<TextView>(Resource.Id.tv_page_title).Text = GetString(Resource.String.attendance_date_range);
            recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            datePicker = FindViewById<LinearLayout>(Resource.Id.datePicker);
            fromDate = FindViewById<TextView>(Resource.Id.txtFromDate);
            toDate = FindViewById<TextView>(Resource.Id.txtToDate);
        }

        private void SetViewListener()
        {
            FindViewById<LinearLayout>(Resource.Id.back_arrow).Click += ImgBackListener;
            fromDate.Click += TxtFromDateClick;
            toDate.Click += TxtToDateClick;
            // Reparses and reformats the texts SetData wrote, so the fields show DATE_FORMATE
            // however the intent formatted the dates.
            fromDate.Text = DateTime.Parse(selectedFromDate).ToString(DATE_FORMATE);
            toDate.Text = DateTime.Parse(selectedToDate).ToString(DATE_FORMATE);
            adapter.ItemClick += AdapterItemClick;
        }

        private void SetData()
        {
            RecyclerView.LayoutManager linearLayoutManager = new LinearLayoutManager(this);
            recyclerView.SetLayoutManager(linearLayoutManager);
            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
            recyclerView.AddItemDecoration(dividerItemDecoration);
            // Only the first option whose key matches is marked; if none matches, no option starts
            // checked.
            List<AttendanceDateRangeSelection> options = AttendanceSettingViewModel.GetAttendanceSettingOptions(type);
            foreach (AttendanceDateRangeSelection option in options)
            {
                if (string.Equals(option.APIKey, apiKey, StringComparison.OrdinalIgnoreCase))
                {
                    option.IsChecked = true;
                    break;
                }
            }
            adapter = new AttendanceDateRangeAdapter(options, this);
            recyclerView.SetAdapter(adapter);

            // The date picker row is visible only for the custom range key "PickRange".
            if (string.Equals(apiKey, "PickRange", StringComparison.OrdinalIgnoreCase))
            {
                datePicker.Visibility = ViewStates.Visible;
            }
            else
            {
                datePicker.Visibility = ViewStates.Gone;
            }

            fromDate.Text = selectedFromDate;
            toDate.Text = selectedToDate;
        }

        private void UpdateStudentAttendanceSetting()
        {
            try
            {
                // Without a connection nothing is sent, and the new selection remains on screen
                // only.
                if (Utils.IsConnected(this))
                {
                    progress.Visibility = ViewStates.Visible;
                    // The returned task is not awaited, so this method returns at the call's first
                    // await; the async method hides the progress view and handles its own errors.
                    CallUpdateStudentAttendanceSettingAPI();
                }
                else
                {
                    Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private async Task CallUpdateStudentAttendanceSettingAPI()
        {
            try
            {
                // The request is passed through the view model property rather than as an
                // argument, so it must be set before UpdateAttendaceSetting runs.
                viewModel.AttendanceSettingsResponse = PrepareRequest();
                apiKey = adapter.GetSelectedItem().APIKey;
                // School code and user GUID come from preferences and are empty strings if never
                // stored.
                BaseEntity<string> response = await viewModel.UpdateAttendaceSetting(prefs.GetString(KEY_SCHOOLCODE, ""), prefs.GetString(KEY_USERGUID, ""), type);
                if (response.IsResponseSuccess)
                {
                    progress.Visibility = ViewStates.Gone;
                    isUpdatRequire = true;
                    // The result is only stored, not delivered: the activity stays open, and each
                    // later successful save replaces it.
                    SetReturnResult();
                }
                else if (response.IsUnauthorized)
                {
                    progress.Visibility = ViewStates.Gone;
                    Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    progress.Visibility = ViewStates.Gone;
                    ShowRetryError();
                }
            }
            catch (Exception ex)
            {
                // An exception is handled like a failed response: the progress view is hidden and
                // a retry is offered.
                progress.Visibility = ViewStates.Gone;
                ShowRetryError();
                Utils.LogException(this, ex);
            }
        }

        private void ShowRetryError()
        {
            string title;
            // Types 1 and 2 share one error text; any other type, such as 3, uses the absence
            // status text.
            if (type == 2 || type == 1)
            {
                title = GetString(Resource.String.change_attendance_setting_error);
            }
            else
            {
                title = GetString(Resource.String.absence_status_error);
            }
            Utils.ShowErrorRetryPopup(this, () =>
            {
                // The retry goes through the connectivity check again rather than calling the API
                // directly.
                UpdateStudentAttendanceSetting();
            }, title);
        }

        private AttendanceSettingsResponse PrepareRequest()
        {
            AttendanceSettingsResponse attendanceSettingsResponse = new AttendanceSettingsResponse();
            AttendanceDateRangeSelection selectedItem = adapter.GetSelectedItem();
            attendanceSettingsResponse.DateRangeName = selectedItem.APIKey;
            attendanceSettingsResponse.IsViewEntryWithdrawalStatusSelected = entryStatus;
            // Both branches read the same two date fields, so dates are sent for every option, not
            // only for the custom range.
            if (string.Equals(selectedItem.APIKey, "PickRange", StringComparison.OrdinalIgnoreCase))
            {
                attendanceSettingsResponse.DateRangeFrom = CreateDateTimeFromString(fromDate.Text, DATE_FORMATE, false);
                attendanceSettingsResponse.DateRangeTo = CreateDateTimeFromString(toDate.Text, DATE_FORMATE, false);
            }
            else
            {
                attendanceSettingsResponse.DateRangeFrom = CreateDateTimeFromString(fromDate.Text, DATE_FORMATE, false);
                attendanceSettingsResponse.DateRangeTo = CreateDateTimeFromString(toDate.Text, DATE_FORMATE, false);
            }
            return attendanceSettingsResponse;
        }

        private void TxtFromDateClick(object sender, EventArgs e)
        {
            try
            {
                // The from date has no lower bound and cannot be later than now.
                DateTime minimumDate = DateTime.MinValue;

                DateTime maximumDate = Convert.ToDateTime(DateTime.Now);
                // Convert.ToDateTime parses the displayed text with the current culture.
                DateTime currentDate = Convert.ToDateTime(fromDate.Text);
                DatePickerFragment.NewInstance((time) =>
                {

                    fromDate.Text = time.ToString(DATE_FORMATE);
                    DateTime toDateSelection = Convert.ToDateTime(toDate.Text);
                    // Keeps the range ordered: a from date later than the current to date moves
                    // the to date to the same day before saving.
                    if (time > toDateSelection)
                    {
                        toDate.Text = time.ToString(DATE_FORMATE);
                    }
                    UpdateStudentAttendanceSetting();
                }, minimumDate, maximumDate, currentDate).Show(SupportFragmentManager, DatePickerFragment.TAG);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void TxtToDateClick(object sender, EventArgs e)
        {
            try
            {
                DateTime minimumDate;
                // The to date cannot fall before the from date (or before now when the from text
                // is empty), and it cannot be later than now.
                if (fromDate.Text.Length > 0)
                {
                    minimumDate = Convert.ToDateTime(fromDate.Text);
                }
                else
                {
                    minimumDate = Convert.ToDateTime(DateTime.Now);
                }
                DateTime maximumDate = Convert.ToDateTime(DateTime.Now);
                DateTime currentDate = Convert.ToDateTime(toDate.Text);
                DatePickerFragment.NewInstance((time) =>
                {
                    toDate.Text = time.ToString(DATE_FORMATE);
                    UpdateStudentAttendanceSetting();
                }, minimumDate, maximumDate, currentDate).Show(SupportFragmentManager, DatePickerFragment.TAG);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// e is the clicked position; every option is cleared first so exactly one stays checked.
        /// </summary>
        private void AdapterItemClick(Object sender, int e)
        {
            try
            {
                List<AttendanceDateRangeSelection> options = adapter.GetAdapterData();
                foreach (AttendanceDateRangeSelection option in options)
                {
                    option.IsChecked = false;
                }
                options[e].IsChecked = true;
                // Redraws the whole list so the previously checked row loses its mark.
                adapter.NotifyDataSetChanged();

                if (string.Equals(options[e].APIKey, "PickRange", StringComparison.OrdinalIgnoreCase))
                {
                    datePicker.Visibility = ViewStates.Visible;
                }
                else
                {
                    datePicker.Visibility = ViewStates.Gone;
                }
                // Every selection is saved immediately, including the custom range with the dates
                // currently shown.
                UpdateStudentAttendanceSetting();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        void ImgBackListener(object sender, EventArgs e)
        {
            try
            {
                // Uses the activity's back handling; any result stored by SetReturnResult is what
                // the caller receives when the activity finishes.
                OnBackPressed();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        void SetReturnResult()
        {
            Intent data = new Intent();
            AttendanceDateRangeSelection selectedItem = adapter.GetSelectedItem();
            data.PutExtra("selectedAPIKey", selectedItem.APIKey);
            data.PutExtra("isUpdateRequire", isUpdatRequire);
            // From and to texts are returned only for the custom range, in DATE_FORMATE as shown
            // on screen.
            if (string.Equals(selectedItem.APIKey, "PickRange", StringComparison.OrdinalIgnoreCase))
            {
                data.PutExtra("selectedFromDate", fromDate.Text);
                data.PutExtra("selectedToDate", toDate.Text);
            }
            SetResult(global::Android.App.Result.Ok, data);
        }
    }
}
