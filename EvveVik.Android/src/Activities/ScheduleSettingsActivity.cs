/*
 * Shows a two-row list (rotation and section) whose counts come from schedule settings held in the
 * view model. It opens a sub-screen to edit either row. OnCreate builds the rows from the view
 * model's options, with each row showing progress. The CallGETAPI override fetches the student's
 * settings and ProgressResponse fills in the counts. A tap sends every list plus the current
 * selection to the sub-screen. Its returned extras replace the view model data and set
 * isUpdateRequire, which is handed back to this screen's caller on back.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities.StudentSettings;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using Java.Lang;
using Xamarin.Essentials;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "Schedule Settings",
         Theme = "@style/MyTheme.NoActionBar",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]

    public class ScheduleSettingsActivity : StudentSettingBaseActivity
    {
        /// <summary>
        /// Request code for the sub-screen. Results are recognized by their selection extra, not by
        /// this code.
        /// </summary>
        public const int REQUEST_SUBSCHEDULE = 1043;

        /// <summary>
        /// These extra keys are used both on the intent to the sub-screen and to read what it
        /// returns.
        /// </summary>
        public const string SCHEDULE_SETTING_SELECTION = "scheduleSelection";
        public const string SCHEDULE_SETTING_ROTATION = "scheduleRotation";
        public const string SCHEDULE_SETTING_SECTION = "scheduleSection";
        public const string SCHEDULE_SETTING_SELECTION_TYPE = "scheduleSelectionType";

        /// <summary>
        /// Values for SCHEDULE_SETTING_SELECTION_TYPE. Row 0 opens the sub-screen in rotation mode
        /// and any other row in section mode.
        /// </summary>
        public const int ROTATION = 0;
        public const int SECTION = 1;

        private ScheduleSettingViewModel viewModel;
        /// <summary>
        /// Set to true only after a sub-screen returns a selection. It is sent back as
        /// "scheduleUpdate" on back.
        /// </summary>
        private bool isUpdateRequire = false;
        /// <summary>
        /// Read from the launching intent. It defaults to false when there are no extras and is
        /// passed to both the API call and the sub-screen.
        /// </summary>
        private bool isStudent = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.dark_blue)));
                SetContentView(Resource.Layout.baseListLayout);
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Class.FromType(typeof(ScheduleSettingViewModel))) as ScheduleSettingViewModel;
                GetArguemnts();
                InitViews();
                SetListeners();
                // The list is built before any data arrives. ProgressResponse expects the rotation
                // row at index 0 and the section row at index 1.
                SetListAdapter(viewModel.GetScheduleSettingOption());
            }
            catch (System.Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        private void GetArguemnts()
        {
            if (Intent.Extras != null)
            {
                isStudent = Intent.Extras.GetBoolean("isStudent");
            }
        }

        public override void InitViews()
        {
            base.InitViews();
            FindViewById<TextView>(Resource.Id.tvTopic).Text = GetString(Resource.String.schedule_settings_title);
            FindViewById<TextView>(Resource.Id.notify_textview).Visibility = ViewStates.Gone;
        }

        public override void ItemView_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The row position is carried in the view's Tag as an int.
                int position = (int)((View)sender).Tag;
                Intent intent = new Intent(this, typeof(ScheduleSubSettingsActivity));
                // Taps do nothing while a row still shows progress. ProgressResponse clears that
                // flag once data is available.
                if (!Adapter.GetData()[position].IsShowProgress)
                {
                    if (position == 0)
                    {
                        intent.PutExtra(SCHEDULE_SETTING_SELECTION_TYPE, ROTATION);
                    }
                    else
                    {
                        intent.PutExtra(SCHEDULE_SETTING_SELECTION_TYPE, SECTION);
                    }
                    // The full rotation and section lists plus the current selection go out as
                    // parcelables, so the sub-screen edits its own copies.
                    intent.PutParcelableArrayListExtra(SCHEDULE_SETTING_ROTATION, viewModel.GetRotationParcebleList());
                    intent.PutParcelableArrayListExtra(SCHEDULE_SETTING_SECTION, viewModel.GetSectionParcebleList());
                    intent.PutExtra(SCHEDULE_SETTING_SELECTION, viewModel.GetScheduleSettingSelectionDtoParceble());
                    intent.PutExtra("isStudent", isStudent);
                    StartActivityForResult(intent, REQUEST_SUBSCHEDULE);
                }
            }
            catch (System.Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            try
            {
                // The result code is not checked. Any returned intent that carries the selection
                // extra is applied.
                if (data != null && data.Extras != null && data.Extras.ContainsKey(SCHEDULE_SETTING_SELECTION))
                {
                    var scheduleSettingSelection = (Models.Parcelables.ScheduleSettingSelectionDtoParceble)data.Extras.GetParcelable(SCHEDULE_SETTING_SELECTION);
                    viewModel.ScheduleSettingSelection = scheduleSettingSelection.ScheduleSettingSelectionDto;

                    var list = data.GetParcelableArrayListExtra(SCHEDULE_SETTING_ROTATION);
                    var scheduleRotations = new List<ScheduleRotationDto>();
                    // The selection is replaced before the lists are read. If a list item is not
                    // the expected parcelable type, the cast throws and the view model is left
                    // half updated.
                    foreach (Models.Parcelables.ScheduleRotationDtoParceble item in list)
                    {
                        scheduleRotations.Add(item.ScheduleRotationDto);
                    }
                    viewModel.ScheduleRotations = scheduleRotations;

                    var currentCoureseLenth = data.GetParcelableArrayListExtra(SCHEDULE_SETTING_SECTION);
                    var courseLength = new List<ScheduleRotationDto>();
                    // Each section parcelable contributes its CourseLengthNames value, which is a
                    // ScheduleRotationDto.
                    foreach (Models.Parcelables.QuarterSemesterDtoParceble item1 in currentCoureseLenth)
                    {
                        courseLength.Add(item1.CourseLengthNames);
                    }
                    viewModel.CourseLengthNames = courseLength;

                    isUpdateRequire = true;
                    // Recounts both rows from the data just returned.
                    ProgressResponse();
                }
            }
            catch (System.Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        public async override Task CallGETAPI()
        {
            // When there is no connection, only the network message is shown and the rows keep
            // showing progress.
            if (IsInternetAvailable())
                await GetStudentScheduleSetting();
            else
                Utils.NetworkMessage(this);
        }

        public async Task GetStudentScheduleSetting()
        {
            try
            {
                // The school code, user GUID and student flag select whose schedule settings are
                // loaded.
                var rest = await viewModel.GetStudentScheduleSetting(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), isStudent);
                if (rest.IsResponseSuccess)
                {
                    viewModel.ScheduleRotations = rest.Response.ScheduleRotations;
                    viewModel.CourseLengthNames = rest.Response.CourseLengthNames;
                    viewModel.ScheduleSettingSelection = rest.Response.ScheduleSettingSelection;
                    // All three parts of the response go into the view model before
                    // ProgressResponse reads the counts from it.
                    Main.Visibility = ViewStates.Visible;
                    ProgressResponse();
                 }
                else if (rest.IsUnauthorized)
                {
                    Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    // On failure, the retry view replaces the main content. The unauthorized case
                    // shows only the login alert.
                    Main.Visibility = ViewStates.Gone;
                    Retry.Visibility = ViewStates.Visible;
                }
            }

            catch (System.Exception e)
            {
                Utils.LogException(this, e);
                Main.Visibility = ViewStates.Gone;
                Retry.Visibility = ViewStates.Visible;
            }
        }

        public override void ProgressResponse()
        {
            try
            {
                // Needs at least two rows. With fewer, the index throws and the exception is
                // logged.
                var rotation = Adapter.GetData()[0];
                rotation.IsShowProgress = false;
                rotation.Count = viewModel.GetSelectedRotationCount();

                var section = Adapter.GetData()[1];
                section.IsShowProgress = false;
                section.Count = viewModel.GetSelectedSection();

                Adapter.NotifyDataSetChanged();
            }
            catch (System.Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        public override string GetScreenDescription()
        {
            // Supplies the description text the base list screen shows for these settings.
            return GetString(Resource.String.schedule_settings_description);
        }

        public override string GetScreenTitle()
        {
            return GetString(Resource.String.schedule_title);
        }

        private void SetReturnResult()
        {
            Intent resultIntent = new Intent();
            // Reports whether a sub-screen changed anything during this visit. For example, no
            // edits gives false.
            resultIntent.PutExtra("scheduleUpdate", isUpdateRequire);
            SetResult(Result.Ok, resultIntent);
        }

        public override void OnBackPressed()
        {
            // The result must be set before base.OnBackPressed finishes the activity, or the
            // caller would not receive it.
            SetReturnResult();
            base.OnBackPressed();
        }
    }
}
