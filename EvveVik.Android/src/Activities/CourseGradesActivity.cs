/*
 * Shows one course section for a student: marking-period grades in a grid, then attendance counts
 * and comments. GetArgument copies the StudentGrade parcel and the student id from the intent into
 * the view model before InitViews reads them. GetCourceGrade then loads the course grades, and
 * ProgressCourseGrade fills the three lists. Pull-to-refresh and the error popup's retry call
 * GetCourceGrade again, and tapping a grade opens CourseMPDetailsActivity with the whole grade
 * list and the tapped position.
 */
using Android.App;
using Android.OS;
using System;
using Android.Widget;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Exception = System.Exception;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using AndroidX.Lifecycle;
using EvveVik.Android.Adapters;
using Android.Content;
using EvveVik.Android.Models.Parcelables;
using System.Collections.Generic;
using EvveVik.Entity.Grades;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Entity;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "CourseGradesActivity", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class CourseGradesActivity:BaseActivity
    {
        /// <summary>
        /// Intent keys read by GetArgument here and also sent on to CourseMPDetailsActivity in
        /// CourceGradeAdapter_ItemClick.
        /// </summary>
        public const string STUDENT_GRADE = "StudentGrade";
        public const string STUDENT_ID = "StudentId";
        private RecyclerView recyclerViewCourse;
        private RecyclerView recyclerViewAttendance;
        private RecyclerView recyclerViewComment;
        private int studentId;
        /// <summary>
        /// Holds StudentGrade and the loaded CourseGrade; it is obtained from ViewModelProvider, so
        /// it is scoped to this activity.
        /// </summary>
        private GradesViewModel viewModel;
        private LinearLayout llMain;
        private SwipeRefreshLayout swipeRefreshLayout;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activityCourseGrades);
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(GradesViewModel))) as GradesViewModel;
                // GetArgument must run before InitViews, which reads viewModel.StudentGrade for
                // the header texts.
                GetArgument();
                InitViews();
                SetListener();
                // Started without awaiting; the content stays hidden until the first successful
                // load.
                GetCourceGrade();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void InitViews()
        {
            FindViewById<TextView>(Resource.Id.tvCourse).Text = viewModel.StudentGrade.Course;
            FindViewById<TextView>(Resource.Id.tvSection).Text = viewModel.StudentGrade.SectionName;
            FindViewById<TextView>(Resource.Id.tvTeacher).Text = viewModel.StudentGrade.TeacherName;
            recyclerViewCourse = FindViewById<RecyclerView>(Resource.Id.recylerViewCourse);

            DisplayMetrics displayMetrics = Resources.DisplayMetrics;
            // Column count is one column per 83 dp after 16 dp are taken off, using integer
            // division. For example, a 360 dp wide screen gives (360-16)/83 = 4 columns, 411 dp
            // also gives 4, and 432 dp gives 5.
            int dpWidth = ConvertPixelsToDp(displayMetrics.WidthPixels);
            int spanCount = ((dpWidth-16) / 83);

            RecyclerView.LayoutManager mLayoutManager = new GridLayoutManager(this, spanCount);
            recyclerViewCourse.SetLayoutManager(mLayoutManager);

            recyclerViewAttendance = FindViewById<RecyclerView>(Resource.Id.recylerViewAttendance);
            recyclerViewAttendance.SetLayoutManager(new LinearLayoutManager(this));

            recyclerViewComment = FindViewById<RecyclerView>(Resource.Id.recylerViewComment);
            recyclerViewComment.SetLayoutManager(new LinearLayoutManager(this));

            llMain = FindViewById<LinearLayout>(Resource.Id.llContent);
            // Hidden until ProgressCourseGrade runs after a successful load.
            llMain.Visibility = global::Android.Views.ViewStates.Gone;

            swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            swipeRefreshLayout.SetColorSchemeResources(new[] { Resource.Color.primary});
            swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.white);
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // Keeps the spinner on during the reload; every branch of GetCourceGrade turns it off.
            swipeRefreshLayout.Refreshing = true;
            GetCourceGrade();
        }

        /// <summary>
        /// Each outcome stops the refresh spinner. Success stores the response in the view model
        /// before filling the views, unauthorized shows the unauthorized alert, and any other
        /// failure offers a retry that calls this method again.
        /// </summary>
        public async System.Threading.Tasks.Task GetCourceGrade()
        {
            if (IsInternetAvailable())
            {
                // Uses the stored school code, the student id from the intent and the section of
                // the selected grade.
                var response = await viewModel.GetCourseGrades(UserDetails.GetSchoolCode(), studentId,viewModel.StudentGrade.SectionId);
                if(response.IsResponseSuccess)
                {
                    viewModel.CourseGrade = response.Response;
                    swipeRefreshLayout.Refreshing = false;
                    ProgressCourseGrade();
                }
                else if(response.IsUnauthorized)
                {
                    swipeRefreshLayout.Refreshing = false;
                    Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    swipeRefreshLayout.Refreshing = false;
                    Utils.ShowErrorRetryPopup(this, ()=> {
                        GetCourceGrade();
                    }, this.GetString(Resource.String.globError));
                }
                
            }
            else
            {
                swipeRefreshLayout.Refreshing = false;
                Utils.NetworkMessage(this);
            }
        }

        /// <summary>
        /// Shows the content, then either the grade grid or, when there are no marking-period
        /// grades, the in-progress text in place of the grades heading. Attendance and comments are
        /// filled either way.
        /// </summary>
        private void ProgressCourseGrade()
        {
            llMain.Visibility = global::Android.Views.ViewStates.Visible;

            if (viewModel.CourseGrade.MpGrades!=null && viewModel.CourseGrade.MpGrades.Count > 0)
            {
                var mAdapter = new CourseGradesGridAdapter(this, viewModel.CourseGrade.MpGrades);
                mAdapter.ItemClick += CourceGradeAdapter_ItemClick;
                recyclerViewCourse.SetAdapter(mAdapter);
            }
            else
            {
                FindViewById<TextView>(Resource.Id.tvInProgress).Visibility = global::Android.Views.ViewStates.Visible;
                FindViewById<TextView>(Resource.Id.tvGradesReport).Visibility = global::Android.Views.ViewStates.Gone;
            }

            SetAttendance(viewModel.CourseGrade.SectionAttendance);

            SetComment(viewModel.CourseGrade.Comments);

        }

        /// <summary>
        /// Sends the whole grade list as parcelables together with the tapped position, so the
        /// detail screen can open on that period. The student grade and id go along under the
        /// shared keys.
        /// </summary>
        private void CourceGradeAdapter_ItemClick(object sender, int position)
        {
            var intent = new Intent(this,typeof(CourseMPDetailsActivity));
            intent.PutParcelableArrayListExtra("mpdetailsList", viewModel.GetMPDetailParcebleList(viewModel.CourseGrade.MpGrades));
            intent.PutExtra("mpdetailsSelected", position);
            var studentGradeParceble = new StudentGradeParceble()
            {
                StudentGrade = viewModel.StudentGrade
            };
            intent.PutExtra(STUDENT_GRADE, studentGradeParceble);
            intent.PutExtra(STUDENT_ID, studentId);
            StartActivity(intent);
        }

        /// <summary>
        /// Null or empty comments hide the list and show the no-comments view instead.
        /// </summary>
        private void SetComment(List<Comment> Comments)
        {
            if (Comments!=null && Comments.Count>0)
            {
                var mAdapter = new GenericAdapter<Comment, GradesKeyPairValueViewHolder>(Comments, (Comment item, GradesKeyPairValueViewHolder viewHolder, int position) => {
                    viewHolder.Key.Text = item.Name;
                    // Adding an empty string turns the value into text, and a null value becomes
                    // an empty string.
                    viewHolder.Value.Text= item.Value+"";
                    // Hides the divider under the last row: with 3 comments, position 2 gives 3 ==
                    // 3, so the divider is gone. Rows are recycled, so the else branch turns the
                    // divider back on for the others.
                    if (Comments.Count==position+1)
                    {
                        viewHolder.Divider.Visibility = global::Android.Views.ViewStates.Gone;
                    }
                    else
                    {
                        viewHolder.Divider.Visibility = global::Android.Views.ViewStates.Visible;
                    }
                }, Resource.Layout.item_key_pair_value);
                recyclerViewComment.SetAdapter(mAdapter);
            }
            else
            {
                recyclerViewComment.Visibility = global::Android.Views.ViewStates.Gone;
                FindViewById<LinearLayout>(Resource.Id.llNoComments).Visibility = global::Android.Views.ViewStates.Visible;
            }
        }

        /// <summary>
        /// Uses the same row layout and last-row divider rule as SetComment, with the attendance
        /// code description as key and its count as value. A null or empty list shows the
        /// no-attendance view.
        /// </summary>
        private void SetAttendance(List<SectionAttendance> SectionAttendanceList)
        {
            if (SectionAttendanceList!=null && SectionAttendanceList.Count>0)
            {
                var mAdapter = new GenericAdapter<SectionAttendance, GradesKeyPairValueViewHolder>(SectionAttendanceList, (SectionAttendance item, GradesKeyPairValueViewHolder viewHolder, int position) => {
                    viewHolder.Key.Text = item.AttendanceCodeDescription;
                    viewHolder.Value.Text = item.Count + "";
                    if (SectionAttendanceList.Count == position + 1)
                    {
                        viewHolder.Divider.Visibility = global::Android.Views.ViewStates.Gone;
                    }
                    else
                    {
                        viewHolder.Divider.Visibility = global::Android.Views.ViewStates.Visible;
                    }
                }, Resource.Layout.item_key_pair_value);

                recyclerViewAttendance.SetAdapter(mAdapter);
            }
            else
            {
                recyclerViewAttendance.Visibility = global::Android.Views.ViewStates.Gone;
                FindViewById<LinearLayout>(Resource.Id.llNoAttendences).Visibility = global::Android.Views.ViewStates.Visible;
            }
        }

        private void SetListener()
        {
            FindViewById<ImageView>(Resource.Id.toolbar_back).Click += (sender, arg) => {
                OnBackPressed();
            };
        }

        private void GetArgument()
        {
            // studentId falls back to 0 when the extra is missing.
            if (Intent!=null)
            {
                var studentGradeParceble = (StudentGradeParceble)Intent.GetParcelableExtra(STUDENT_GRADE);
                viewModel.StudentGrade = studentGradeParceble.StudentGrade;
                studentId =Intent.GetIntExtra(STUDENT_ID,0);
            }
        }
    }
}
