/*
 * Lists the students whose ids arrive in an intent extra, as a concrete StudentListBaseActivity.
 * GetArguments stores the id string and a display count. GetStudentList wraps the ids and the
 * stored user GUID in a StudentListByIds request and sends it with the school code. A non-empty
 * response fills the recycler view and a summary line, an empty one shows the no-data view, and a
 * failure shows the unauthorized alert or the error view.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using EvveVik.Android.Adapters.StudentList;
using EvveVik.Android.Activities.StudentList;
using EvveVik.Entity.Common;
using EvveVik.Entity.Grades;
using AndroidX.AppCompat.App;
using Java.Lang;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "StudentList", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]

    public class StudentListByIdsActivity : StudentListBaseActivity
    {
        /// <summary>
        /// Both values come from the launching intent as strings and stay null when it has no
        /// extras; count is shown as given and is not checked against the number of students
        /// returned.
        /// </summary>
        string count;
        string studentIds;
        public override void GetArguments()
        {
            if (Intent.Extras != null)
            {
                count = Intent.GetStringExtra("studentCount");
                studentIds = Intent.GetStringExtra("studentIds");
            }
        }

        public override async Task GetStudentList()
        {
            // The id string goes into IdList unchanged, in whatever format the caller sent it.
            var request = new StudentListByIds
            {
                 Ids = new StudentIds{IdList=studentIds},
                UserGuid = Prefs.GetString(StudentList.StudentListBaseActivity.KEY_USERGUID, "")
            };

            var data = await ViewModel.GetStudentListByIds(
                Prefs.GetString(StudentList.StudentListBaseActivity.KEY_SCHOOLCODE, ""), request);
            // Progress is hidden on success and in the unauthorized branch; the other error branch
            // hands over to ErrorView.
            if (data.IsResponseSuccess)
            {
                Progress.Visibility = global::Android.Views.ViewStates.Gone;
                // A null or empty list is treated as no data, not as an error.
                if (data.Response != null && data.Response.Count > 0)
                {

                    var mAdapter = new StudentListBaseAdapter<StudentBase>(
                        this, data.Response,
                        (item, viewHolder) =>
                        {
                            viewHolder.StudentName.Text = item.GetFullName();
                            viewHolder.StudentApId.Text = item.GetAPIdSubTitle();
                            viewHolder.StudentInit.Text = item.GetIntials();
                        },
                        Prefs.GetString(StudentList.StudentListBaseActivity.KEY_SCHOOLCODE, ""));
                    // Removing the handler before adding it keeps a single subscription on this
                    // adapter.
                    mAdapter.ItemClick -= new EventHandler<StudentBase>(Adapter_ItemClick);
                    mAdapter.ItemClick += new EventHandler<StudentBase>(Adapter_ItemClick);
                    RecyclerView.SetAdapter(mAdapter);
                    // The summary uses the count from the intent, not the length of the response.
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

        private void Adapter_ItemClick(object sender, StudentBase item)
        {
        }
        public override string PrepareResulMessage()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            try
            {
                // Example: a count extra of "4" gives "4 student(s)"; a null count appends
                // nothing, giving " student(s)".
                stringBuilder.Append(count);
                stringBuilder.Append(" ");
                stringBuilder.Append("student(s)");

            }
            catch (System.Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
            return stringBuilder.ToString();
        }

        public override void SetScreenTitle()
        {
            // The title is a fixed resource and takes no values from the intent.
            ScreenTitle.Text = this.GetString(Resource.String.taking_attendance_title);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
