/*
 * Base for screens that list students through an attendance grade-level view model, sharing one
 * layout and the panel switching around a load. OnViewCreated marks the dashboard tab in
 * HomeActivity, then calls the subclass's GetArguments, builds the views, calls SetScreenTitle,
 * wires up back and retry, and starts CheckForAPICondition. When online, that shows progress and
 * awaits the subclass's GetStudentList. Subclasses switch panels with NoDataView and ErrorView and
 * fill the list through the public view properties.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.ViewModels;
using EvveVik.Android.Common;
using EvveVik.Android.Activities;

namespace EvveVik.Android.Fragments
{
    public abstract class StudentListBaseFragment : BaseFragment
    {
        /// <summary>
        /// These are set in InitViews, so they are null until OnViewCreated reaches that call, and
        /// GetArguments runs before it.
        /// </summary>
        public LinearLayout Progress { get; set; }
        public LinearLayout Nodata { get; set; }
        public TextView Result { get; set; }
        public LinearLayout Main { get; set; }
        public LinearLayout Retry { get; set; }
        public AttendanceGradeLevelViewModel ViewModel { get; set; }
        public RecyclerView RecyclerView { get; set; }
        public TextView ScreenTitle { get; set; }

        View fragmentView;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_attendence_list, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            fragmentView = view;
            ViewModel = new ViewModelProvider(this).Get(Java.Lang.Class.FromType(typeof(AttendanceGradeLevelViewModel))) as AttendanceGradeLevelViewModel;
            ((HomeActivity)RequireActivity()).UpdateSelectedTab(Resource.Id.menu_dashboard);
            // GetArguments runs before the views are bound, and SetScreenTitle runs after, because
            // it needs ScreenTitle to have been found.
            GetArguments();
            InitViews();
            SetScreenTitle();
            SetListeners();
            CheckForAPICondition();
        }

        private void InitViews()
        {
            try
            {
                ScreenTitle = fragmentView.FindViewById<TextView>(Resource.Id.txtScreenTitle);
                Progress = fragmentView.FindViewById<LinearLayout>(Resource.Id.llProgress);
                Progress.Visibility = ViewStates.Gone;
                Nodata = fragmentView.FindViewById<LinearLayout>(Resource.Id.llNoDataFound);
                Nodata.Visibility = ViewStates.Gone;
                Result = fragmentView.FindViewById<TextView>(Resource.Id.tvTotalWorkdays);
                Main = fragmentView.FindViewById<LinearLayout>(Resource.Id.llMainWorkdayView);
                Main.Visibility = ViewStates.Gone;
                Retry = fragmentView.FindViewById<LinearLayout>(Resource.Id.llTryAgain);
                Retry.Visibility = ViewStates.Gone;
                LinearLayoutManager manager = new LinearLayoutManager(RequireActivity());
                RecyclerView = fragmentView.FindViewById<RecyclerView>(Resource.Id.recyclerView);
                // The divider takes its orientation from a default LinearLayoutManager, which is
                // vertical, matching the vertical manager set on the list.
                DividerItemDecoration divider = new DividerItemDecoration(RequireActivity(), manager.Orientation);
                RecyclerView.AddItemDecoration(divider);
                RecyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
            }
            catch (Exception ex)
            {
                Utils.LogException(Activity, ex);
            }
        }

        private void SetListeners()
        {
            try
            {
                fragmentView.FindViewById<LinearLayout>(Resource.Id.llHeaderBack).Click += delegate
                {
                    PopCurrentFragment();
                };
                // Retry hides every panel and calls GetStudentList directly, without the
                // connectivity check and progress panel that CheckForAPICondition adds.
                fragmentView.FindViewById<TextView>(Resource.Id.tvRetry).Click += delegate
                {
                    Main.Visibility = ViewStates.Gone;
                    Nodata.Visibility = ViewStates.Gone;
                    Progress.Visibility = ViewStates.Gone;
                    Retry.Visibility = ViewStates.Gone;
                    GetStudentList();
                };
            }
            catch (Exception ex)
            {
                Utils.LogException(Activity, ex);
            }
        }

        /// <summary>
        /// Progress is left untouched here, unlike in ErrorView, so a subclass calling this must
        /// hide the progress panel itself.
        /// </summary>
        public void NoDataView()
        {
            Main.Visibility = ViewStates.Gone;
            Nodata.Visibility = ViewStates.Visible;
            Retry.Visibility = ViewStates.Gone;
        }

        public void ErrorView()
        {
            Main.Visibility = ViewStates.Gone;
            Nodata.Visibility = ViewStates.Gone;
            Progress.Visibility = ViewStates.Gone;
            Retry.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// There is no try/catch here, so exceptions from GetStudentList reach the caller,
        /// including the unawaited call in OnViewCreated.
        /// </summary>
        public async Task CheckForAPICondition()
        {
            if (IsInternetAvailable())
            {
                Progress.Visibility = ViewStates.Visible;
                await GetStudentList();
            }
            else
            {
                Progress.Visibility = ViewStates.Gone;
                Utils.NetworkMessage(RequireActivity());
            }
        }

        /// <summary>
        /// Hooks for subclasses. GetArguments, SetScreenTitle and GetStudentList are called by this
        /// class at the points described above.
        /// </summary>
        public abstract void GetArguments();

        public abstract void SetScreenTitle();

        public abstract string PrepareResulMessage();

        public abstract Task GetStudentList();
    }
}
