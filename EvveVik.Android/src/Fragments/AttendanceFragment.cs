/*
 * Shows a student's or user's attendance summary: four counts, a date range and a list of
 * sections, fetched through a shared AttendanceViewModel. OnViewCreated reads the arguments and
 * preferences, binds the views and listeners, and then checks the "attendance" right; only a user
 * with that right triggers a load. A load is also started by pull-to-refresh and by a return from
 * the settings screen. Either the swipe spinner or the full-screen progress layout is used as the
 * loading indicator, and each result path stops whichever one was started.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Java.Lang;

namespace EvveVik.Android.Fragments
{
    public class AttendanceFragment : BaseFragment
    {
        /// <summary>
        /// Bundle keys written by NewInstance and read back in GetArguments.
        /// </summary>
        public const string ID = "id";
        public const string IS_STUDENT = "isStudent";
        public const int ACTIVITYREQUEST = 1004;
        /// <summary>
        /// Result extra from the settings activity; its presence alone triggers a reload in
        /// OnActivityResult.
        /// </summary>
        public const string IS_UPDATE_REQUIRE = "isUpdateRequire";
        public const string DATE_FORMATE = "MMM dd, yyyy";
        RecyclerView recyclerView;
        ISharedPreferences prefs;
        /// <summary>
        /// Extra telling AttendanceSettingsActivity which kind of setting to open: 1 for a student,
        /// 2 otherwise.
        /// </summary>
        public const string TYPE_SETTING = "settingType";

        private int id;
        private bool isStudent;
        private LinearLayout progressBar;
        private TextView date;
        private TextView absenceCount;
        private TextView tardyCount;
        private TextView dismissalCount;
        private TextView otherCount;
        private LinearLayout summary;
        private AttendanceViewModel viewModel;
        View fragmenView;
        LinearLayout llNodata;
        SwipeRefreshLayout swipeRefreshLayout;

        /// <summary>
        /// The id and student flag travel in the arguments bundle rather than the constructor, so
        /// GetArguments can read them back whenever the view is created.
        /// </summary>
        public static AttendanceFragment NewInstance(int id, bool isStudent)
        {
            AttendanceFragment fragment = new AttendanceFragment();
            Bundle bundle = new Bundle();
            bundle.PutInt(ID, id);
            bundle.PutBoolean(IS_STUDENT, isStudent);
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.attendance_layout, container, false);
        }

        /// <summary>
        /// The order matters: prefs must exist before GetArguments logs from it, isStudent must be
        /// read before InitViews picks the header text, fragmenView must be set by InitViews before
        /// SetListeners and CheckForRights use it, and the load starts last.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            prefs = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);
            // The view model is scoped to the host activity, so the fragment and any other user of
            // that activity share the same AttendanceResponse.
            viewModel = new ViewModelProvider(Activity, new ViewModelProvider.AndroidViewModelFactory(Activity.Application)).Get(Class.FromType(typeof(AttendanceViewModel))) as AttendanceViewModel;
            GetArguments();
            InitViews(view);
            SetListeners();
            CheckForRights();

        }

        /// <summary>
        /// Without the right, the permission layout replaces the summary, the edit button is
        /// hidden, and pull-to-refresh is both disabled and unsubscribed, so no request can be made
        /// from this screen.
        /// </summary>
        private void CheckForRights()
        {
            var hasRight = UserDetails.HasRights("attendance");
            Utils.LogDebug("TAG", hasRight.ToString()!);
            if (!hasRight)
            {
                fragmenView.FindViewById<LinearLayout>(Resource.Id.permissionLayout).Visibility = ViewStates.Visible;
                fragmenView.FindViewById<LinearLayout>(Resource.Id.llSummery).Visibility = ViewStates.Gone;
                progressBar.Visibility = ViewStates.Gone;
                llNodata.Visibility = ViewStates.Gone;
                fragmenView.FindViewById<ImageView>(Resource.Id.edit).Visibility = ViewStates.Gone;
                swipeRefreshLayout.Enabled = false;
                swipeRefreshLayout.Refresh -= SwipeRefreshLayout_Refresh;
                return;
            }
            GetStudentAttendance();
        }

        private void InitViews(View view)
        {
            fragmenView = view;
            summary = view.FindViewById<LinearLayout>(Resource.Id.llSummery);
            // Kept hidden until a successful response arrives.
            summary.Visibility = ViewStates.Gone;
            date = view.FindViewById<TextView>(Resource.Id.history_date);
            absenceCount = view.FindViewById<TextView>(Resource.Id.absences_count);
            tardyCount = view.FindViewById<TextView>(Resource.Id.tardies_count);
            dismissalCount = view.FindViewById<TextView>(Resource.Id.dismissals_count);
            otherCount = view.FindViewById<TextView>(Resource.Id.others_count);
            llNodata = view.FindViewById<LinearLayout>(Resource.Id.llNoData);
            llNodata.Visibility = ViewStates.Gone;
            TextView textLine = view.FindViewById<TextView>(Resource.Id.textLine);
            if (isStudent)
            {
                textLine.Text = GetString(Resource.String.attendanceSummeryDescription);
            }
            else
            {
                textLine.Text = GetString(Resource.String.yourattendnce);
            }

            progressBar = view.FindViewById<LinearLayout>(Resource.Id.progress_bar_layout);
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.attendance_recycler_view);
            RecyclerView.LayoutManager layoutManager = new LinearLayoutManager(Activity);
            recyclerView.SetLayoutManager(layoutManager);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.colorAccent);
            swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.theme_blue);
            // Subscribed here and removed again in CheckForRights when the user lacks the right.
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;

        }

        /// <summary>
        /// The list is cleared before fetching. Because Refreshing is already true,
        /// CallStudentAttendanceAPI leaves the progress layout hidden and uses the swipe spinner.
        /// </summary>
        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            swipeRefreshLayout.Refreshing = true;
            LoadEmptyData();
            GetStudentAttendance();
        }

        void GetStudentAttendance()
        {
            // When offline a message is shown and any spinner started by a swipe is stopped.
            if (Utils.IsConnected(RequireActivity()))
            {
                CallStudentAttendanceAPI();
            }
            else
            {
                swipeRefreshLayout.Refreshing = false;
                Utils.NetworkMessage(RequireActivity());
            }
        }
        /// <summary>
        /// Reads school code and user GUID from preferences, defaulting to empty strings. On
        /// success the response is stored on the view model before ProcessAttendanceResponse and
        /// SetAttendanceCounts read it back.
        /// </summary>
        private async Task CallStudentAttendanceAPI()
        {
            // Only one indicator is shown at a time: the swipe spinner if a refresh started this
            // call, otherwise the progress layout.
            if (!swipeRefreshLayout.Refreshing)
            {
                progressBar.Visibility = ViewStates.Visible;
            }
            var atendance = await viewModel.GetAttendace(prefs.GetString("schoolCode", "")!, prefs.GetString("UserGuID", "")!, id, isStudent);
            if (atendance.IsResponseSuccess)
            {
                viewModel.AttendanceResponse = atendance.Response!;
                if (swipeRefreshLayout.Refreshing)
                {
                    swipeRefreshLayout.Refreshing = false;
                }
                else
                {
                    progressBar.Visibility = ViewStates.Gone;
                }

                // The summary is shown even when AttendanceSummary is null; in that case only the
                // date is hidden and the counts keep their previous text.
                summary.Visibility = ViewStates.Visible;
                if (viewModel.AttendanceResponse.AttendanceSummary != null)
                {
                    StudentAttendanceDetails studentAttendance = viewModel.ProcessAttendanceResponse();
                    // An empty section list shows the no-data view over an empty adapter; otherwise
                    // the no-data view is hidden.
                    if (studentAttendance.AttendanceSection.Count == 0)
                    {
                        llNodata.Visibility = ViewStates.Visible;
                        // An empty adapter is still set so that rows from an earlier load are
                        // removed.
                        recyclerView.SetAdapter(new AttendanceAdapter(Activity, studentAttendance));
                    }
                    else
                    {
                        llNodata.Visibility = ViewStates.Gone;
                        recyclerView.SetAdapter(new AttendanceAdapter(Activity, studentAttendance));
                        // Restores the list after OnActivityResult has hidden it.
                        recyclerView.Visibility = ViewStates.Visible;
                    }
                    date.Visibility = ViewStates.Visible;
                    SetAttendanceCounts();
                }
                else
                {
                    swipeRefreshLayout.Refreshing = false;
                    date.Visibility = ViewStates.Gone;
                }

            }
            else if (atendance.IsUnauthorized)
            {
                swipeRefreshLayout.Refreshing = false;
                Utils.UnAuthorizedAlert(Activity);
            }
            else
            {
                swipeRefreshLayout.Refreshing = false;
                // A failed response shows the server's message, then clears the list and hides the
                // progress layout through LoadEmptyData.
                Utils.ServiceResponseAlert(Activity, atendance.ResponseMessage);
                LoadEmptyData();
            }
        }

        /// <summary>
        /// Must only run when AttendanceSummary is non-null, because each count is read from it
        /// directly.
        /// </summary>
        private void SetAttendanceCounts()
        {
            date.Text = viewModel.GetDateRange();
            absenceCount.Text = viewModel.AttendanceResponse.AttendanceSummary.AbsencesCount.ToString();
            tardyCount.Text = viewModel.AttendanceResponse.AttendanceSummary.TardyCount.ToString();
            dismissalCount.Text = viewModel.AttendanceResponse.AttendanceSummary.DismissalsCount.ToString();
            otherCount.Text = viewModel.AttendanceResponse.AttendanceSummary.OtherCount.ToString();
        }
        /// <summary>
        /// Replaces the list with an empty StudentAttendanceDetails. A failure while building the
        /// adapter is logged and not rethrown.
        /// </summary>
        private void LoadEmptyData()
        {
            progressBar.Visibility = ViewStates.Gone;
            try
            {
                recyclerView.SetAdapter(new AttendanceAdapter(Activity, new StudentAttendanceDetails()));
            }
            catch (System.Exception exception)
            {
                Utils.LogException(Activity, exception);
            }
        }

        private void SetListeners()
        {
            fragmenView.FindViewById<ImageView>(Resource.Id.edit).Click += (sender, e) =>
            {
                Intent intent = new Intent(Activity, typeof(AttendanceSettingsActivity));
                if (isStudent)
                {
                    intent.PutExtra(TYPE_SETTING, 1);
                }
                else { intent.PutExtra(TYPE_SETTING, 2); }

                // The request code lets OnActivityResult recognize the settings screen's result.
                StartActivityForResult(intent, ACTIVITYREQUEST);
            };
        }

        private void GetArguments()
        {
            if (Arguments != null)
            {
                id = Arguments.GetInt(ID);
                isStudent = Arguments.GetBoolean(IS_STUDENT);
                Utils.LogDebug("UserGuID", prefs.GetString("UserGuID", "")!);
                Utils.LogDebug("SchoolId", prefs.GetString("schoolCode", "")!);
                Utils.LogDebug("Id", id.ToString()!);
                Utils.LogDebug(IS_STUDENT, isStudent.ToString()!);
            }
        }

        /// <summary>
        /// Reloads whenever the settings result carries IS_UPDATE_REQUIRE, whatever its value and
        /// the result code. When the flag is true, the list is hidden until the reload's non-empty
        /// branch shows it again.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == ACTIVITYREQUEST && data != null && data.Extras != null && data.Extras.ContainsKey(IS_UPDATE_REQUIRE))
            {
                if (data.GetBooleanExtra(IS_UPDATE_REQUIRE, false))
                {
                    recyclerView.Visibility= ViewStates.Gone;
                }
                GetStudentAttendance();
            }
        }
    }
}
