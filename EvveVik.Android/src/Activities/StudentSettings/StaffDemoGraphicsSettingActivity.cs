/*
 * Settings screen for choosing staff demographic fields. OnCreate builds the list from the view
 * model's option rows, and SetListAdapter then calls CallGETAPI. When online, the staff settings
 * for the current school code and user GUID are stored in ViewModel.DemoFileList. ProgressResponse
 * then replaces the first row's clock with the selected-field count. Tapping a row opens
 * StaffDemoFieldsSelectionActivity with the fields as parcelables; the returned list updates the
 * view model and sets isUpdateRequire. Leaving by back returns that flag under IS_UPDATE_REQUIRE.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace EvveVik.Android.Activities.StudentSettings
{
    [Activity(Label = "Staff DemoGraphics Settings", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class StaffDemoGraphicsSettingActivity : StudentSettingBaseActivity
    {
        /// <summary>
        /// Extra key shared with the selection screen; it carries the field list there and back.
        /// </summary>
        public const string STAFF_DEMO_FIELDS = "staffDemoFields";
        public const string IS_UPDATE_REQUIRE = "isUpdateRequire";
        /// <summary>
        /// Request code passed to StartActivityForResult when opening the field selection screen.
        /// </summary>
        public const int STAFF_DEMO_SETTING = 1061;
        StaffDemoGraphicsSettingViewModel ViewModel;
        /// <summary>
        /// Becomes true once a selection comes back and stays true for the rest of the activity. It
        /// is sent to the caller on back press.
        /// </summary>
        bool isUpdateRequire;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var color = new Color(ContextCompat.GetColor(this, Resource.Color.colorSky));
            Window.SetStatusBarColor(color);
            // The layout must be set before InitViews, because the base InitViews looks up the
            // toolbar, list and panels by id.
            SetContentView(Resource.Layout.activity_setting_generic);
            ViewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(StaffDemoGraphicsSettingViewModel))) as StaffDemoGraphicsSettingViewModel;
            InitViews();
            SetListeners();
            // The adapter must exist before the API answers, since ProgressResponse reads row 0 of
            // Adapter.
            SetListAdapter(ViewModel.GetStaffDemographicsSettingOption());
        }

        public override void InitViews()
        {
            base.InitViews();

            FindViewById<TextView>(Resource.Id.text_title).Text = GetString(Resource.String.staff_demo_graphics_setting_title);
            // The base InitViews has already filled the description text; this screen hides it.
            FindViewById<TextView>(Resource.Id.text_description).Visibility = ViewStates.Gone;
        }

        public async override Task CallGETAPI()
        {
            if (IsInternetAvailable())
            {
                await GetStaffDemoGraphicsSetting();
            }
            else
            {
                EvveVik.Android.Common.Utils.NetworkMessage(this);
            }

        }

        public async Task GetStaffDemoGraphicsSetting()
        {
            try
            {
                BaseEntity<List<StudentDemoFieldResponse>> knowChildRSP = await ViewModel.GetStaffDemoSettings(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid());
                // On success the fields are stored and the main panel is shown. Unauthorized
                // responses get the shared alert. Any other failure, including an exception, swaps
                // the main panel for the retry panel.
                if (knowChildRSP.IsResponseSuccess)
                {
                    ViewModel.DemoFileList = knowChildRSP.Response;
                    Main.Visibility = ViewStates.Visible;
                    ProgressResponse();
                }
                else if (knowChildRSP.IsUnauthorized)
                {
                    EvveVik.Android.Common.Utils.UnAuthorizedAlert(this);

                }
                else
                {
                    Main.Visibility = ViewStates.Gone;
                    Retry.Visibility = ViewStates.Visible;

                }
            }
            catch (Exception ex)
            {
                EvveVik.Android.Common.Utils.LogException(this, ex);
                Main.Visibility = ViewStates.Gone;
                Retry.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Assumes the adapter holds at least one row and that row 0 is the field-count row. For
        /// example, with three fields selected, row 0 hides its clock and its subtitle reads "3".
        /// </summary>
        public override void ProgressResponse()
        {
            NameAndStringWithProgress progress = Adapter.GetData()[0];
            progress.IsShowProgress = false;
            progress.Count = ViewModel.GetSelectedDemoFiledCount().ToString();
            Adapter.NotifyDataSetChanged();
        }

        public override void ItemView_Click(object sender, EventArgs e)
        {
            Intent Intent = new Intent(this, typeof(StaffDemoFieldsSelectionActivity));

            // The current fields go to the selection screen as a parcelable list under the same
            // key the result is read from.
            Intent.PutParcelableArrayListExtra(STAFF_DEMO_FIELDS, ViewModel.GetDemoFiledsParcebleList());
            StartActivityForResult(Intent, STAFF_DEMO_SETTING);
        }

 

        protected override void OnActivityResult(int requestCode, [global::Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A result is applied whenever its extras carry STAFF_DEMO_FIELDS, whatever the
            // request code. A return with no data changes nothing.
            if (data != null && data.Extras != null && data.Extras.ContainsKey(STAFF_DEMO_FIELDS))
            {
                var list = data.GetParcelableArrayListExtra(STAFF_DEMO_FIELDS);
                ViewModel.UpdateDemoFieldFromParceble(list);
                isUpdateRequire = true;
                ProgressResponse();
            }
            
        }
        public override string GetScreenDescription()
        {
            return GetString(Resource.String.staff_demo_select_more_than_one_message);
        }

        public override string GetScreenTitle()
        {
            return GetString(Resource.String.staff_demo_graphics_settings);
        }
        void SetReturnResult()
        {
            Intent nextIntent = new Intent();
            nextIntent.PutExtra(IS_UPDATE_REQUIRE, isUpdateRequire);
            // The result code is always Ok; the caller learns whether anything changed only from
            // the boolean extra.
            SetResult(Result.Ok, nextIntent);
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
