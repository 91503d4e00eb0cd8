/*
 * Shows the incident count for one day. The day arrives as a string extra, a view model fetches
 * the count for that day using the user and school values held in preferences, and the screen
 * switches between a progress panel, a count panel, a no-data panel and a retry panel.
 * SelectedDate is the shared state: it drives both the date header and the request, and a
 * successful non-empty reply overwrites it with the date the server returns. Views must be looked
 * up before the listeners, the header and the first request run, which is why OnCreate calls them
 * in that order.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Entity;
using Newtonsoft.Json;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "DailyIncidents", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class DailyIncidentsActivity : DailyDetailsBaseActivity
    {  
        DailyIncidentViewModel viewModel;
        TextView txtIncidentCount;
        /// <summary>
        /// llIncidenMain holds the count, llNoData shows for a zero count, and llRetry shows for a
        /// failed or thrown request; all three start hidden.
        /// </summary>
        LinearLayout llIncidenMain, llNoData, llRetry;
        RecyclerView recyclerView;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activity_dailydetails);
                // The view model comes from ViewModelProvider, so it is tied to this activity's
                // lifecycle; it must exist before CheckForAPICondition runs.
                viewModel = new ViewModelProvider(this, new AndroidX.Lifecycle.ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(DailyIncidentViewModel))) as DailyIncidentViewModel;
                GetArgument();
                InitViews();
                SetScreenListeners();
                SetDateHeader();
                // Not awaited: OnCreate returns while the request runs, and errors from the
                // request are caught inside CheckForAPICondition rather than by this catch.
                CheckForAPICondition();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        private void InitViews()
        {
            try
            { 
                Date = FindViewById<TextView>(Resource.Id.txtDate);
                MonthYear = FindViewById<TextView>(Resource.Id.txtMonthYear);
                Day = FindViewById<TextView>(Resource.Id.txtDay);
                Progress = FindViewById<LinearLayout>(Resource.Id.progress);
                // Hidden here; CheckForAPICondition shows it only when a network connection
                // exists.
                Progress.Visibility = ViewStates.Gone;
                txtIncidentCount = FindViewById<TextView>(Resource.Id.txtIncidentCount);
                llIncidenMain=FindViewById<LinearLayout>(Resource.Id.llIncidenMain);
                llIncidenMain.Visibility = ViewStates.Gone;
                recyclerView = FindViewById<RecyclerView>(Resource.Id.rvIncident);
                recyclerView.SetLayoutManager(new LinearLayoutManager(this));

                llRetry = FindViewById<LinearLayout>(Resource.Id.llRetry);
                llRetry.Visibility = ViewStates.Gone;
                llNoData = FindViewById<LinearLayout>(Resource.Id.llNoData);
                llNoData.Visibility = ViewStates.Gone;

                InitCalenderViews();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
     
        private async Task CheckForAPICondition()
        {
            try
            { 
                // Without a connection no request is made, and the result panels keep their
                // current state; only a network message is shown.
                if (Utils.IsConnected(this))
                {
                    Progress.Visibility = ViewStates.Visible;
                    await CallIncidentDetails();
                }
                else
                {
                    Progress.Visibility = ViewStates.Gone;
                    Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                Progress.Visibility = ViewStates.Gone;
                Utils.LogException(this, ex);
            }
        }
        private async Task CallIncidentDetails()
        {
            Utils.LogDebug("TAG", "UserGuID=" + Prefs.GetString(KEY_USERGUID, ""));
            Utils.LogDebug("TAG", " schoolCode=" + Prefs.GetString(KEY_SCHOOLCODE, ""));
            try
            {
                // The date is sent as the SelectedDate string as currently held; the user GUID and
                // school code fall back to empty strings when absent from preferences.
                var baseEntity = await viewModel.GetUserDashboardDetails(SelectedDate, Prefs.GetString(KEY_USERGUID, ""), Prefs.GetString(KEY_SCHOOLCODE, ""));
                if (baseEntity.IsResponseSuccess)
                {
                    Progress.Visibility = ViewStates.Gone;
                    // A count of zero is treated as no data, so a successful reply with Count 0
                    // shows llNoData instead of the count panel.
                    if (baseEntity.Response.Count > 0)
                    {
                        // Replacing SelectedDate with the server's date, written as invariant
                        // yyyy-MM-dd, keeps the header and later requests on the day the count
                        // belongs to.
                        SelectedDate = baseEntity.Response.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                        SetDateHeader();
                        txtIncidentCount.Text = baseEntity.Response.Count.ToString();
                        llIncidenMain.Visibility = ViewStates.Visible;
                        llNoData.Visibility = ViewStates.Gone;
                    }
                    else
                        ShowEmptyData();
                }
                else if (baseEntity.IsUnauthorized)
                {
                    // An unauthorized reply only hides the progress panel and raises the alert;
                    // the result panels stay as they were.
                    Progress.Visibility = ViewStates.Gone;
                    Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    // Any other failure shows only the retry panel, whose button reruns the
                    // connection check and the request.
                    llIncidenMain.Visibility = ViewStates.Gone;
                    llNoData.Visibility = ViewStates.Gone;
                    Progress.Visibility = ViewStates.Gone;
                    llRetry.Visibility = ViewStates.Visible;
                    Utils.LogDebug("TAG", "response Error");
                }
            }
            catch (Exception ex)
            {
                llIncidenMain.Visibility = ViewStates.Gone;
                llNoData.Visibility = ViewStates.Gone;
                Progress.Visibility = ViewStates.Gone;
                llRetry.Visibility = ViewStates.Visible;
                Utils.LogException(this, ex);
            }
        }
        
        private void ShowEmptyData()
        {
            llNoData.Visibility = ViewStates.Visible;
            llIncidenMain.Visibility = ViewStates.Gone;
        }
         
        void SetDateHeader()
        {
            // SelectedDate is written and parsed in the invariant culture, so the header reads the
            // same day under any device calendar.
            var selectedDate = DateTime.SpecifyKind(DateTime.Parse(SelectedDate, CultureInfo.InvariantCulture), DateTimeKind.Local);

            // These three formats use the current culture, so month and day names follow the
            // device language while the parsed day stays fixed.
            this.Date.Text = selectedDate.ToString("dd");
            this.MonthYear.Text = selectedDate.ToString("MMM yyyy");
            this.Day.Text = selectedDate.ToString("dddd");
        }
       
        void GetArgument()
        {
            if (Intent.Extras != null)
            {
                // SetDateHeader parses this string with the invariant culture, so the caller must
                // pass a date in a form DateTime.Parse accepts there.
                SelectedDate = Intent.GetStringExtra("todayDate");
            }
        }
        public override void UpdateUIOnCalenderEvent()
        {
            // Hides the previous result panels before requesting the newly chosen date, so a stale
            // count is not shown while loading; the call is not awaited.
            llIncidenMain.Visibility = ViewStates.Gone;
            llNoData.Visibility = ViewStates.Gone;
            CheckForAPICondition();
        }
        public override void SetScreenListeners()
        {
            // Resets every panel to hidden and reruns the check; CheckForAPICondition shows the
            // progress panel again if a connection exists.
            FindViewById<TextView>(Resource.Id.btnRetry).Click += delegate
           {
               Progress.Visibility = ViewStates.Gone;
               llIncidenMain.Visibility = ViewStates.Gone;
               llNoData.Visibility = ViewStates.Gone;
               Progress.Visibility = ViewStates.Gone;
               llRetry.Visibility = ViewStates.Gone;
               CheckForAPICondition();
           };
        }

        
    }
}
