/*
 * Lists the students of one grade level who had a given attendance type on a given date, built on
 * the shared student-list base fragment. NewInstance packs the count, date, type, grade level id
 * and name into the arguments, and GetArguments restores them into the fields that GetStudentList
 * sends to the view model. A non-empty reply fills the inherited RecyclerView and shows a one-line
 * summary built from the count, type and date; tapping a student opens that student's details. A
 * failed reply and an exception both end in the error view, while an unauthorized reply shows the
 * alert.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters.StudentList;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments.StudentStaffDetails;
using EvveVik.Entity;
using EvveVik.Entity.Common;
namespace EvveVik.Android.Fragments.StudentList
{
    public class StudentListGradeLevelFragment : StudentListBaseFragment
    {
        /// <summary>
        /// date must be in yyyy-MM-dd form for PrepareResulMessage, and the same string is sent to
        /// the request.
        /// </summary>
        string date;
        string gradeCount;
        string attenadanceType;
        string gradeLevelName;
        /// <summary>
        /// Read with Bundle.GetInt, which yields 0 when the key is missing.
        /// </summary>
        int apGradeLevelId;

        /// <summary>
        /// The keys here must match the ones read in GetArguments, or the fields stay at their
        /// defaults.
        /// </summary>
        public static StudentListGradeLevelFragment NewInstance(string attendanceCount, string date, string type, int apGradeLevelId, string gradeLevelName)
        {
            var fragment = new StudentListGradeLevelFragment();
            var bundle = new Bundle();
            bundle.PutString("attendanceDate", date);
            bundle.PutString("attendanceType", type);
            bundle.PutString("attendanceCount", attendanceCount);
            bundle.PutString("GradeLevelName", gradeLevelName);
            bundle.PutInt("ApGradeLevelId", apGradeLevelId);
            fragment.Arguments = bundle;

            return fragment;
        }

        public override async Task GetStudentList()
        {
            try
            {
                // All five query values come from the fields that GetArguments set.
                var studentResponse = await ViewModel.GetAttendanceStudentList(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), date, attenadanceType, apGradeLevelId);
                if (studentResponse.IsResponseSuccess)
                {
                    Progress.Visibility = ViewStates.Gone;

                    if (studentResponse.Response != null && studentResponse.Response.Count > 0)
                    {
                        var adapter = new StudentListBaseAdapter<DailyAttendanceStudent>(RequireActivity(), studentResponse.Response, (item, viewHolder) =>
                        {
                            viewHolder.StudentName.Text = item.GetFullName();
                            viewHolder.StudentApId.Text = item.GetAPIdSubTitle();
                            viewHolder.StudentImg.Background = BaseActivity.GetTextRoundDrawable(item.GetIntials());
                        }, UserDetails.GetSchoolCode());

                        // The handler is added to a new adapter on each load, so each adapter
                        // holds it once.
                        adapter.ItemClick += Adapter_ItemClick;

                        RecyclerView.SetAdapter(adapter);

                        Result.Text = PrepareResulMessage();

                        Main.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        NoDataView();
                    }

                }
                else if (studentResponse.IsUnauthorized)
                {
                    Progress.Visibility = ViewStates.Gone;

                    Utils.UnAuthorizedAlert(RequireActivity());
                }
                else
                {
                    ErrorView();
                    Utils.LogDebug("TAG", "response Error");
                }
            }
            catch (Exception exception)
            {
                // An exception is logged and the error view is shown, as for a failed response.
                Utils.LogException(Activity, exception);
                ErrorView();
            }
        }

        private void Adapter_ItemClick(object sender, DailyAttendanceStudent item)
        {
            ((HomeActivity)RequireActivity()).UpdateSelectedTab(Resource.Id.menu_dashboard);

            var staffDetailsFragment = StudentStaffDetailsFragment.NewInstance(1, item.Id, item.GetIntials(), item.GetAPID(), item.GetFullName());
            GotoNextReplaceFragment(staffDetailsFragment);
        }

        /// <summary>
        /// Builds the count, a type label, "on" and the date. For count "5", type "tardy" and a
        /// date on the 7th, the case-insensitive match gives "5 Tardy on", then the three-letter
        /// month and "07". Any other type, including null, reads as "Absences".
        /// </summary>
        public override string PrepareResulMessage()
        {
            var prepareMessage = new StringBuilder();
            try
            {
                // A null gradeCount throws here; the catch logs it and an empty message is
                // returned.
                prepareMessage.Append(gradeCount.ToString());
                prepareMessage.Append(" ");
                if (string.Equals(attenadanceType, AttendanceType.Tardy.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    prepareMessage.Append("Tardy");
                }
                else if (string.Equals(attenadanceType, AttendanceType.Dismissals.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    prepareMessage.Append("Dismissals");
                }
                else if (string.Equals(attenadanceType, AttendanceType.Other.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    prepareMessage.Append("Other");
                }
                else
                {
                    prepareMessage.Append("Absences");
                }
                prepareMessage.Append(" ");
                prepareMessage.Append("on");
                prepareMessage.Append(" ");
                // ParseExact accepts only yyyy-MM-dd. Any other form is logged, and the text built
                // so far, such as "5 Tardy on ", is returned. The month name follows the current
                // culture, because ToString is given none.
                prepareMessage.Append(DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("MMM dd"));
            }
            catch (Exception exception)
            {
                Utils.LogException(RequireActivity(), exception);
            }
            return prepareMessage.ToString();
        }

        public override void SetScreenTitle()
        {
            // The grade level name fills the placeholder in the absence_details_for string.
            ScreenTitle.Text = GetString(Resource.String.absence_details_for, gradeLevelName);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// When Arguments is null, every field keeps its default: null strings and an id of 0.
        /// </summary>
        public override void GetArguments()
        {
            if (Arguments != null)
            {
                date = Arguments.GetString("attendanceDate");
                attenadanceType = Arguments.GetString("attendanceType");
                gradeCount = Arguments.GetString("attendanceCount");
                gradeLevelName = Arguments.GetString("GradeLevelName");
                apGradeLevelId = Arguments.GetInt("ApGradeLevelId");
            }
        }
    }
}
