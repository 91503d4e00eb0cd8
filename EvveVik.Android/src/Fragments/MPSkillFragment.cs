/*
 * Shows the skill grades of one marking period for a student and section as a list, with a
 * pull-to-refresh gesture. NewInstance stores the three ids in the fragment arguments, and
 * OnViewCreated reads them back, finds the views and starts the first load. GetMPDetails fetches
 * the details through a GradesViewModel scoped to this fragment and settles the spinner, refresh
 * indicator and error popups. ProcessMpDetails then either shows the empty-data layout or binds
 * each SkillGrade to a row. A refresh hides the list and reruns the same load.
 */
using System;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Grades;

namespace EvveVik.Android.Fragments
{
    public class MPSkillFragment : BaseFragment
    {
        /// <summary>
        /// Argument key whose value GetArguments stores as studentId.
        /// </summary>
        public const string ID = "id";
        public const string SECTIOIN_ID = "sectionId";
        public const string MP_ID = "mpId";

        private int studentId;
        private int sectionId;
        private int mpId;

        private RecyclerView recyclerView;
        private global::Android.Widget.LinearLayout noData;
        private global::Android.Widget.LinearLayout progressbar;

        GradesViewModel viewModel;
        SwipeRefreshLayout swipeRefreshLayout;


        /// <summary>
        /// Factory that packs the three ids into the argument bundle, so GetArguments can read them
        /// back once the view exists.
        /// </summary>
        public static MPSkillFragment NewInstance(int id, int sectionId, int mpId)
        {
            var fragment = new MPSkillFragment();
            Bundle bundle = new Bundle();
            bundle.PutInt(ID, id);
            bundle.PutInt(SECTIOIN_ID, sectionId);
            bundle.PutInt(MP_ID, mpId);

            fragment.Arguments = bundle;
            return fragment;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The provider is keyed to this fragment, so the same GradesViewModel instance is
            // returned each time the view is recreated while the fragment lives.
            viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(RequireActivity().Application)).Get(Java.Lang.Class.FromType(typeof(GradesViewModel))) as GradesViewModel;

            return inflater.Inflate(Resource.Layout.mp_skill_layout, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Order matters: the ids and views must be set before GetMPDetails, which reads both.
            GetArguments();
            InitView(view);

            GetMPDetails();
        }

        private void GetArguments()
        {
            // With no arguments the three ids keep their default of 0.
            if (Arguments != null)
            {
                studentId = Arguments.GetInt(ID);
                sectionId = Arguments.GetInt(SECTIOIN_ID);
                mpId = Arguments.GetInt(MP_ID);
            }
        }


        /// <summary>
        /// Checks connectivity first; without it only the refresh indicator is stopped and a
        /// network message is shown.
        /// </summary>
        private async System.Threading.Tasks.Task GetMPDetails()
        {
            if (IsInternetAvailable())
            {
                progressbar.Visibility = ViewStates.Visible;
                // All three ids are sent together with the school code of the signed-in user.
                var mpDetailsResponse = await viewModel.GetMPDetails(UserDetails.GetSchoolCode(), studentId, sectionId, mpId);

                if (mpDetailsResponse.IsResponseSuccess)
                {
                    swipeRefreshLayout.Refreshing = false;
                    progressbar.Visibility = ViewStates.Gone;
                    ProcessMpDetails(mpDetailsResponse);
                }
                else if (mpDetailsResponse.IsUnauthorized)
                {
                    swipeRefreshLayout.Refreshing = false;
                    Utils.UnAuthorizedAlert(RequireActivity());
                }
                else
                {
                    swipeRefreshLayout.Refreshing = false;
                    progressbar.Visibility = ViewStates.Gone;
                    // Retry reruns the whole load, including the connectivity check.
                    Utils.ShowErrorRetryPopup(RequireActivity(), () =>
                    {
                        GetMPDetails();
                    }, GetString(Resource.String.retry_alert));
                }
            }
            else
            {
                swipeRefreshLayout.Refreshing = false;
                Utils.NetworkMessage(RequireActivity());
            }

        }

        private void ProcessMpDetails(BaseEntity<MPDetailResponse> mpDetailsResponse)
        {
            // A null list and an empty list are treated alike: the empty-data layout replaces the
            // list.
            if (mpDetailsResponse.Response.SkillGrades == null || mpDetailsResponse.Response.SkillGrades.Count == 0)
            {
                noData.Visibility = ViewStates.Visible;
                recyclerView.Visibility = ViewStates.Gone;
            }
            else
            {
                noData.Visibility = ViewStates.Gone;
                recyclerView.Visibility = ViewStates.Visible;
                // A new adapter is built on every successful load, so a refresh replaces the rows
                // rather than adding to them.
                var mpSkillsAdapter = new GenericAdapter<SkillGrade, CourseMPDetailsHolder>(mpDetailsResponse.Response.SkillGrades, (item, viewHolder, position) =>
                {
                    viewHolder.Description.Text = item.Description;
                    // The grade text comes from the item's GetGrade, not from a raw field.
                    viewHolder.Grades.Text = item.GetGrade();

                }, Resource.Layout.cell_course_mp_details);
                recyclerView.SetAdapter(mpSkillsAdapter);
            }
        }

        private void InitView(View view)
        {
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView1);
            recyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
            // Adds a divider line between the rows.
            ItemDecoreLine objAssignmetnItemDecorlineAdapter = new ItemDecoreLine(RequireActivity(), 0);
            recyclerView.AddItemDecoration(objAssignmetnItemDecorlineAdapter);


            progressbar = view.FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.llProgressBar);
            // Both overlays start hidden until a load result decides which one to show.
            progressbar.Visibility = ViewStates.Gone;

            noData = view.FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.nodata_layout);
            noData.Visibility = ViewStates.Gone;

            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.student_progress_swipe_container);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.colorPrimary);
            swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.color_white);
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        /// <summary>
        /// Runs when the user pulls down to refresh.
        /// </summary>
        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            swipeRefreshLayout.Refreshing = true;
            // The list is hidden during the reload; ProcessMpDetails shows it again if rows come
            // back.
            noData.Visibility = ViewStates.Visible;
            recyclerView.Visibility = ViewStates.Gone;

            // The returned task is not awaited, so the handler returns at once and the load
            // finishes later.
            GetMPDetails();
        }
    }
}
