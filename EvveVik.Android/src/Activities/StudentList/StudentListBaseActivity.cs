/*
 * Base screen for a student list. OnCreate gets the shared AttendanceGradeLevelViewModel and the
 * private preference store. It then calls GetArguments, InitViews, SetScreenTitle, SetListeners
 * and CheckForAPICondition in that order. Subclasses supply the arguments, the title, the list
 * load and the result message. Four panels (progress, no data, main list and retry) start hidden
 * and are switched by NoDataView, ErrorView, the retry button and the load path.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android;
using EvveVik.Android.ViewModels;
using EvveVik.Entity.Common;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace EvveVik.Android.Activities.StudentList
{
    public abstract class StudentListBaseActivity : BaseActivity
    {
        public LinearLayout Progress { get; set; }
        public LinearLayout Nodata { get; set; }
        public TextView Result { get; set; }
        public LinearLayout Main { get; set; }
        public LinearLayout Retry { get; set; }
        public AttendanceGradeLevelViewModel ViewModel { get; set; }
        public ISharedPreferences Prefs { get; set; }
        public RecyclerView RecyclerView { get; set; }
        public TextView ScreenTitle { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_generic_student_list);
            ViewModel = new ViewModelProvider(this).Get(Java.Lang.Class.FromType(typeof(AttendanceGradeLevelViewModel))) as AttendanceGradeLevelViewModel;
            Prefs = global::Android.App.Application.Context.GetSharedPreferences(EvveVik.Android.Common.Constants.KEY_PREFERENCE, FileCreationMode.Private);
            // GetArguments runs before InitViews and SetScreenTitle, so a subclass can read its
            // intent extras first and use them to build the title.
            GetArguments();
            InitViews();
            SetScreenTitle();
            SetListeners();
            // This runs last because it touches Progress, which InitViews must already have found.
            // Its task is not awaited, so OnCreate returns while the load continues.
            CheckForAPICondition();

        }
        public abstract void GetArguments();

        void InitViews()
        {
            ScreenTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            // Each panel starts Gone; the load path and the subclass decide which one to reveal.
            Progress = FindViewById<LinearLayout>(Resource.Id.ll_progress);
            Progress.Visibility = ViewStates.Gone;
            Nodata = FindViewById<LinearLayout>(Resource.Id.ll_no_data);
            Nodata.Visibility = ViewStates.Gone;
            Result = FindViewById<TextView>(Resource.Id.txt_header_result);
            Main = FindViewById<LinearLayout>(Resource.Id.ll_attendanceGrade);
            Main.Visibility = ViewStates.Gone;
            Retry = FindViewById<LinearLayout>(Resource.Id.ll_nodata);
            Retry.Visibility = ViewStates.Gone;
            // This manager only supplies the orientation for the divider. The list itself gets its
            // own LinearLayoutManager below.
            LinearLayoutManager layoutManager = new LinearLayoutManager(this);

            RecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);

            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(this, layoutManager.Orientation);
            RecyclerView.AddItemDecoration(dividerItemDecoration);

            RecyclerView.SetLayoutManager(new LinearLayoutManager(this));

        }
        public abstract void SetScreenTitle();
        void SetListeners()
        {

            FindViewById<ImageView>(Resource.Id.imgBack).Click += delegate
            {
                Finish();


            };
            // Retry hides every panel, including the retry panel itself, before the subclass
            // reloads the list.
            FindViewById<TextView>(Resource.Id.btn_retry).Click += delegate
            {
                Main.Visibility = ViewStates.Gone;
                Nodata.Visibility = ViewStates.Gone;
                Progress.Visibility = ViewStates.Gone;
                Retry.Visibility = ViewStates.Gone;
                GetStudentList();
            };
        }
        /// <summary>
        /// Shows the empty-result panel and hides the list and retry panels; Progress is left as it
        /// is.
        /// </summary>
        public void NoDataView()
        {
            Main.Visibility = ViewStates.Gone;
            Nodata.Visibility = ViewStates.Visible;
            Retry.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Shows only the retry panel, so the user can start the load again through the retry
        /// button.
        /// </summary>
        public void ErrorView()
        {
            Main.Visibility = ViewStates.Gone;
            Nodata.Visibility = ViewStates.Gone;
            Progress.Visibility = ViewStates.Gone;
            Retry.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Offline, the spinner stays hidden, no load is attempted and only the network message
        /// appears. Online, the spinner is shown before the subclass load starts.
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
                Common.Utils.NetworkMessage(this);

            }
        }
        /// <summary>
        /// Subclasses fetch and show the list here. CheckForAPICondition and the retry button both
        /// call it.
        /// </summary>
        public abstract Task GetStudentList();
        public abstract string PrepareResulMessage();
    }
}
