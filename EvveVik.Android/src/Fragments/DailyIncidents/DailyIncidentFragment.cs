/*
 * Shows one day's incident count and incident list for the signed-in user's school, fetched
 * through a view model scoped to this fragment. When the view is created, it looks up the views,
 * wires the retry and back buttons, fills the date header from the inherited SelectedDate and
 * starts the request. A calendar change or the retry button runs the same request again. Each
 * outcome switches the shared progress, count, no-data and retry panels so that the matching one
 * is visible. A successful non-empty reply also replaces SelectedDate with the date the server
 * returned and redraws the header from it.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments.DailyAttendance;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;

namespace EvveVik.Android.Fragments.DailyIncidents
{

    public class DailyIncidentFragment : DailyDetailsBaseFragment
    {
        DailyIncidentViewModel viewModel;

        private TextView txtIncidentCount;

        /// <summary>
        /// Count panel: it is shown only after a successful non-empty reply, and hidden again on
        /// every refresh, retry or failed reply.
        /// </summary>
        LinearLayout llIncidenMain;
        RecyclerView recyclerView;

        /// <summary>
        /// llNoData is shown for a successful empty reply; llRetry is shown only for a failed reply
        /// that is not unauthorized.
        /// </summary>
        LinearLayout llNoData, llRetry;

        /// <summary>
        /// The attached bundle carries no values, and GetArgument reads none.
        /// </summary>
        public static DailyIncidentFragment NewInstance()
        {
            var fragment = new DailyIncidentFragment();
            var bundle = new Bundle();
            fragment.Arguments = bundle;

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_incidents_detail, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            fragmentView = view;

            // The provider ties the view model to this fragment, so a recreated view gets the same
            // instance while the fragment lives.
            viewModel = new ViewModelProvider(this, new
                            ViewModelProvider.AndroidViewModelFactory(RequireActivity().Application))
                            .Get(Java.Lang.Class.FromType(typeof(DailyIncidentViewModel))) as DailyIncidentViewModel;

            // Order matters: SetScreenListeners and SetDateHeader use fragmentView and the header
            // views that InitViews assigns. CheckForAPICondition is not awaited, so this method
            // returns while the request runs; that method catches its own errors.
            GetArgument();
            InitViews();
            SetScreenListeners();
            SetDateHeader();
            CheckForAPICondition();
        }

        private void GetArgument()
        {
        }

        private void InitViews()
        {
            // An exception here is logged and not rethrown, so OnViewCreated goes on with the
            // remaining steps.
            try
            {
                ((HomeActivity)RequireActivity()).UpdateSelectedTab(Resource.Id.menu_dashboard);

                var titleTxt = fragmentView.FindViewById<TextView>(Resource.Id.txtTitle);
                titleTxt.Text = GetString(Resource.String.daily_incidents);

                Date = fragmentView.FindViewById<TextView>(Resource.Id.txt_date);
                MonthYear = fragmentView.FindViewById<TextView>(Resource.Id.txt_month_year);
                Day = fragmentView.FindViewById<TextView>(Resource.Id.txt_day);

                // All four panels start hidden; CheckForAPICondition and the response decide which
                // one appears.
                Progress = fragmentView.FindViewById<LinearLayout>(Resource.Id.llProgress);
                Progress.Visibility = ViewStates.Gone;

                txtIncidentCount = fragmentView.FindViewById<TextView>(Resource.Id.txt_incident_count);
                llIncidenMain = fragmentView.FindViewById<LinearLayout>(Resource.Id.ll_incident_count);
                llIncidenMain.Visibility = ViewStates.Gone;

                recyclerView = fragmentView.FindViewById<RecyclerView>(Resource.Id.incidentsRecyclerView);
                recyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
                llRetry = fragmentView.FindViewById<LinearLayout>(Resource.Id.llRetry);
                llRetry.Visibility = ViewStates.Gone;

                llNoData = fragmentView.FindViewById<LinearLayout>(Resource.Id.llNoData);
                llNoData.Visibility = ViewStates.Gone;

                InitCalenderViews();

                var backbtn = fragmentView.FindViewById<LinearLayout>(Resource.Id.llBack);
                backbtn.Click += Backbtn_Click;

            }
            catch (System.Exception exception)
            {
                Utils.LogException(RequireActivity(), exception);
            }

        }

        private void Backbtn_Click(object sender, EventArgs e)
        {
            PopCurrentFragment();
        }

        /// <summary>
        /// Hides the count and no-data panels, so results from the earlier request do not stay
        /// visible while the new request runs.
        /// </summary>
        public override void UpdateUIOnCalenderEvent()
        {
            llIncidenMain.Visibility = ViewStates.Gone;
            llNoData.Visibility = ViewStates.Gone;

            CheckForAPICondition();
        }

        public override void SetScreenListeners()
        {
            var retryBtn = fragmentView.FindViewById<TextView>(Resource.Id.txt_retry);
            // Retry hides every panel. CheckForAPICondition then shows progress again if a
            // connection exists, or the network message if not.
            retryBtn.Click += (s, e) =>
            {
                Progress.Visibility = ViewStates.Gone;
                llIncidenMain.Visibility = ViewStates.Gone;
                llNoData.Visibility = ViewStates.Gone;

                Progress.Visibility = ViewStates.Gone;
                llRetry.Visibility = ViewStates.Gone;

                CheckForAPICondition();
            };

        }

        private void ShowEmptyData()
        {
            llNoData.Visibility = ViewStates.Visible;
            llIncidenMain.Visibility = ViewStates.Gone;

        }
        private void SetDateHeader()
        {
            // SelectedDate must parse with DateTime.Parse under the invariant culture; an
            // unparseable value throws out of this method and none of the callers shown catch it.
            DateTime dateTime = DateTime.SpecifyKind(DateTime.Parse(SelectedDate, CultureInfo.InvariantCulture), DateTimeKind.Local);
            Date.Text = dateTime.ToString(DATE_FORMATE_DAY);
            MonthYear.Text = dateTime.ToString(DATE_FORMATE_MONTH_YEAR);
            Day.Text = dateTime.ToString(DATE_FORMATE_WEEK_DAY);
        }

        private async Task CallIncidentDetails()
        {
            try
            {
                // The request uses the current SelectedDate together with the stored user GUID and
                // school code.
                var incidentResponse = await viewModel.GetUserDashboardDetails(SelectedDate, UserDetails.GetUserGuid(), UserDetails.GetSchoolCode());
                if (incidentResponse.IsResponseSuccess)
                {
                    Progress.Visibility = ViewStates.Gone;

                    // A zero count shows the empty view and leaves SelectedDate unchanged.
                    if (incidentResponse.Response.Count > 0)
                    {

                        // SelectedDate is overwritten with the server's date in DATE_FORMATE.
                        // SetDateHeader parses it back with DateTime.Parse, so that format must
                        // stay parseable under the invariant culture.
                        SelectedDate = incidentResponse.Response.Date.ToString(DATE_FORMATE, CultureInfo.InvariantCulture);

                        SetDateHeader();

                        txtIncidentCount.Text = incidentResponse.Response.Count.ToString();
                        llIncidenMain.Visibility = ViewStates.Visible;
                        llNoData.Visibility = ViewStates.Gone;

                        //Call Adapter
                        var adapter = new DailyIncidentsAdapter(this, incidentResponse.Response.Details, UserDetails.GetSchoolCode());
                        // Each successful load sets a new adapter built from the reply's Details,
                        // replacing any earlier one.
                        recyclerView.SetAdapter(adapter);

                    }
                    else
                    {
                        ShowEmptyData();
                    }
                }
                else if (incidentResponse.IsUnauthorized)
                {
                    // An unauthorized reply only hides progress and raises the alert; every panel
                    // stays hidden.
                    Progress.Visibility = ViewStates.Gone;

                    Utils.UnAuthorizedAlert(RequireActivity());
                }
                else
                {
                    // Any other failure leaves only the retry panel visible.
                    llIncidenMain.Visibility = ViewStates.Gone;
                    llNoData.Visibility = ViewStates.Gone;

                    Progress.Visibility = ViewStates.Gone;
                    llRetry.Visibility = ViewStates.Visible;
                    Utils.LogDebug("TAG", "response Error");
                }
            }
            catch (System.Exception exception)
            {
                // An exception from the view model or from the UI updates hides progress and is
                // logged; the retry panel is not shown.
                Progress.Visibility = ViewStates.Gone;
                Utils.LogException(RequireActivity(), exception);
            }
        }

        private async Task CheckForAPICondition()
        {
            try
            {
                // When offline, no request is made: progress is hidden and the network message
                // appears, and no panel changes.
                if (IsInternetAvailable())
                {
                    Progress.Visibility = ViewStates.Visible;

                    await CallIncidentDetails();
                }
                else
                {
                    Progress.Visibility = ViewStates.Gone;
                    Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (System.Exception exception)
            {
                Progress.Visibility = ViewStates.Gone;
                Utils.LogException(RequireActivity(), exception);
            }
        }

    }
}
