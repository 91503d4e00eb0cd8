/*
 * Shows one day's attendance as four tabs (absences, tardies, dismissals, other), with a
 * per-grade-level list for the selected tab that opens a student list fragment when tapped. The
 * startup order matters: OnViewCreated builds the tab models from the arguments, then wires the
 * views, then runs the first load. Every load goes through LoadNewData. That method first sets
 * attendanceType and colorCode from selectedTab, then requests data through the view model. The
 * reply sets the four counts and decides which of the list, no-data and retry panels is visible.
 */
using System;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments.StudentList;
using EvveVik.Android.Models;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace EvveVik.Android.Fragments.DailyAttendance
{
    public class DailyAttendanceFragment : DailyDetailsBaseFragment
    {
        /// <summary>
        /// Tab display models (title, colour, count text), indexed by the same 0–3 positions as the
        /// TabItemsView Ids and the values of selectedTab.
        /// </summary>
        List<DailyAttendanceHeaderModel> tabItems;

        /// <summary>
        /// Index of the active tab. It starts at 0, so the first load shows Absences.
        /// </summary>
        int selectedTab;
        TextView absenceCount, tardyCount, dismissCount, otherCount;
        TextView absenceHeader, tardyHeader, dismissHeader, otherHeader;
        View absenceView, tardyView, dismissView, otherView;
        RecyclerView recyclerView;
        RelativeLayout llMain;
        LinearLayout llProgress, llNoData, llReTry;

        /// <summary>
        /// Both fields are set by SetSelectedTab. attendanceType is sent with the request and
        /// passed to the student list; colorCode is given to the adapter.
        /// </summary>
        string attendanceType, colorCode;

        /// <summary>
        /// The four counts are stored under the same keys that GetArguments reads back, so the
        /// names must stay in step.
        /// </summary>
        public static DailyAttendanceFragment NewInstance(string absendCount, string tardyCount, string dismissalCount, string otherCount)
        {
            var dailyAttendanceFragment = new DailyAttendanceFragment();
            var bundle = new Bundle();
            bundle.PutString("absentCount", absendCount);
            bundle.PutString("tardyCount", tardyCount);
            bundle.PutString("dismissalCount", dismissalCount);
            bundle.PutString("otherCount", otherCount);
            dailyAttendanceFragment.Arguments = bundle;
            return dailyAttendanceFragment;
        }
        List<TabItemsView> tabItemsView;
        public DailyAttendanceViewModel viewModel;
        TextView typeLabel;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            return inflater.Inflate(Resource.Layout.daily_dashboard_atten_ae, container, false);
        }
        /// <summary>
        /// The order matters. tabItems must exist before InitViews triggers the first load, because
        /// SetSelectedTab indexes it. SetScreenListeners needs llReTry, which InitViews assigns.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            try
            {

                fragmentView = view;
                viewModel = new ViewModelProvider(this).Get(
               Java.Lang.Class.FromType(typeof(DailyAttendanceViewModel))) as DailyAttendanceViewModel;

                GetArguments();
                InitViews(view);
                SetScreenListeners();


            }
            catch (Exception e)
            {
                Utils.LogException(RequireActivity(), e);
            }
        }
        /// <summary>
        /// Reloads the current tab's data when the calendar selection changes, keeping the selected
        /// tab as it is.
        /// </summary>
        public override void UpdateUIOnCalenderEvent()
        {
            LoadNewData();
        }


        /// <summary>
        /// Finds the header, date and tab views, hides every panel until a response arrives, and
        /// then starts the first load. InitTabsViews must run before LoadNewData, because
        /// SetSelectedTab iterates tabItemsView and UpdateCount writes to the count TextViews it
        /// assigns.
        /// </summary>
        private void InitViews(View view)
        {
            try
            {

                fragmentView.FindViewById<TextView>(Resource.Id.tvTitle).Text = GetString(Resource.String.dailyattendance_title);
                Date = fragmentView.FindViewById<TextView>(Resource.Id.date);
                MonthYear = fragmentView.FindViewById<TextView>(Resource.Id.month_year);
                Day = fragmentView.FindViewById<TextView>(Resource.Id.day);

                var backbtn = fragmentView.FindViewById<LinearLayout>(Resource.Id.llBack);
                backbtn.Click += Backbtn_Click;

                var absent = view.FindViewById<RelativeLayout>(Resource.Id.absent);
                absent.Click += DailyAttendanceFragment_absent;

                var tardy = view.FindViewById<RelativeLayout>(Resource.Id.tardy);
                tardy.Click += DailyAttendanceFragment_tardy;

                var dismiss = view.FindViewById<RelativeLayout>(Resource.Id.dismiss);
                dismiss.Click += DailyAttendanceFragment_dismiss;

                var other = view.FindViewById<RelativeLayout>(Resource.Id.other);
                other.Click += DailyAttendanceFragment_other;

                typeLabel = view.FindViewById<TextView>(Resource.Id.typeLabel);

                llMain = view.FindViewById<RelativeLayout>(Resource.Id.llMain);
                llMain.Visibility = ViewStates.Gone;

                llProgress = view.FindViewById<LinearLayout>(Resource.Id.llProgress);
                llProgress.Visibility = ViewStates.Gone;
                // The same progress panel is also handed to the base class through Progress.
                Progress = llProgress;

                llNoData = view.FindViewById<LinearLayout>(Resource.Id.llNoData);
                llNoData.Visibility = ViewStates.Gone;

                llReTry = view.FindViewById<LinearLayout>(Resource.Id.llReTry);
                llReTry.Visibility = ViewStates.Gone;

                recyclerView = view.FindViewById<RecyclerView>(Resource.Id.rvStuList);
                recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));

                InitTabsViews(view);

                InitCalenderViews();
                LoadNewData();

            }
            catch (Exception e)
            {
                Utils.LogException(RequireActivity(), e);
            }
        }


        /// <summary>
        /// Each tab handler only changes selectedTab and reloads. The numbers 0–3 must match the
        /// Ids given in InitTabsViews.
        /// </summary>
        private void DailyAttendanceFragment_other(object sender, EventArgs e)
        {
            selectedTab = 3;
            LoadNewData();
        }

        private void DailyAttendanceFragment_dismiss(object sender, EventArgs e)
        {
            selectedTab = 2;
            LoadNewData();
        }

        private void DailyAttendanceFragment_tardy(object sender, EventArgs e)
        {
            selectedTab = 1;
            LoadNewData();
        }

        private void DailyAttendanceFragment_absent(object sender, EventArgs e)
        {
            selectedTab = 0;
            LoadNewData();
        }

        /// <summary>
        /// SetSelectedTab must come first, because the request reads attendanceType.
        /// CheckForAPICondition is not awaited, so this returns at once and the request handles its
        /// own errors.
        /// </summary>
        private void LoadNewData()
        {
            SetSelectedTab();
            CheckForAPICondition();
        }

        /// <summary>
        /// Shows the progress panel and fetches only when a connection is reported. Otherwise it
        /// hides the progress panel and shows the network message, leaving the previous list in
        /// place.
        /// </summary>
        async Task CheckForAPICondition()
        {
            try
            {
                if (Utils.IsConnected(RequireActivity()))
                {
                    llProgress.Visibility = ViewStates.Visible;
                    await GetDashboardStudentAttendace();
                }
                else
                {
                    llProgress.Visibility = ViewStates.Gone;
                    Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (Exception e)
            {
                llProgress.Visibility = ViewStates.Gone;
                Utils.LogException(RequireActivity(), e);
            }
        }

        /// <summary>
        /// Sends the school code, user GUID, SelectedDate and attendanceType. The reply has three
        /// outcomes: success (list or no-data panel), unauthorized (retry panel plus alert), or any
        /// other failure (zeroed counts plus retry panel).
        /// </summary>
        async Task GetDashboardStudentAttendace()
        {
            try
            {
                BaseEntity<DashboardAttendanceResponse> response = await viewModel.GetDashboardStudentAttendace(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), SelectedDate, attendanceType);
                if (response.IsResponseSuccess)
                {
                    llProgress.Visibility = ViewStates.Gone;
                    llReTry.Visibility = ViewStates.Gone;

                    // Counts from the server are applied only when there are detail rows. A
                    // successful reply with no rows shows zeros instead, whatever its Counts hold.
                    if (response.Response.Details != null && response.Response.Details.Count > 0)
                    {
                        UpdateCount(response.Response.Counts);
                        llMain.Visibility = ViewStates.Visible;
                        llNoData.Visibility = ViewStates.Gone;

                        // A new adapter is built on each load, so the click handler is attached to
                        // that fresh instance and not added twice to an old one.
                        DailyAttendanceAdapter adapter = new DailyAttendanceAdapter(Activity, response.Response.Details, colorCode);
                        adapter.ItemClick += DailyAttendanceAdapter_ItemClick;
                        recyclerView.SetAdapter(adapter);
                    }
                    else
                    {
                        UpdateCount(new AttendanceCountDto()
                        {
                            AbsencesCount = 0,
                            TardyCount = 0,
                            DismissalsCount = 0,
                            OtherCount = 0
                        });
                        llMain.Visibility = ViewStates.Gone;
                        llNoData.Visibility = ViewStates.Visible;
                    }
                }
                else if (response.IsUnauthorized)
                {
                    llProgress.Visibility = ViewStates.Gone;
                    llMain.Visibility = ViewStates.Gone;
                    llNoData.Visibility = ViewStates.Gone;
                    llProgress.Visibility = ViewStates.Gone;
                    llReTry.Visibility = ViewStates.Visible;

                    Utils.UnAuthorizedAlert(RequireActivity());
                }
                else
                {
                    UpdateCount(new AttendanceCountDto()
                    {
                        AbsencesCount = 0,
                        TardyCount = 0,
                        DismissalsCount = 0,
                        OtherCount = 0
                    });
                    llMain.Visibility = ViewStates.Gone;
                    llNoData.Visibility = ViewStates.Gone;
                    llProgress.Visibility = ViewStates.Gone;
                    llReTry.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception e)
            {
                llProgress.Visibility = ViewStates.Gone;
                Utils.LogException(RequireActivity(), e);
            }
        }

        /// <summary>
        /// Writes the four totals into the tab count views. These views must already be assigned by
        /// InitTabsViews.
        /// </summary>
        private void UpdateCount(AttendanceCountDto attendanceCountDto)
        {
            absenceCount.Text = attendanceCountDto.AbsencesCount.ToString();
            tardyCount.Text = attendanceCountDto.TardyCount.ToString();
            dismissCount.Text = attendanceCountDto.DismissalsCount.ToString();
            otherCount.Text = attendanceCountDto.OtherCount.ToString();
        }

        /// <summary>
        /// Opens the student list for the tapped grade level. It passes that row's count, the
        /// current date and the active attendanceType, so the list matches the selected tab.
        /// </summary>
        private void DailyAttendanceAdapter_ItemClick(object sender, DashboardAttendanceDetailsDto item)
        {
            StudentListGradeLevelFragment studentListGradeLevelFragment = StudentListGradeLevelFragment.NewInstance(item.AttCount.ToString(), SelectedDate, attendanceType, item.ApGradeLevelId, item.GradeLevelName);
            GotoNextFragment(studentListGradeLevelFragment);
        }

        /// <summary>
        /// Highlights only the tab whose Id equals selectedTab and resets the other three. For
        /// example, with selectedTab = 1 the Tardy entry gets tabItems[1]'s colour and title, white
        /// text, and attendanceType "Tardy". Any failure here, such as tabItems not having been
        /// built, is logged, and attendanceType keeps its previous value.
        /// </summary>
        private void SetSelectedTab()
        {
            try
            {
                foreach (var item in tabItemsView)
                {
                    if (item.Id == selectedTab)
                    {
                        colorCode = tabItems[item.Id].ColorCodeString;

                        attendanceType = item.attendanceType;
                        typeLabel.Text = tabItems[item.Id].mTitle;
                        // The list-type caption is the list_type string resource formatted with
                        // the attendanceType name.
                        fragmentView.FindViewById<TextView>(Resource.Id.tvListType).Text = GetString(Resource.String.list_type, attendanceType);

                        item.view.SetBackgroundColor(tabItems[item.Id].ColorCode);
                        item.count.SetTextColor(new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorWhite)));
                        item.header.SetTextColor(new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorWhite)));
                    }
                    else
                    {
                        // Unselected tabs go back to the plain tab background with dark text. This
                        // undoes the highlight from the previous selection.
                        item.view.SetBackgroundColor(new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorTabWhite)));
                        item.count.SetTextColor(new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorBlackLight)));
                        item.header.SetTextColor(new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorBlackLight)));
                    }
                }
            }
            catch (Exception e)
            {
                Utils.LogException(RequireActivity(), e);
            }
        }



        private void Backbtn_Click(object sender, EventArgs e)
        {
            PopCurrentFragment();
        }


        /// <summary>
        /// Builds the four TabItemsView entries in the order 0 Absences, 1 Tardy, 2 Dismissals, 3
        /// Other. Their attendanceType strings come from the AttendanceType enum names, and every
        /// tab starts with the unselected background.
        /// </summary>
        private void InitTabsViews(View view)
        {
            try
            {
                tabItemsView = new List<TabItemsView>();

                absenceCount = view.FindViewById<TextView>(Resource.Id.absentCount);
                absenceHeader = view.FindViewById<TextView>(Resource.Id.absentHeader);
                absenceView = view.FindViewById<View>(Resource.Id.absentView);
                absenceView.SetBackgroundColor(new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorTabWhite)));
                tabItemsView.Add(new TabItemsView(absenceCount, absenceHeader, absenceView, 0, AttendanceType.Absences.ToString()));

                tardyCount = view.FindViewById<TextView>(Resource.Id.tardyCount);
                tardyHeader = view.FindViewById<TextView>(Resource.Id.tardyHeader);
                tardyView = view.FindViewById<View>(Resource.Id.tardyView);
                tardyView.SetBackgroundColor(new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorTabWhite)));
                tabItemsView.Add(new TabItemsView(tardyCount, tardyHeader, tardyView, 1, AttendanceType.Tardy.ToString()));

                dismissCount = view.FindViewById<TextView>(Resource.Id.dismissCount);
                dismissHeader = view.FindViewById<TextView>(Resource.Id.dismissHeader);
                dismissView = view.FindViewById<View>(Resource.Id.dismissView);
                dismissView.SetBackgroundColor(new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorTabWhite)));
                tabItemsView.Add(new TabItemsView(dismissCount, dismissHeader, dismissView, 2, AttendanceType.Dismissals.ToString()));

                otherCount = view.FindViewById<TextView>(Resource.Id.otherCount);
                otherHeader = view.FindViewById<TextView>(Resource.Id.otherHeader);
                otherView = view.FindViewById<View>(Resource.Id.otherView);
                otherView.SetBackgroundColor(new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorTabWhite)));
                tabItemsView.Add(new TabItemsView(otherCount, otherHeader, otherView, 3, AttendanceType.Other.ToString()));
            }
            catch (Exception e)
            {
                Utils.LogException(RequireActivity(), e);
            }
        }

        /// <summary>
        /// Builds tabItems in the same 0–3 order as the tabs, pairing each count argument with its
        /// title and colour resources. If the fragment has no arguments, tabItems is left unset.
        /// </summary>
        private void GetArguments()
        {
            if (Arguments != null)
            {
                tabItems = new List<DailyAttendanceHeaderModel>();
                tabItems.Add(new DailyAttendanceHeaderModel() { mCount = Arguments.GetString("absentCount"), mTitle = Resources.GetString(Resource.String.absent), ColorCode = new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorAbsent)), ColorCodeString = "#F07D7D" });
                tabItems.Add(new DailyAttendanceHeaderModel() { mCount = Arguments.GetString("tardyCount"), mTitle = Resources.GetString(Resource.String.tardy), ColorCode = new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorTardy)), ColorCodeString = "#EDD75B" });
                tabItems.Add(new DailyAttendanceHeaderModel() { mCount = Arguments.GetString("dismissalCount"), mTitle = Resources.GetString(Resource.String.dismissal), ColorCode = new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorDismissal)), ColorCodeString = "#FF9F2F" });
                tabItems.Add(new DailyAttendanceHeaderModel() { mCount = Arguments.GetString("otherCount"), mTitle = Resources.GetString(Resource.String.other), ColorCode = new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.colorOther)), ColorCodeString = "#BED1EA" });
            }
        }

        /// <summary>
        /// Retry reloads the current tab through the same path as a tab tap.
        /// </summary>
        public override void SetScreenListeners()
        {
            llReTry.Click += (s, e) => LoadNewData();
        }
    }
}
