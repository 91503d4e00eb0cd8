/*
 * Loads the notification settings for the current school, or for the district when district mode
 * is on, and shows them as tabbed pages. OnCreate gets the view model, sets up the views with the
 * progress layout visible, and starts the request without awaiting it. A successful response
 * becomes a pager adapter with three titled tabs. An unauthorized or failed response shows an
 * alert instead.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Adapters.PageAdapter;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using AndroidX.Lifecycle;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using Java.Lang;
using Xamarin.Essentials;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "NotifySettingsActivity", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class NotifySettingsActivity : BaseActivity
    {
        /// <summary>
        /// Holds the most recent settings list received from the service.
        /// </summary>
        private List<NotifySettingsResponse> List;
        private RelativeLayout progressbar;
        private NotifySettingPageAadapter pageAadapter;
        private TabLayout tabLayout;
        private ViewPager viewPager;
        private NotifyViewModel viewModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.notificationsettings);
                // The view model comes from ViewModelProvider, so it is tied to this activity's
                // lifecycle. It has to exist before CallingServiceMethod runs.
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Class.FromType(typeof(NotifyViewModel))) as NotifyViewModel;
                InitViews();
                // The returned Task is not awaited. Errors are caught and logged inside the
                // method, so they never reach OnCreate.
                CallingServiceMethod();
            }
            catch (System.Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        private void InitViews()
        {
            tabLayout = FindViewById<TabLayout>(Resource.Id.tabs);
            viewPager = FindViewById<ViewPager>(Resource.Id.pager);
            progressbar = FindViewById<RelativeLayout>(Resource.Id.progress_layout);
            // The progress layout starts visible and each outcome of CallingServiceMethod hides
            // it.
            progressbar.Visibility = ViewStates.Visible;
            FindViewById<ImageView>(Resource.Id.img_back).Click += Img_back_Click;
        }

        private async System.Threading.Tasks.Task CallingServiceMethod()
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    progressbar.Visibility = ViewStates.Gone;
                    BaseEntity<List<NotifySettingsResponse>> response = null;
                    // District mode sends the stored "baseSchoolCode" together with the current
                    // school code. School mode sends only the current school code.
                    if (UserDetails.GetItem(Variables.KEY_DISTRICNOTIFY, false))
                    {
                        response = await viewModel.GetDistrictNotifySettings(UserDetails.GetItem("baseSchoolCode"), UserDetails.GetSchoolCode());
                    }
                    else
                    {
                        response = await viewModel.GetNotifySettings(UserDetails.GetSchoolCode());
                    }
                    // An unauthorized response shows the login alert and leaves the progress
                    // layout untouched.
                    if (response.IsResponseSuccess)
                    {
                        progressbar.Visibility = ViewStates.Gone;
                        ProcessNotifySettingResponse(response.Response);
                    }
                    else if (response.IsUnauthorized)
                    {
                        Utils.UnAuthorizedAlert(this);
                    }
                    else
                    {
                        progressbar.Visibility = ViewStates.Gone;
                        Utils.ServiceResponseAlert(this, response.ResponseMessage);
                    }
                }
                else
                {
                    progressbar.Visibility = ViewStates.Gone;
                    Utils.NetworkMessage(this);
                }
            }
            catch (System.Exception e)
            {
                // The catch also hides the progress layout, so an exception does not leave the
                // loading view on screen.
                progressbar.Visibility = ViewStates.Gone;
                Utils.LogException(this, e);
            }
        }

        private void ProcessNotifySettingResponse(List<NotifySettingsResponse> notifySettingsResponse)
        {
            List = notifySettingsResponse;
            // The three titles are in page order: texts and emails, phone, then district office.
            // The adapter gets the same response list to fill those pages.
            List<string> titles = new List<string>() { this.Resources.GetString(Resource.String.textandemails_text), this.Resources.GetString(Resource.String.phone_text), this.Resources.GetString(Resource.String.district_office_title) };
            pageAadapter = new NotifySettingPageAadapter(titles, this.SupportFragmentManager, notifySettingsResponse, this);
            viewPager.Adapter = pageAadapter;
            // SetupWithViewPager builds the tabs from the adapter's page titles, so it must run
            // after the adapter is assigned.
            tabLayout.SetupWithViewPager(viewPager);
        }

        private void Img_back_Click(object sender, System.EventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// Public so other code that holds this activity can raise a warning alert with a fixed
        /// "Warning" title.
        /// </summary>
        public void ShowNotificationSettingsAlert(string message)
        {
            Utils.AlertMessageWithTitle(this, "Warning", message);
        }
    }
}
