/*
 * Shows a school dashboard tab with today's attendance counts, a student tally and an incident
 * summary, loaded in one request through DashboardViewModel. OnViewCreated gets the view model,
 * reads the arguments, looks up views, wires listeners and starts the load, in that order. The
 * load checks connectivity, then toggles the progress, retry and main layouts by result and fills
 * the three sections from the same response. Charts are rebuilt from scratch on each load.
 * Pull-to-refresh and the retry button both go through ReloadData, and taps on sections open
 * detail fragments.
 */
using System;
using System.Linq;
using System.Globalization;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Lifecycle;
using ViewModel = AndroidX.Lifecycle.ViewModel;
using EvveVik.Entity;
using AndroidX.SwipeRefreshLayout.Widget;
using ViewCompat = AndroidX.Core.View.ViewCompat;
using EvveVik.Android.Models.Parcelables;
using AndroidX.Core.Widget;
using Com.Telerik.Widget.Chart.Visualization.PieChart;
using Buffer = Com.Telerik.Widget.Chart.Data.Buffer;
using Android.Widget;
using System.Collections.Generic;
using EvveVik.Android.Classes;
using Com.Telerik.Widget.Chart.Engine.Databinding;
using AndroidX.RecyclerView.Widget;
using Java.Util;
using EvveVik.Android.Models;
using System.Threading.Tasks;
using Com.Telerik.Widget.Chart.Engine;
using AndroidX.AppCompat.Widget;

namespace EvveVik.Android.Fragments
{
    /// <summary>
    /// Generates <see cref="DashboardFragment"/> instance
    /// </summary>
    public class DashboardFragment : MainTabBaseFragment, View.IOnTouchListener
    {
        public const int GRADE_UPDATE = 1031;

        public const string DASHBOARD_UPDATE = "dashboardUpdateRequire";

        public const string DASHBOARD_TODAY_DATE = "todayDate";

        public const string DASHBOARD_ABSENT_COUT = "absentCount";

        public const string DASHBOARD_TARDY_COUT = "tardyCount";

        public const string DASHBOARD_DISMISSAL_COUT = "dismissalCount";

        public const string DASHBOARD_OTHER_COUT = "otherCount";

        public const string DASHBOARD_STUDENT_COUNT = "studentCount";

        /// <summary>
        /// Obtained in OnViewCreated from a ViewModelProvider scoped to this fragment, so it is
        /// null until then and is reused across reloads of this fragment.
        /// </summary>
        private EvveVik.Android.ViewModels.DashboardViewModel viewModel;

        private LinearLayout llNoIncident;

        private LinearLayout llIncident;

        /// <summary>
        /// Root view passed to OnViewCreated; almost every view lookup in this class goes through
        /// it, so it must be set before InitViews or any loading runs.
        /// </summary>
        View FragmentView;

        private LinearLayout llProgress;

        private LinearLayout llRetry;

        private NestedScrollView MainLayout;

        /// <summary>
        /// Its Refreshing flag tells CallDashboadDetails whether a pull-to-refresh started the
        /// load, which decides whether the full-screen progress layout is shown.
        /// </summary>
        private SwipeRefreshLayout swipeRefreshLayout;

        /// <summary>
        /// Text written into the four attendance counts when the response carries no attendance
        /// details.
        /// </summary>
        private static readonly string ZERO = "0";

        /// <summary>
        /// Captured once when the instance is constructed, so every request from this instance,
        /// reloads included, sends the same date; the invariant culture keeps the yyyy-MM-dd digits
        /// and separators independent of the device locale.
        /// </summary>
        readonly string todayDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        /// <summary>
        /// Creates new instance of <see cref="DashboardFragment"/>
        /// </summary>
        /// <param name="NotifyPermissionResponse">NotifyPermissionResponse</param>
        public static DashboardFragment NewInstance(NotifyPermissionResponse NotifyPermissionResponse)
        {
            // The response is wrapped in a parcelable and stored in the arguments bundle under the
            // "NotifyPermission" key, which GetArguments reads back after the view is created.
            var fragment = new DashboardFragment();
            var bundle = new Bundle();

            var notifyPermissionArgs = new NotifyPermissionParceble()
            {
                NotifyPermission = NotifyPermissionResponse
            };

            bundle.PutParcelable("NotifyPermission", notifyPermissionArgs);
            fragment.Arguments = bundle;

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_dashboard, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // AndroidViewModelFactory gives the view model access to the Application; Get returns
            // the same instance for this fragment on later calls rather than creating a new one.
            viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(RequireActivity().Application))
                                                            .Get(Java.Lang.Class.FromType(typeof(EvveVik.Android.ViewModels.DashboardViewModel))) as EvveVik.Android.ViewModels.DashboardViewModel;

