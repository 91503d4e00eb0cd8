/*
 * Shows the students recorded under one attendance type for one grade level on one date, as a
 * concrete StudentListBaseActivity. GetArguments stores the intent extras in fields, and
 * GetStudentList later passes the date, type and grade level id, with the school code and user
 * GUID from Prefs, to the view model's attendance query. A non-empty result fills the recycler
 * view and the summary line built by PrepareResulMessage, an empty one shows the no-data view, and
 * a failure shows either the unauthorized alert or the error view. Tapping a student opens
 * StudentAndStaffDetailsActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using EvveVik.Android.Adapters.StudentList;
using EvveVik.Android.Activities.StudentList;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using AndroidX.AppCompat.App;
using Java.Lang;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "AttendenceGradeLevelActivity", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AttendanceGradeLevelActivity : StudentListBaseActivity
    {
        /// <summary>
        /// These fields are filled from intent extras in GetArguments; when the intent carries no
        /// extras the strings stay null and the grade level id stays 0, which is also its default
        /// when only that key is missing.
        /// </summary>
        string date;
        string gradeCount;
        string attenadanceType;
        string gradeLevelName;
        int apGradeLevelId;
        public override void GetArguments()
        {
            if (Intent.Extras != null)
            {
                date = Intent.GetStringExtra("attendanceDate");
                attenadanceType = Intent.GetStringExtra("attendanceType");
                gradeCount = Intent.GetStringExtra("attendanceCount");
                gradeLevelName = Intent.GetStringExtra("GradeLevelName");
                apGradeLevelId = Intent.GetIntExtra("ApGradeLevelId", 0);
            }
        }

        public override async Task GetStudentList()
        {
            var data = await ViewModel.GetAttendanceStudentList(
                Prefs.GetString(StudentList.StudentListBaseActivity.KEY_SCHOOLCODE, ""),
                Prefs.GetString(StudentList.StudentListBaseActivity.KEY_USERGUID, ""), date,attenadanceType, apGradeLevelId);
            // Progress is hidden on success and in the unauthorized branch; the other error branch
            // hands over to ErrorView instead.
            if (data.IsResponseSuccess)
            {
                Progress.Visibility = global::Android.Views.ViewStates.Gone;
                // A null or empty list is treated as no data, not as an error.
                if (data.Response != null && data.Response.Count > 0)
                {

                    var mAdapter = new StudentListBaseAdapter<DailyAttendanceStudent>(
                        this, data.Response,
                        (item, viewHolder) =>
                        {
                            viewHolder.StudentName.Text = item.GetFullName();
                            viewHolder.StudentApId.Text = item.GetAPIdSubTitle();
                            viewHolder.StudentInit.Text = item.GetIntials();
                        },
                        Prefs.GetString(StudentList.StudentListBaseActivity.KEY_SCHOOLCODE, ""));
                    // A new adapter is built on every load, so this single subscription gives each
                    // adapter one click handler.
                    mAdapter.ItemClick += new EventHandler<DailyAttendanceStudent>(Adapter_ItemClick);
                    RecyclerView.SetAdapter(mAdapter);
                    // The summary text comes from the extras passed in (count, type, date), not
                    // from the number of rows returned.
                    Result.Text = this.PrepareResulMessage();
                    Main.Visibility = global::Android.Views.ViewStates.Visible;
                }
                else
                {
                    NoDataView();
                }
            }
            else
            {
                if (data.IsUnauthorized)
                {
                    Progress.Visibility = global::Android.Views.ViewStates.Gone;
                    Common.Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    ErrorView();
                    Common.Utils.LogDebug("TAG", "response Error");
                }
            }
        }

        private void Adapter_ItemClick(object sender, DailyAttendanceStudent item)
        {
            Intent intent = new Intent(this, typeof(StudentAndStaffDetailsActivity));
            // The detail screen is opened with the student page type, and the tapped student's id,
            // name, initials and AP id subtitle are passed as extras.
            intent.PutExtra("Page", (int)ManageGroupActivity.ViewType.STUDENTS);
            intent.PutExtra("id", item.Id);
            intent.PutExtra("name", item.Name);
            intent.PutExtra("init", item.Initials);
            intent.PutExtra("apId", item.GetAPIdSubTitle());
            StartActivity(intent);
        }
        public override string PrepareResulMessage()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            try
            {
                stringBuilder.Append(gradeCount.ToString());
                stringBuilder.Append(" ");

                // The comparison ignores case against the enum names; any other value, including
                // null, falls through to "Absences".
                if (string.Equals(attenadanceType, AttendanceType.Tardy.ToString(), System.StringComparison.OrdinalIgnoreCase))
                {
                    stringBuilder.Append("Tardy");
                }
                else if (string.Equals(attenadanceType, AttendanceType.Dismissals.ToString(), System.StringComparison.OrdinalIgnoreCase))
                {
                    stringBuilder.Append("Dismissals");
                }
                else if (string.Equals(attenadanceType, AttendanceType.Others.ToString(), System.StringComparison.OrdinalIgnoreCase))
                {
                    stringBuilder.Append("Other");
                }
                else
                {
                    stringBuilder.Append("Absences");
                }
                stringBuilder.Append(" ");
                stringBuilder.Append("on");
                stringBuilder.Append(" ");
                // The date must be in yyyy-MM-dd form and is shown as a three-letter month and a
                // two-digit day, so a count of 5 with type tardy reads "5 Tardy on " followed by
                // that short date.
                stringBuilder.Append(DateTime.ParseExact(date, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("MMM dd"));
            }
            catch (System.Exception ex)
            {
                // Any failure, such as a date in another format, is logged and the text built up
                // to that point is returned.
                Common.Utils.LogException(this, ex);
            }
            return stringBuilder.ToString();
        }

        public override void SetScreenTitle()
        {
            // The grade level name from the intent is formatted into the title resource.
            ScreenTitle.Text = this.GetString(Resource.String.attendance_grade_level_title, gradeLevelName);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

    }
}
