using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Grades;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvveVik.Android.Fragments.Grades
{
    /// <summary>
    /// Shows one course's marking-period grades, attendance counts and comments for a student.
    /// Build it through NewInstance so the arguments bundle holds what GetArguments reads.
    /// </summary>
    public class CourseGradesFragment : BaseFragment
    {
        //Constant
        public const string STUDENT_GRADE = "StudentGrade";
        public const string STUDENT_ID = "StudentId";

        //Global Variable Declaration
        private int studentId;

        //Class Object Declaration
        private GradesViewModel viewModel;

        // UI Declarations
        private RecyclerView recyclerViewCourse, recyclerViewAttendance, recyclerViewComment;
        private LinearLayout llMain;
        private SwipeRefreshLayout swipeRefreshLayout;
        private View fragmentView;

        //Function To Get Instance of Student/Staff GradeBook Fragment
        public static CourseGradesFragment NewInstance(StudentGrade studentGrade, int studentId)
        {
            var fragment = new CourseGradesFragment();
            var arguments = new Bundle();
            // StudentGrade is wrapped in a parcelable so it can go into the arguments bundle and
            // be read back after the fragment is recreated.
            var studentGradeParceble = new StudentGradeParceble() { StudentGrade = studentGrade };
            arguments.PutParcelable(STUDENT_GRADE, studentGradeParceble);
            arguments.PutInt(STUDENT_ID, studentId);
            fragment.Arguments = arguments;
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.student_staff_gradebook_fragment_details, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            fragmentView = view;
            // The view model is scoped to this fragment, so CourseMPDetailsFragment gets its own
            // instance and fills it from its own arguments.
            viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(RequireActivity().Application)).Get(Java.Lang.Class.FromType(typeof(GradesViewModel))) as GradesViewModel;
            // Order matters: GetArguments sets StudentGrade and studentId, which InitView and
            // GetCourceGrade read.
            GetArguments();
            InitView(view);
            SetListener();
            // Not awaited; the UI is filled in when the response arrives.
            GetCourceGrade();
        }

        #region Local Functions
        // Get Fragment Arguments from bundle
        private void GetArguments()
        {
            if (Arguments != null)
            {
                // The cast holds because NewInstance stores a StudentGradeParceble under this key.
                var studentGradeParceble = (StudentGradeParceble)Arguments.GetParcelable(STUDENT_GRADE);
                viewModel.StudentGrade = studentGradeParceble.StudentGrade;
                studentId = Arguments.GetInt(STUDENT_ID);
            }
        }

        // UI Initialization function
        private void InitView(View view)
        {
            view.FindViewById<TextView>(Resource.Id.tvNavigationTitle).Text = GetString(Resource.String.navigation_title_grades);
            view.FindViewById<TextView>(Resource.Id.tvCourse).Text = viewModel.StudentGrade.Course;
            view.FindViewById<TextView>(Resource.Id.tvSection).Text = viewModel.StudentGrade.SectionName;
            view.FindViewById<TextView>(Resource.Id.tvTeacher).Text = viewModel.StudentGrade.TeacherName;
            recyclerViewCourse = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            var displayMetrics = Resources.DisplayMetrics;
            // Integer division, e.g. a 411 dp wide screen gives (411 - 16) / 83 = 4 columns. At
            // least 99 dp is needed for one column.
            int columns = (ConvertPixelsToDp(displayMetrics.WidthPixels) - 16) / 83;
            RecyclerView.LayoutManager layoutManager = new GridLayoutManager(RequireActivity(), columns);
            recyclerViewCourse.SetLayoutManager(layoutManager);

            recyclerViewAttendance = view.FindViewById<RecyclerView>(Resource.Id.recyclerView_Attendance);
            recyclerViewAttendance.SetLayoutManager(new LinearLayoutManager(RequireActivity()));

            recyclerViewComment = view.FindViewById<RecyclerView>(Resource.Id.recyclerView_Comment);
            recyclerViewComment.SetLayoutManager(new LinearLayoutManager(RequireActivity()));

            llMain = view.FindViewById<LinearLayout>(Resource.Id.llMain);
            // Hidden until a successful response reaches ProgressCourseGrade, so stale or empty
            // content is not shown while loading.
            llMain.Visibility = ViewStates.Gone;

            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeToRefresh);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.primary);
            swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.light);

            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        // To handle swipe to refresh
        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // Every branch of GetCourceGrade clears this flag again, so the spinner stops whatever
            // the outcome.
            swipeRefreshLayout.Refreshing = true;
            // Event handlers cannot await a Task, so the load runs unawaited.
            GetCourceGrade();
        }

        // Get Course Grade Api Call
        public async Task GetCourceGrade()
        {
            // When offline no request is made; only the network message is shown.
            if (IsInternetAvailable())
            {
                var result = await viewModel.GetCourseGrades(UserDetails.GetSchoolCode(), studentId, viewModel.StudentGrade.SectionId);
                if (result.IsResponseSuccess)
                {
                    // Removes an entry only when both Name and Grade are blank after trimming. An
                    // entry with just one filled field stays. Filtering happens before storing, so
                    // grid positions match the list later passed to the details screen.
                    result.Response.MpGrades.RemoveAll(x => string.IsNullOrEmpty(x.Name.Trim()) && string.IsNullOrEmpty(x.Grade.Trim()));
                    viewModel.CourseGrade = result.Response;
                    swipeRefreshLayout.Refreshing = false;
                    ProgressCourseGrade();
                }
                else if (result.IsUnauthorized)
                {
                    swipeRefreshLayout.Refreshing = false;
                    Common.Utils.UnAuthorizedAlert(RequireActivity());
                }
                else
                {
                    swipeRefreshLayout.Refreshing = false;
                    // Retry re-runs the whole request, including the connectivity check.
                    Common.Utils.ShowErrorRetryPopup(RequireActivity(), () =>
                    {
                        GetCourceGrade();
                    }, GetString(Resource.String.Error_loading));
                }
            }
            else
            {
                swipeRefreshLayout.Refreshing = false;
                Common.Utils.NetworkMessage(RequireActivity());
            }
        }

        // To Process CourseGrade response
        private void ProgressCourseGrade()
        {
            // The main layout is shown even with no grades, so the attendance and comment sections
            // below still appear.
            llMain.Visibility = ViewStates.Visible;
            if (viewModel.CourseGrade.MpGrades != null && viewModel.CourseGrade.MpGrades.Count > 0)
            {
                var adapter = new CourseGradesGridAdapter(RequireActivity(), viewModel.CourseGrade.MpGrades);
                adapter.ItemClick += CourceGradeAdapter_ItemClick;
                recyclerViewCourse.SetAdapter(adapter);
            }
            else
            {
                // With no grades the no-data label is shown and the error label is hidden.
                fragmentView.FindViewById<TextView>(Resource.Id.tvNoData).Visibility = ViewStates.Visible;
                fragmentView.FindViewById<TextView>(Resource.Id.tvError).Visibility = ViewStates.Gone;
            }
            // Attendance and comments are filled whether or not any grades were returned.
            SetAttendance(viewModel.CourseGrade.SectionAttendance);
            SetComment(viewModel.CourseGrade.Comments);
        }

        // To Set Comments
        private void SetComment(List<Comment> Comments)
        {
            if (Comments != null && Comments.Count > 0)
            {
                var commentAdapter = new GenericAdapter<Comment, Adapters.ViewHolders.GradesKeyPairValueViewHolder>(Comments, (item, viewHolder, position) =>
                 {
                     viewHolder.Key.Text = item.Name;
                     viewHolder.Value.Text = item.Value.ToString();
                     // The divider is hidden only under the last row.
                     if (Comments.Count == (position + 1))
                     {
                         viewHolder.Divider.Visibility = ViewStates.Gone;
                     }
                     else
                     {
                         viewHolder.Divider.Visibility = ViewStates.Visible;
                     }
                 }, Resource.Layout.student_staff_gradebook_key_pair_value_item);
                recyclerViewComment.SetAdapter(commentAdapter);
            }
            else
            {
                // With no comments the list is hidden and the llcomment layout is shown instead.
                recyclerViewComment.Visibility = ViewStates.Gone;
                fragmentView.FindViewById<LinearLayout>(Resource.Id.llcomment).Visibility = ViewStates.Visible;
            }
        }

        // To Set Attendance
        private void SetAttendance(List<SectionAttendance> SectionAttendanceList)
        {
            if (SectionAttendanceList != null && SectionAttendanceList.Count > 0)
            {
                var AttendanceAdapter = new GenericAdapter<SectionAttendance, Adapters.ViewHolders.GradesKeyPairValueViewHolder>(SectionAttendanceList, (item, viewHolder, position) =>
                {
                    viewHolder.Key.Text = item.AttendanceCodeDescription;
                    viewHolder.Value.Text = item.Count.ToString();
                    if (SectionAttendanceList.Count == (position + 1))
                    {
                        viewHolder.Divider.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        viewHolder.Divider.Visibility = ViewStates.Visible;
                    }
                }, Resource.Layout.student_staff_gradebook_key_pair_value_item);
                recyclerViewAttendance.SetAdapter(AttendanceAdapter);
            }
            else
            {
                // With no attendance rows the list is hidden and the llAttendance layout is shown
                // instead.
                recyclerViewAttendance.Visibility = ViewStates.Gone;
                fragmentView.FindViewById<LinearLayout>(Resource.Id.llAttendance).Visibility = ViewStates.Visible;
            }
        }

        // To handle Grade Cource item click listner
        private void CourceGradeAdapter_ItemClick(object sender, int position)
        {
            // position indexes the same filtered MpGrades list the grid adapter was built from, so
            // the full list and index are passed together.
            var gotoMpDetailsGradeFragment = CourseMPDetailsFragment.NewInstance(viewModel.CourseGrade.MpGrades, position, viewModel.StudentGrade, studentId);
            GotoNextFragment(gotoMpDetailsGradeFragment);
        }

        #endregion

        #region Listner Functions
        // To set Listener
        private void SetListener()
        {
            fragmentView.FindViewById<LinearLayout>(Resource.Id.llBack).Click += (s, e) =>
            {
                PopCurrentFragment();
            };
        }
        #endregion
    }
}