            FragmentView = view;

            // Order matters: InitViews needs FragmentView, SetListeners uses llIncident and
            // swipeRefreshLayout found by InitViews, and the load in CheckForAPICondition writes
            // into views that must already be looked up.
            GetArguments();
            InitViews();
            SetListeners();
            CheckForAPICondition();
        }

        private void GetArguments()
        {
            if (Arguments != null)
            {
                //Notification

                NotifyPermissionParceble args = (NotifyPermissionParceble)Arguments.GetParcelable("NotifyPermission");

                // Unwraps the response stored by NewInstance; when Arguments is null the field is
                // left as it was.
                notifyPermissionResponse = args.NotifyPermission;
            }
        }

        /// <summary>
        /// Checks the api condition.
        /// </summary>
        /// <returns>The for API condition.</returns>
        private async Task CheckForAPICondition()
        {
            try
            {
                // With a connection the whole request and the filling of every section run inside
                // this try, so an exception from any of them lands in the catch below.
                if (Common.Utils.IsConnected(RequireActivity()))
                {
                    await CallDashboadDetails();
                }
                else
                {
                    // With no connection the swipe spinner is stopped and the retry layout is shown
                    // alongside the network message.
                    swipeRefreshLayout.Refreshing = false;
                    // Main content is not touched here, so whatever it showed before stays as it
                    // was; the retry button later calls ReloadData.
                    llProgress.Visibility = ViewStates.Gone;
                    llRetry.Visibility = ViewStates.Visible;
                    Common.Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (Exception ex)
            {
                // Only the progress layout is hidden and the exception is logged; the retry layout
                // and the swipe spinner keep their current state.
                llProgress.Visibility = ViewStates.Gone;
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Calls the dashboad details.
        /// </summary>
        /// <returns>The dashboad details.</returns>
        private async Task CallDashboadDetails()
        {
            // During a pull-to-refresh the swipe spinner already shows activity, so the
            // full-screen progress layout is shown only for first loads and retries.
            if (!swipeRefreshLayout.Refreshing)
            {
                llProgress.Visibility = ViewStates.Visible;
            }

            BaseEntity<DashboardDetailResponse> dashboardDetailResponse = await this.viewModel.GetUserDashboardDetails(todayDate, UserDetails.GetUserGuid(),
                                                                                                                        UserDetails.GetSchoolCode());

            // Three outcomes: success fills the sections, unauthorized shows an alert and leaves
            // content layouts unchanged, and any other failure hides the content and offers retry.
            if (dashboardDetailResponse.IsResponseSuccess)
            {
                // The spinner is cleared only while the refresh layout is on screen.
                if (swipeRefreshLayout.IsShown)
                {
                    swipeRefreshLayout.Refreshing = false;
                }

                llProgress.Visibility = ViewStates.Gone;
                MainLayout.Visibility = ViewStates.Visible;
                llRetry.Visibility = ViewStates.Gone;

                // Sections are filled one after another from the same response; if one throws, the
                // sections after it are not updated and the exception reaches the catch in
                // CheckForAPICondition.
                SetAttendanceData(dashboardDetailResponse.Response);
                SetStudentTallyData(dashboardDetailResponse.Response);
                SetIncidentData(dashboardDetailResponse.Response);
            }
            else if (dashboardDetailResponse.IsUnauthorized)
            {
                swipeRefreshLayout.Refreshing = false;
                llProgress.Visibility = ViewStates.Gone;
                Common.Utils.UnAuthorizedAlert(RequireActivity());
            }
            else
            {
                swipeRefreshLayout.Refreshing = false;
                llProgress.Visibility = ViewStates.Gone;
                MainLayout.Visibility = ViewStates.Gone;
                llRetry.Visibility = ViewStates.Visible;
                // Only logged; the user sees the retry layout shown above.
                Common.Utils.LogDebug("TAG", "response Error");
            }
        }

        /// <summary>
        /// Sets the incident data.
        /// </summary>
        /// <param name="dashboardDetailResponse">Dashboard detail response.</param>
        private void SetIncidentData(DashboardDetailResponse dashboardDetailResponse)
        {
            Incidents incidents = dashboardDetailResponse.Incidents;

            List<SliceStyle> styles;
            TextView tvIncidentsCount = FragmentView.FindViewById<TextView>(Resource.Id.tv_incidentsCount);

            // A null or empty list counts as no incidents: the placeholder panel, the empty chart
            // style and a "0" total are shown and the list is hidden, but a chart is still drawn
            // from the view model's chart data.
            if (incidents.Details == null || incidents.Details.Count == 0)
            {
                llNoIncident.Visibility = ViewStates.Visible;

                styles = viewModel.GetNoIncidentStyle();
                tvIncidentsCount.Text = "0";
                FragmentView.FindViewById<RecyclerView>(Resource.Id.incidents_rv).Visibility = ViewStates.Gone;
            }
            else
            {
                llNoIncident.Visibility = ViewStates.Gone;

                styles = viewModel.GetIncidentStyle();
                // The total sums Count over all details, for example counts 2, 5 and 1 give "8".
                tvIncidentsCount.Text = incidents.Details.Select(x => x.Count).Sum().ToString();

                // Details are sorted ascending by CountDecimal before colors are assigned, so the
                // smallest entry takes the first color; for values 9, 1 and 4 the order becomes 1,
                // 4, 9 and gets colors at indexes 0, 1 and 2.
                SetIncidentList(viewModel.IncidentColorList, incidents.Details.OrderBy(o => o.CountDecimal).ToList());
            }

            // Runs for both branches, so the chart is always replaced, with only the style list
            // differing.
            LoadIncidentData(styles, viewModel.GetIncidentsChartData(incidents));
        }

        /// <summary>
        /// Loads the incidents data.
        /// </summary>
        /// <param name="styles">Styles.</param>
        /// <param name="chartData">Chart data.</param>
        private void LoadIncidentData(List<SliceStyle> styles, ArrayList chartData)
        {
            try
            {
                FrameLayout chartWrapper = FragmentView.FindViewById<FrameLayout>(Resource.Id.chartWrapper);
                // A new chart view is created on every load and replaces any chart already in the
                // wrapper.
                chartWrapper.RemoveAllViews();
                RadPieChartView radPieChartView = new RadPieChartView(RequireActivity());

                // CanApplyPalette set to false leaves slice colors to the given styles only;
                // SliceOffset 0 keeps every slice in place, and an inner radius of 0.75 of the
                // outer radius gives a thin ring.
                DoughnutSeries doughnutSeries = new DoughnutSeries
                {
                    ValueBinding = new ChartResultDataBinding(),
                    SliceOffset = 0,
                    SliceStyles = styles,
                    CanApplyPalette = false,
                    Data = chartData,
                    InnerRadiusFactor = 0.75f,
                };

                radPieChartView.Series.Add(doughnutSeries);
                chartWrapper.AddView(radPieChartView);

                // Rotation is applied to the wrapper, so the whole chart is turned a quarter turn
                // counterclockwise.
                chartWrapper.Rotation = -90;
            }
            catch (Exception ex)
            {
                // A chart failure is logged here and does not stop the rest of the dashboard from
                // being shown.
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Sets the incident list.
        /// </summary>
        /// <param name="colorList">Color list.</param>
        /// <param name="incidentData">Incident data.</param>
        private void SetIncidentList(List<string> colorList, List<DashboardItemDetails> incidentData)
        {
            // Colors are taken by position, so colorList must hold at least as many entries as
            // incidentData; each detail's ColorCode is overwritten on every load.
            int i = 0;

            foreach (DashboardItemDetails dashboardItemDetails in incidentData)
            {
                dashboardItemDetails.ColorCode = colorList[i];
                i++;
            }

            var incidents_rv = FragmentView.FindViewById<RecyclerView>(Resource.Id.incidents_rv);
            incidents_rv.Visibility = ViewStates.Visible;

            // A new layout manager and adapter are created on each load, and the item click
            // handler is attached to the new adapter.
            var layoutManager = new LinearLayoutManager(RequireActivity());
            incidents_rv.SetLayoutManager(layoutManager);

            var adapter = new EvveVik.Android.Adapters.DashboardIncidentsAdapter(RequireActivity(), incidentData);
            adapter.ItemClick += Adapter_ItemClick;

            incidents_rv.SetAdapter(adapter);
        }

        /// <summary>
        /// The clicked position is ignored; every row opens the same daily incident screen.
        /// </summary>
        private void Adapter_ItemClick(object sender, int e)
        {
            GotoDailyIncident();
        }

        /// <summary>
        /// Sets the attendance data.
        /// </summary>
        /// <param name="dashboardDetailResponse">Dashboard detail response.</param>
        private void SetAttendanceData(DashboardDetailResponse dashboardDetailResponse)
        {
            Attendance attendance = dashboardDetailResponse.Attendance;

            // With details, counts and progress bars are set; without them, only the four count
            // texts become "0" and the progress bars keep their previous values.
            if (attendance.Details != null && attendance.Details.Count > 0)
            {
                SetAttendanceDataItems(attendance);
            }
            else
            {
                FragmentView.FindViewById<TextView>(Resource.Id.ab_absentCount).Text = ZERO;
                FragmentView.FindViewById<TextView>(Resource.Id.ab_tardyCount).Text = ZERO;
                FragmentView.FindViewById<TextView>(Resource.Id.ab_dismissalCount).Text = ZERO;
                FragmentView.FindViewById<TextView>(Resource.Id.ab_otherCount).Text = ZERO;
            }
        }

        /// <summary>
        /// Sets the attendance data items.
        /// </summary>
        /// <param name="attendance">Attendance.</param>
        private void SetAttendanceDataItems(Attendance attendance)
        {
            // All four bars share one scale taken from the largest detail, rounded up; for values
            // 3.2, 7.5, 1 and 0 the maximum becomes 8, and absences at 3.2 show as 4 of 8.
            int maxValue = (int)Math.Ceiling(attendance.Details.Select(x => x.CountDecimal).Max());

            // Expects a detail named ABSENCES, matched without regard to case; if none exists,
            // indexing the empty list throws and the load's catch logs it.
            var dashboardItemDetails = attendance.Details.Where(x => string.Equals("ABSENCES", x.Name, StringComparison.OrdinalIgnoreCase)).ToList()[0];
            FragmentView.FindViewById<TextView>(Resource.Id.ab_absentCount).Text = dashboardItemDetails.CountDecimal.ToString();

            ProgressBar progressAbsent = FragmentView.FindViewById<ProgressBar>(Resource.Id.progressAbsent);
            progressAbsent.Max = maxValue;
            // The count text shows the exact decimal, while the bar uses the value rounded up,
            // because ProgressBar takes whole numbers; the second argument animates the change.
            progressAbsent.SetProgress((int)Math.Ceiling(dashboardItemDetails.CountDecimal), true);

            // Same lookup and display as absences, for the TARDY entry.
            var dashboardItemDetails2 = attendance.Details.Where(x => string.Equals("TARDY", x.Name, StringComparison.OrdinalIgnoreCase)).ToList()[0];
            FragmentView.FindViewById<TextView>(Resource.Id.ab_tardyCount).Text = dashboardItemDetails2.CountDecimal.ToString();

            ProgressBar progressTardy = FragmentView.FindViewById<ProgressBar>(Resource.Id.progressTardy);
            progressTardy.Max = maxValue;
            progressTardy.SetProgress((int)Math.Ceiling(dashboardItemDetails2.CountDecimal), true);

            // Same lookup and display, for the DISMISSALS entry.
            var dashboardItemDetails3 = attendance.Details.Where(x => string.Equals("DISMISSALS", x.Name, StringComparison.OrdinalIgnoreCase)).ToList()[0];
            FragmentView.FindViewById<TextView>(Resource.Id.ab_dismissalCount).Text = dashboardItemDetails3.CountDecimal.ToString();

            ProgressBar progressDismissal = FragmentView.FindViewById<ProgressBar>(Resource.Id.progressDismissal);
            progressDismissal.Max = maxValue;
            progressDismissal.SetProgress((int)Math.Ceiling(dashboardItemDetails3.CountDecimal), true);

            // Same lookup and display, for the OTHER entry.
            var dashboardItemDetails4 = attendance.Details.Where(x => string.Equals("OTHER", x.Name, StringComparison.OrdinalIgnoreCase)).ToList()[0];
            FragmentView.FindViewById<TextView>(Resource.Id.ab_otherCount).Text = dashboardItemDetails4.CountDecimal.ToString();

            ProgressBar progressOther = FragmentView.FindViewById<ProgressBar>(Resource.Id.progressOther);
            progressOther.Max = maxValue;
            progressOther.SetProgress((int)Math.Ceiling(dashboardItemDetails4.CountDecimal), true);
        }

        /// <summary>
        /// Sets the student tally data.
        /// </summary>
        /// <param name="dashboardDetailResponse">Dashboard detail response.</param>
        private void SetStudentTallyData(DashboardDetailResponse dashboardDetailResponse)
        {
            EvveVik.Entity.StudentTally studentTally = dashboardDetailResponse.StudentTally;
            // Unlike attendance, Details is not checked for null or empty first; each of MALE,
            // FEMALE and OTHER must be present, matched without regard to case, or indexing
            // throws.
            var dashboardItemDetails = studentTally.Details.Where(x => string.Equals("MALE", x.Name, StringComparison.OrdinalIgnoreCase)).ToList()[0];
            // The percentage text comes from CountDecimal with a "%" suffix, while the count text
            // comes from the whole-number Count.
            FragmentView.FindViewById<TextView>(Resource.Id.tSt_malePercentage).Text = dashboardItemDetails.CountDecimal.ToString() + "%";
            FragmentView.FindViewById<TextView>(Resource.Id.tSt_maleCount).Text = dashboardItemDetails.Count.ToString();

            var dashboardItemDetails2 = studentTally.Details.Where(x => string.Equals("FEMALE", x.Name, StringComparison.OrdinalIgnoreCase)).ToList()[0];
            FragmentView.FindViewById<TextView>(Resource.Id.tSt_femalePercentage).Text = dashboardItemDetails2.CountDecimal.ToString() + "%";
            FragmentView.FindViewById<TextView>(Resource.Id.tSt_femaleCount).Text = dashboardItemDetails2.Count.ToString();

            var dashboardItemDetails3 = studentTally.Details.Where(x => string.Equals("OTHER", x.Name, StringComparison.OrdinalIgnoreCase)).ToList()[0];
            FragmentView.FindViewById<TextView>(Resource.Id.tSt_otherPercentage).Text = dashboardItemDetails3.CountDecimal.ToString() + "%";
            FragmentView.FindViewById<TextView>(Resource.Id.tSt_otherCount).Text = dashboardItemDetails3.Count.ToString();

            // The shown total is the sum of the three Count values, for example 12 + 15 + 1 gives
            // "28"; the student tally click passes this text on.
            FragmentView.FindViewById<TextView>(Resource.Id.tSt_studentCount).Text = (dashboardItemDetails.Count +
                                                                                      dashboardItemDetails2.Count +
                                                                                      dashboardItemDetails3.Count).ToString();



            // The chart uses the raw counts, not the percentages, so slice sizes follow those
            // counts.
            SetStudentTallyChart(dashboardItemDetails.Count, dashboardItemDetails2.Count, dashboardItemDetails3.Count);
        }

        /// <summary>
        /// Sets the student tally chart.
        /// </summary>
        /// <param name="maleCount">Male count.</param>
        /// <param name="femaleCount">Female count.</param>
        /// <param name="otherCount">Other count.</param>
        private void SetStudentTallyChart(int maleCount, int femaleCount, int otherCount)
        {
            try
            {
                FrameLayout chartWrapper = FragmentView.FindViewById<FrameLayout>(Resource.Id.chartStudentTallyWrapper);
                chartWrapper.RemoveAllViews();
                RadPieChartView radPieChartView = new RadPieChartView(RequireActivity());

                DoughnutSeries doughnutSeries = new DoughnutSeries
                {
                    ValueBinding = new ChartResultDataBinding()
                };
                // Items are added as male, female, then other, which fixes the order of the
                // slices.
                ArrayList arrayList = new ArrayList
                {
                    new ChartModel(maleCount),
                    new ChartModel(femaleCount),
                    new ChartModel(otherCount)
                };

                doughnutSeries.SliceOffset = 0;
                doughnutSeries.SliceStyles = viewModel.GetStudentTallyStyle();
                doughnutSeries.CanApplyPalette = false;
                doughnutSeries.Data = arrayList;
                // An inner radius of 0.55 of the outer radius gives this ring a thicker band than
                // the incident chart.
                doughnutSeries.InnerRadiusFactor = 0.55f;

                radPieChartView.Series.Add(doughnutSeries);
                chartWrapper.AddView(radPieChartView);

                // Same quarter-turn rotation as the incident chart, so both rings line up the same
                // way.
                chartWrapper.Rotation = -90;
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        #region Initialization Methods

        /// <summary>
        /// Initialize views
        /// </summary>
        private void InitViews()
        {
            try
            {
                // Sets up the school-name views held by the base fragment; Ll_attendance_Click
                // later checks llSchoolName's visibility.
                InitSchoolSelectionViews(FragmentView);
                llNoIncident = FragmentView.FindViewById<LinearLayout>(Resource.Id.ll_noIncident);
                llIncident = FragmentView.FindViewById<LinearLayout>(Resource.Id.ll_incident);
                llProgress = FragmentView.FindViewById<LinearLayout>(Resource.Id.llProgress);
                // Progress and retry start hidden, and the main content stays hidden until a
                // successful load makes it visible.
                llProgress.Visibility = ViewStates.Gone;

                llRetry = FragmentView.FindViewById<LinearLayout>(Resource.Id.ll_retry);
                llRetry.Visibility = ViewStates.Gone;

                // Looked up through the fragment's View property, which refers to the same root
                // view as FragmentView once OnViewCreated runs.
                swipeRefreshLayout = View.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
                swipeRefreshLayout.SetColorSchemeResources(Resource.Color.Primary);
                swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.background_swipe_refresh);

                MainLayout = FragmentView.FindViewById<NestedScrollView>(Resource.Id.MainLayout);
                MainLayout.Visibility = ViewStates.Gone;

                // Touches on the base fragment's main layout are sent to OnTouch, which hands them
                // to OnTouchEventHandle.
                this.fragmentMainLayout.SetOnTouchListener(this);

                CheckForRights();
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // The handler's result decides whether the touch is consumed.
            return this.OnTouchEventHandle(v, e);
        }

        private void CheckForRights()
        {
            try
            {
                // Rights are checked by name; each result is written to the debug log.
                var attendance = UserDetails.HasRights("attendance");
                Common.Utils.LogDebug("TAG", attendance.ToString() ?? "");
                var discipline = UserDetails.HasRights("discipline");
                Common.Utils.LogDebug("TAG", discipline.ToString() ?? "");

                // Without attendance rights the four count rows are hidden and a message is shown;
                // data is still requested and written into the hidden views.
                if (!attendance)
                {
                    FragmentView.FindViewById<TextView>(Resource.Id.attendance_no_rights_tv).Visibility = ViewStates.Visible;
                    FragmentView.FindViewById<LinearLayout>(Resource.Id.ll_absentCount).Visibility = ViewStates.Gone;
                    FragmentView.FindViewById<LinearLayout>(Resource.Id.ll_tardyCount).Visibility = ViewStates.Gone;
                    FragmentView.FindViewById<LinearLayout>(Resource.Id.ll_dismissalCount).Visibility = ViewStates.Gone;
                    FragmentView.FindViewById<LinearLayout>(Resource.Id.ll_otherCount).Visibility = ViewStates.Gone;
                }

                // Without discipline rights the whole incident block is replaced by its message.
                if (!discipline)
                {
                    FragmentView.FindViewById<TextView>(Resource.Id.incident_no_rights_tv).Visibility = ViewStates.Visible;
                    FragmentView.FindViewById<RelativeLayout>(Resource.Id.llIncidents).Visibility = ViewStates.Gone;
                }

            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }
        #endregion

        #region Listener Methods

        /// <summary>
        /// Sets the listeners.
        /// </summary>
        private void SetListeners()
        {
            try
            {
                // Click handlers are attached only for sections the user has rights to, so hidden
                // sections cannot open their detail screens; the student tally and retry button
                // are always wired.
                if (UserDetails.HasRights("attendance"))
                {
                    FragmentView.FindViewById<LinearLayout>(Resource.Id.ll_attendance).Click += Ll_attendance_Click;
                }

                if (UserDetails.HasRights("discipline"))
                {
                    llIncident.Click += Ll_incidents_Click;
                }

                FragmentView.FindViewById<LinearLayout>(Resource.Id.llstudentTally).Click += Ll_studentTally_Click;
                FragmentView.FindViewById<Button>(Resource.Id.btn_retry).Click += RetryClick;

                swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // Setting Refreshing before reloading makes CallDashboadDetails skip the full-screen
            // progress layout.
            swipeRefreshLayout.Refreshing = true;
            ReloadData();
        }

        void RetryClick(object sender, EventArgs e)
        {
            // Retry follows the same path as pull-to-refresh, but with Refreshing left false the
            // full-screen progress layout is shown.
            ReloadData();
        }

        /// <summary>
        /// Handles the click event of attendance LinearLayout <see cref="LinearLayout"/>
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void Ll_attendance_Click(object sender, EventArgs e)
        {
            try
            {
                // Navigation happens only while the school name row is visible; otherwise the tap
                // does nothing.
                if (llSchoolName.Visibility == ViewStates.Visible)
                {
                    // Passes the four count texts as currently displayed, so the next screen gets
                    // exactly what the dashboard shows, including "0" placeholders.
                    var fragment = Fragments.DailyAttendance.DailyAttendanceFragment.NewInstance(FragmentView.FindViewById<TextView>(Resource.Id.ab_absentCount).Text, FragmentView.FindViewById<TextView>(Resource.Id.ab_tardyCount).Text,
                                                                                                 FragmentView.FindViewById<TextView>(Resource.Id.ab_dismissalCount).Text, FragmentView.FindViewById<TextView>(Resource.Id.ab_otherCount).Text);
                    GotoNextFragment(fragment);
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Handles the click event of Incidents LinearLayout <see cref="LinearLayout"/>
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void Ll_incidents_Click(object sender, EventArgs e)
        {
            GotoDailyIncident();
        }

        /// <summary>
        /// Navigates to <see cref="Fragments.DailyIncidents.DailyIncidentFragment" />
        /// </summary>
        private void GotoDailyIncident()
        {
            try
            {
                // Shared by the incident block click, list row clicks and the touch listener
                // class, so all of them open the same screen.
                var fragment = EvveVik.Android.Fragments.DailyIncidents.DailyIncidentFragment.NewInstance();
                GotoNextFragment(fragment);
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Handles the click event of student tally LinearLayout <see cref="LinearLayout"/>
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void Ll_studentTally_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the displayed total text set by SetStudentTallyData.
                var fragment = Fragments.StudentTally.StudentTallyFragment.NewInstance(FragmentView.FindViewById<TextView>(Resource.Id.tSt_studentCount).Text);
                GotoNextFragment(fragment);
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        #endregion

        #region ItemTouchListeners

        /// <summary>
        /// Treats any finger lift over the list as a request to open the daily incident screen.
        /// </summary>
        class ItemToucyListener : RecyclerView.SimpleOnItemTouchListener
        {
            private readonly DashboardFragment fragment;

            public ItemToucyListener(DashboardFragment _fragment)
            {
                this.fragment = _fragment;
            }

            public override bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e)
            {

                // Only the Up action is acted on; down and move events fall through and return
                // false so the list keeps handling them.
                if (e.Action.Equals(MotionEventActions.Up))
                {
                    this.fragment.GotoDailyIncident();

                    // Returning true takes over the gesture from the list's children.
                    return true;
                }

                return false;
            }
        }


        #endregion

        public void ReloadData()
        {
            try
            {
                // Content and retry are hidden before the new request so old data and the retry
                // prompt are not shown during the reload.
                MainLayout.Visibility = ViewStates.Gone;
                llRetry.Visibility = ViewStates.Gone;
                // Starts the load without awaiting it, so this method returns right away and
                // failures are handled inside CheckForAPICondition.
                CheckForAPICondition();
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }
    }
}
