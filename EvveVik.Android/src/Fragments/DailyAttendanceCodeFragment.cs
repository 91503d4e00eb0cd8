/*
 * Shows attendance details for one date and attendance type, fetched for the school and user saved
 * in shared preferences. NewInstance packs the date, type and color into the arguments bundle, and
 * OnViewCreated reads them back, binds the views, hooks up the retry button and starts the load.
 * The load checks connectivity, asks the view model for data, then shows the progress, list,
 * no-data or retry panel depending on the result. Tapping a row opens a grade-level student list
 * for it, and the page adapter can call Update to reload the list for a new date.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments.StudentList;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using Application = Android.App.Application;

namespace EvveVik.Android.Fragments
{
    public class DailyAttendanceCodeFragment : BaseFragment, Adapters.PageAdapter.IUpdateDailyFragmentListener
    {
        /// <summary>
        /// Bundle keys written by NewInstance and read by GetArguments; ATTENDANCETYPE and
        /// ATTENDANCE_TYPE hold the same string, so either key reads the same entry.
        /// </summary>
        public const string DATE = "date";
        public const string ATTENDANCETYPE = "attendanceType";
        public const string COLORCODE = "colorCode";
        public const string ATTENDANCE_COUNT = "attendanceCount";
        public const string ATTENDANCE_TYPE = "attendanceType";
        public const string ATTENDANCE_DATE = "attendanceDate";
        public const string ATTANDANCE_APGRADELEVEL_ID = "ApGradeLevelId";
        public const string ATTANDANCE_GRADELEVEL_NAME = "GradeLevelName";

        private RecyclerView recyclerView;
        private RelativeLayout llMain;
        private LinearLayout llProgress, llNoData;
        private LinearLayout llReTry;
        private DailyAttendanceViewModel viewModel;
        private ISharedPreferences prefs;
        private string date;
        private string attendanceType;
        private string colorCode;

        /// <summary>
        /// The enum is stored as its ToString text, so this fragment only ever handles the type as
        /// a string, both for the header and for the request.
        /// </summary>
        public static DailyAttendanceCodeFragment NewInstance(string date, AttendanceType attendanceType, string colorCode)
        {
            var fragment = new DailyAttendanceCodeFragment();
            var bundle = new Bundle();
            bundle.PutString(DATE, date);
            bundle.PutString(ATTENDANCETYPE, attendanceType.ToString());
            bundle.PutString(COLORCODE, colorCode);
            fragment.Arguments = bundle;
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_daily_code, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // The fragment itself is the ViewModelProvider owner, so the view model is scoped to
            // this fragment.
            viewModel = new ViewModelProvider(this).Get(Java.Lang.Class.FromType(typeof(DailyAttendanceViewModel))) as DailyAttendanceViewModel;
            prefs = Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);
            // The order matters: the arguments must be read before InitViews writes attendanceType
            // into the header and no-data note, and the views must exist before SetListener and
            // CheckForAPICondition use them.
            GetArguments();
            InitViews(view);
            SetListener(view);
            CheckForAPICondition();
        }

        void SetListener(View view)
        {
            // Retry hides every panel and then reruns the whole connectivity check and request.
            view.FindViewById<TextView>(Resource.Id.tvRetry).Click += delegate
            {
                llProgress.Visibility = ViewStates.Gone;
                llMain.Visibility = ViewStates.Gone;
                llNoData.Visibility = ViewStates.Gone;
                llProgress.Visibility = ViewStates.Gone;
                llReTry.Visibility = ViewStates.Gone;
                CheckForAPICondition();
            };
        }

        /// <summary>
        /// Only the connected path shows the progress panel. When offline it shows a network
        /// message and leaves the other panels as they were.
        /// </summary>
        private async Task CheckForAPICondition()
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

        private async Task GetDashboardStudentAttendace()
        {
            try
            {
                // The school code and user GUID come from shared preferences, and an empty string
                // is passed when a key is absent.
                var managerResult = await viewModel.GetDashboardStudentAttendace(prefs.GetString("schoolCode", ""), prefs.GetString("UserGuID", ""), date, attendanceType);

                // There are three outcomes: success, which shows the list or the no-data panel,
                // unauthorized, which shows retry plus an alert, and any other failure, which
                // shows retry only.
                if (managerResult.IsResponseSuccess)
                {
                    llProgress.Visibility = ViewStates.Gone;
                    // A null or empty Details list counts as no data. For example, Count 0 shows
                    // the no-data panel, whose text InitViews set from the attendance type.
                    if (managerResult.Response.Details != null && managerResult.Response.Details.Count > 0)
                    {
                        llNoData.Visibility = ViewStates.Gone;
                        llMain.Visibility = ViewStates.Visible;
                        // Each successful load builds a new adapter, replacing any earlier one,
                        // and attaches the row-click handler to it.
                        var adapter = new DailyAttendanceAdapter(RequireActivity(), managerResult.Response.Details, colorCode);
                        adapter.ItemClick += DailyAttendanceAdapter_ItemClick;
                        recyclerView.SetAdapter(adapter);
                    }
                    else
                    {
                        llMain.Visibility = ViewStates.Gone;
                        llNoData.Visibility = ViewStates.Visible;
                    }
                }
                else if (managerResult.IsUnauthorized)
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
                    llMain.Visibility = ViewStates.Gone;
                    llNoData.Visibility = ViewStates.Gone;
                    llProgress.Visibility = ViewStates.Gone;
                    llReTry.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                llProgress.Visibility = ViewStates.Gone;
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// The row's count is passed as a string together with this fragment's current date and
        /// type, so a date changed by Update carries over to the next screen.
        /// </summary>
        private void DailyAttendanceAdapter_ItemClick(object sender, DashboardAttendanceDetailsDto item)
        {
            StudentListGradeLevelFragment fragment = StudentListGradeLevelFragment.NewInstance(item.AttCount.ToString(), date, attendanceType, item.ApGradeLevelId, item.GradeLevelName);
            GotoNextFragment(fragment);
        }

        private void GetArguments()
        {
            // When Arguments is null, date, attendanceType and colorCode stay null.
            if (Arguments != null)
            {
                date = Arguments.GetString(DATE);
                attendanceType = Arguments.GetString(ATTENDANCETYPE);
                colorCode = Arguments.GetString(COLORCODE);
            }
        }

        private void InitViews(View view)
        {
            view.FindViewById<TextView>(Resource.Id.header).Text = attendanceType;
            llMain = view.FindViewById<RelativeLayout>(Resource.Id.mainLayout);
            llMain.Visibility = ViewStates.Gone;
            llProgress = view.FindViewById<LinearLayout>(Resource.Id.llProgress);
            llProgress.Visibility = ViewStates.Gone;
            llNoData = view.FindViewById<LinearLayout>(Resource.Id.llNoDataFound);
            llNoData.Visibility = ViewStates.Gone;
            llReTry = view.FindViewById<LinearLayout>(Resource.Id.llTryAgain);
            llReTry.Visibility = ViewStates.Gone;
            // The no-data note formats the noDataFoundTitle string with the attendance type.
            view.FindViewById<TextView>(Resource.Id.tvButtonNote).Text = GetString(Resource.String.noDataFoundTitle, attendanceType);
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(Activity);
            recyclerView.SetLayoutManager(linearLayoutManager);
        }

        /// <summary>
        /// This is called through IUpdateDailyFragmentListener, and a false isUpdate does nothing.
        /// Otherwise it swaps in the new date, hides the result panels and reloads.
        /// CheckForAPICondition shows progress again when the device is online.
        /// </summary>
        public void Update(bool isUpdate, string _date)
        {
            if (isUpdate)
            {
                date = _date;
                llMain.Visibility = ViewStates.Gone;
                llNoData.Visibility = ViewStates.Gone;
                llReTry.Visibility = ViewStates.Gone;
                CheckForAPICondition();
            }
        }
    }
}
