/*
 * Lists the students whose ids were passed in when the fragment was created, as one variant of the
 * shared student-list base fragment. NewInstance stores a display count and an id string in the
 * arguments, and GetArguments copies them back into fields. GetStudentList sends the ids and the
 * user GUID to the view model. A non-empty reply fills the inherited RecyclerView, sets the result
 * line and shows the main panel; tapping a student opens that student's details fragment.
 */
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters.StudentList;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments.StudentStaffDetails;
using EvveVik.Entity.Common;
using EvveVik.Entity.Grades;

namespace EvveVik.Android.Fragments.StudentList
{
    public class StudentListByIdsFragment : StudentListBaseFragment
    {
        /// <summary>
        /// The count appears in the result message exactly as given; it is never compared with the
        /// number of students returned.
        /// </summary>
        string count;
        string studentIds;

        /// <summary>
        /// Both values go under the keys that GetArguments reads back; if one key changes without
        /// the other, that field stays null.
        /// </summary>
        public static StudentListByIdsFragment NewInstance(string count, string ids)
        {
            var fragment = new StudentListByIdsFragment();
            var bundle = new Bundle();
            bundle.PutString("studentCount", count);
            bundle.PutString("studentIds", ids);
            fragment.Arguments = bundle;

            return fragment;
        }

        public override void GetArguments()
        {
            if (Arguments != null)
            {
                count = Arguments.GetString("studentCount");
                studentIds = Arguments.GetString("studentIds");
            }
        }

        public override async Task GetStudentList()
        {

            // The id string is passed unchanged as IdList, with no splitting or checks here. There
            // is no try/catch, so an exception from the view model leaves this method to its
            // caller.
            StudentListByIds req = new StudentListByIds();
            StudentIds studentId = new StudentIds
            {
                IdList = studentIds
            };
            req.Ids = studentId;
            req.UserGuid = UserDetails.GetUserGuid();

            var studentResponse = await ViewModel.GetStudentListByIds(UserDetails.GetSchoolCode(), req);
            if (studentResponse.IsResponseSuccess)
            {
                Progress.Visibility = ViewStates.Gone;

                // A null or empty list shows the no-data view instead of the list.
                if (studentResponse.Response != null && studentResponse.Response.Count > 0)
                {
                    var adapter = new StudentListBaseAdapter<StudentBase>(RequireActivity(), studentResponse.Response, (item, viewHolder) =>
                    {
                        viewHolder.StudentName.Text = item.GetFullName();
                        viewHolder.StudentApId.Text = item.GetAPIdSubTitle();
                        viewHolder.StudentImg.Background = BaseActivity.GetTextRoundDrawable(item.GetIntials());
                    }, UserDetails.GetSchoolCode());

                    // Removing the handler before adding it keeps Adapter_ItemClick subscribed
                    // only once on this adapter.
                    adapter.ItemClick -= Adapter_ItemClick;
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

        private void Adapter_ItemClick(object sender, StudentBase item)
        {
            ((HomeActivity)RequireActivity()).UpdateSelectedTab(Resource.Id.menu_dashboard);

            // Opens details for the tapped student, passing the id, initials, AP id and full name
            // taken from the item.
            var staffDetailsFragment = StudentStaffDetailsFragment.NewInstance(1, item.Id, item.GetIntials(), item.GetAPID(), item.GetFullName());
            GotoNextReplaceFragment(staffDetailsFragment);
        }
        public override string PrepareResulMessage()
        {
            var prepareMessage = new System.Text.StringBuilder();
            try
            {
                // A count of "12" gives "12 student(s)". A null count appends nothing, which gives
                // " student(s)".
                prepareMessage.Append(count);
                prepareMessage.Append(" ");
                prepareMessage.Append("student(s)");
            }
            catch (System.Exception exception)
            {
                Utils.LogException(RequireActivity(), exception);
            }
            return prepareMessage.ToString();
        }

        public override void SetScreenTitle()
        {
            ScreenTitle.Text = GetString(Resource.String.top_absences_list_title);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
