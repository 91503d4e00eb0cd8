/*
 * Shows a student's list of course grades and a GPA overview dialog, both loaded through an
 * activity-scoped GradesViewModel. After the "reportCards" right is confirmed, GetStudentGrades
 * fills the list, and tapping a grade opens CourseGradesFragment for that course. The averages
 * panel opens a dialog that fetches GPA data. GetGradeGPAList stores that data on the view model,
 * and SetAdapterGAP then splits it into adjustment, simple and credit lists. Pull-to-refresh, an
 * error retry popup and a settings screen that returns IS_UPDATE all lead back to
 * GetStudentGrades.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Grades;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Java.Lang;

namespace EvveVik.Android.Fragments
{
    public class GradesFragment : BaseFragment
    {
        public const string ID = "id";
        /// <summary>
        /// Boolean result extra from GradeSettingsActivity; only a true value triggers a reload.
        /// </summary>
        public const string IS_UPDATE = "isUpdate";
        /// <summary>
        /// Held in a field so the dialog's cancel handler can hide it; it is replaced on each click
        /// of the averages panel.
        /// </summary>
        AlertDialog dialogGPA;
        private RecyclerView recyclerview;
        private GradesViewModel viewModel;
        int studentId;
        private LinearLayout llNoData;
        private LinearLayout progressBar;
        SwipeRefreshLayout swipeRefreshLayout;
        /// <summary>
        /// Request code for GradeSettingsActivity, checked in OnActivityResult.
        /// </summary>
        public const int GRADES_SETTING = 1091;
 
        /// <summary>
        /// Bound to the dialog view created by the latest GradesGPA_Click.
        /// </summary>
        private RecyclerView recyclerViewAdjust;
        private RecyclerView recyclerViewSimple;
        private RecyclerView recyclerViewCredit;
        /// <summary>
        /// The student id is passed through the arguments bundle and read back by GetArguments.
        /// </summary>
        public static GradesFragment NewInstance(int id)
        {
            GradesFragment fragment = new GradesFragment();
            Bundle bundle = new Bundle();
            bundle.PutInt(ID, id);
            fragment.Arguments = bundle;
            return fragment;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.grades_fragment, container, false);
        }

        /// <summary>
        /// studentId must be read before CheckForRights starts the fetch, and InitViews must bind
        /// swipeRefreshLayout and llNoData first. Any exception during setup is logged and leaves
        /// the screen partly set up.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            try
            {
                viewModel = new ViewModelProvider(Activity,
                  new ViewModelProvider.AndroidViewModelFactory(RequireActivity().Application))
                  .Get(Class.FromType(typeof(GradesViewModel))) as GradesViewModel;
                GetArguments();
                InitViews(view);
                CheckForRights(view);
 
            }
            catch (System.Exception ex)
            {
                Utils.LogException(Activity, ex);
            }
        }

        private void InitViews(View view)
        {
            view.FindViewById<ImageView>(Resource.Id.edit).Click += Img_GradesSettings_Click;
            recyclerview = view.FindViewById<RecyclerView>(Resource.Id.grades_recycler_view);
            llNoData = view.FindViewById<LinearLayout>(Resource.Id.llNoData);
            llNoData.Visibility = ViewStates.Gone;
            progressBar = view.FindViewById<LinearLayout>(Resource.Id.progressBarLayout);
            progressBar.Visibility = ViewStates.Gone;
            RecyclerView.LayoutManager layoutManager = new LinearLayoutManager(Activity);
            recyclerview.SetLayoutManager(layoutManager);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.colorAccent);
            swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.theme_blue);
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        /// <summary>
        /// Both the no-data view and the list are hidden, so only the swipe spinner shows until the
        /// response chooses which one to display.
        /// </summary>
        private void SwipeRefreshLayout_Refresh(object? sender, EventArgs e)
        {
            swipeRefreshLayout.Refreshing = true;
            llNoData.Visibility = ViewStates.Gone;
            recyclerview.Visibility = ViewStates.Gone;
            GetStudentGrades();
        }

        /// <summary>
        /// The averages click handler is attached only when the right is present, so the GPA dialog
        /// cannot be opened without it.
        /// </summary>
        private void CheckForRights(View fragmenView)
        {
            var hasRight = UserDetails.HasRights("reportCards");
            Utils.LogDebug("TAG", hasRight.ToString()!);
            // Without the right, pull-to-refresh is disabled so it cannot call
            // GetStudentGrades.
            if (!hasRight)
            {
                swipeRefreshLayout.Enabled = false;
                fragmenView.FindViewById<LinearLayout>(Resource.Id.permissionLayout).Visibility = ViewStates.Visible;
                fragmenView.FindViewById<ImageView>(Resource.Id.edit).Visibility = ViewStates.Gone;
                fragmenView.FindViewById<LinearLayout>(Resource.Id.llGradesAverage).Visibility = ViewStates.Gone;
                return;
            }
            llNoData.Visibility = ViewStates.Gone;
            fragmenView.FindViewById<LinearLayout>(Resource.Id.permissionLayout).Visibility = ViewStates.Gone;
            GetStudentGrades();
            fragmenView.FindViewById<LinearLayout>(Resource.Id.llGradesAverage).Click += GradesGPA_Click;
        }

        /// <summary>
        /// The work is wrapped in try/catch: any exception stops the swipe spinner and is logged.
        /// With a connection, the progress layout is shown only when no swipe spinner is already
        /// running. A null or empty grade list shows the no-data view instead of the list.
        /// </summary>
        private async Task GetStudentGrades()
        {
            try
            {
                if (IsInternetAvailable())
                {
                    if (!swipeRefreshLayout.Refreshing)
                    {
                        progressBar.Visibility = ViewStates.Visible;
                    }
                    var response = await viewModel.GetGrades(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), studentId);
                    if (response.IsResponseSuccess)
                    {
                        if (swipeRefreshLayout.Refreshing)
                        {
                            swipeRefreshLayout.Refreshing = false;
                        }
                        else
                        {
                            progressBar.Visibility = ViewStates.Gone;
                        }
                        if (response.Response != null && response.Response.Count > 0)
                        {
                            llNoData.Visibility = ViewStates.Gone;
                            recyclerview.Visibility = ViewStates.Visible;
                            ProcessGradesResponse(response.Response);
                        }
                        else
                        {
                            llNoData.Visibility = ViewStates.Visible;
                            recyclerview.Visibility = ViewStates.Gone;
                        }

                    }
                    else if (response.IsUnauthorized)
                    {
                        swipeRefreshLayout.Refreshing = false;
                        Utils.UnAuthorizedAlert(RequireActivity());
                    }
                    else
                    {
                        swipeRefreshLayout.Refreshing = false;
                        progressBar.Visibility = ViewStates.Gone;
                        // The popup's retry action calls GetStudentGrades again, so the whole
                        // request and indicator logic runs again.
                        Utils.ShowErrorRetryPopup(RequireActivity(), () =>
                        {
                            GetStudentGrades();
                        }, GetString(Resource.String.YoursGrade));
                    }
                }
                else
                {
                    swipeRefreshLayout.Refreshing = false;
                    Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (System.Exception e)
            {
                swipeRefreshLayout.Refreshing = false;
                Utils.LogException(Activity, e);
            }
        }

        /// <summary>
        /// Builds a new adapter on each call and wires its item click. The empty check repeats the
        /// caller's, so an empty list here only shows the no-data view.
        /// </summary>
        private void ProcessGradesResponse( List<StudentGrade> studentGradeList)
        {
            if (studentGradeList != null && studentGradeList.Count > 0)
            {
                GradesAdapter adapter = new GradesAdapter(Activity, studentGradeList);
                adapter.ItemClick += GradesAdapter_ItemClick;
                recyclerview.SetAdapter(adapter);
            }
            else
            {
                llNoData.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// A null grade is ignored. Otherwise the course's grade and the current studentId are
        /// passed to CourseGradesFragment.
        /// </summary>
        private void GradesAdapter_ItemClick(object? sender, StudentGrade studentGrade)
        {
            if (studentGrade != null)
            {
                var fragment = Fragments.Grades.CourseGradesFragment.NewInstance(studentGrade,studentId);
                GotoNextFragment(fragment);
            }
        }

        /// <summary>
        /// The dialog cannot be cancelled by the user directly, so the cancel text is its only way
        /// to close. Its window is sized after Show: the width is the device width minus 100 pixels
        /// (1080 becomes 980), and the height is -2, which is WRAP_CONTENT. The background is
        /// transparent so the layout's own shape shows.
        /// </summary>
        private void GradesGPA_Click(object? sender, EventArgs e)
        {
            dialogGPA = new AlertDialog.Builder(RequireActivity()).Create();
            View view = LayoutInflater.Inflate(Resource.Layout.chart_dialog_layout, null);
            view.FindViewById<TextView>(Resource.Id.txt_yourcourse).Text = GetString(Resource.String.ImprovedGPA);
            view.FindViewById<TextView>(Resource.Id.txtTitle).Text = GetString(Resource.String.overview);
            view.FindViewById<TextView>(Resource.Id.txt_cancle).Click += (o, r) =>
            {
                dialogGPA.Hide();
            };
            view.FindViewById<TextView>(Resource.Id.txt_goto).Visibility = ViewStates.Gone;

            LoadRecyclerView(view);
            dialogGPA.SetCancelable(false);
            dialogGPA.SetView(view);
            dialogGPA.Show();
            dialogGPA.Window.SetLayout((Reusables.DeviceWidthPixal - 100), -2);
            dialogGPA.Window.SetBackgroundDrawable(new ColorDrawable(global::Android.Graphics.Color.Transparent));
        }

        /// <summary>
        /// Starts with the progress bar, the lists and the retry layout all hidden, then begins the
        /// GPA fetch. The retry text hides itself and runs the same fetch again.
        /// </summary>
        private void LoadRecyclerView(View view)
        {
            ProgressBar progress = view.FindViewById<ProgressBar>(Resource.Id.chartProgressBar);
            progress.Visibility = ViewStates.Gone;

            LinearLayout linearLayout=view.FindViewById<LinearLayout> (Resource.Id.llAllList);
            linearLayout.Visibility = ViewStates.Gone;
            
            LinearLayout llRetry= view.FindViewById<LinearLayout> (Resource.Id.retry_layout);
            llRetry.Visibility = ViewStates.Gone;

            recyclerViewAdjust = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewAdjust);
            recyclerViewAdjust.SetLayoutManager(new LinearLayoutManager(RequireActivity()));

            recyclerViewSimple = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewSimple);
            recyclerViewSimple.SetLayoutManager(new LinearLayoutManager(RequireActivity()));

            recyclerViewCredit = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewCredit);
            recyclerViewCredit.SetLayoutManager(new LinearLayoutManager(RequireActivity()));

            // Three fifths of the device height; the multiplication comes first so integer
            // division loses less. For example, a height of 1999 gives 5997 / 5 = 1199.
            linearLayout.LayoutParameters.Height = (Reusables.DeviceHeightPixal * 3) / 5;

            view.FindViewById<TextView>(Resource.Id.txt_retry).Click += (o, e) =>
            {
                llRetry.Visibility = ViewStates.Gone;
                CheckForStudentGPA(progress, linearLayout,llRetry);
            };
            CheckForStudentGPA(progress, linearLayout, llRetry);
        }

        /// <summary>
        /// Only the progress bar is visible during the request. On failure only the retry layout is
        /// shown and the lists stay hidden.
        /// </summary>
        public async Task CheckForStudentGPA(ProgressBar progress, LinearLayout linearLayout, LinearLayout llRetry)
        {
            linearLayout.Visibility = ViewStates.Gone;
            progress.Visibility = ViewStates.Visible;
            var success = await GetGradeGPAList();
            progress.Visibility = ViewStates.Gone;
            if (success)
            {
                SetAdapterGAP(linearLayout, llRetry);
            }
            else
            {
                llRetry.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Reads the StudentGPAList stored by GetGradeGPAList. The three adapters bind rows the
        /// same way and differ only in which view model list feeds them. If that list is null, the
        /// empty container is shown together with the retry layout.
        /// </summary>
        private void SetAdapterGAP(LinearLayout linearLayout,LinearLayout llRetry)
        {
            if (viewModel.StudentGPAList != null)
            {
                linearLayout.Visibility = ViewStates.Visible;
                // for adjustment list
                var genericAdapter = new GenericAdapter<StudentGPAItem, GpaAndCreditViewHolder>(
                           viewModel.GetAdjustList(),
                           (item, viewHolder, position) =>
                           {
                               viewHolder.Key.Text = item.Key;
                               viewHolder.Value.Text = item.Value;
                           }, Resource.Layout.gpa_and_credit_item);
                recyclerViewAdjust.SetAdapter(genericAdapter);

                // for simple list
                var genericAdapterSimple = new GenericAdapter<StudentGPAItem, GpaAndCreditViewHolder>(
                           viewModel.GetSimpleList(),
                           (item, viewHolder, position) =>
                           {
                               viewHolder.Key.Text = item.Key;
                               viewHolder.Value.Text = item.Value;
                           }, Resource.Layout.gpa_and_credit_item);
                recyclerViewSimple.SetAdapter(genericAdapterSimple);


                // for credit list
                var genericAdapterCredit = new GenericAdapter<StudentGPAItem, GpaAndCreditViewHolder>(
                           viewModel.GetCreditList(),
                           (item, viewHolder, position) =>
                           {
                               viewHolder.Key.Text = item.Key;
                               viewHolder.Value.Text = item.Value;
                           }, Resource.Layout.gpa_and_credit_item);
                recyclerViewCredit.SetAdapter(genericAdapterCredit);
            }
            else
            {
                linearLayout.Visibility = ViewStates.Visible;
                llRetry.Visibility = ViewStates.Visible;
            }
        }

         /// <summary>
         /// Returns true only for a successful response with a body. That body is wrapped in
         /// StudentGpa, and its list is stored on the view model for SetAdapterGAP. An unauthorized
         /// response also raises the alert; every other failure returns false silently, and the
         /// caller shows the retry layout.
         /// </summary>
         public async Task<bool> GetGradeGPAList()
        {
            var gradeGPA = await viewModel.GetStudentGPA(UserDetails.GetSchoolCode(), studentId);
            if (gradeGPA.IsResponseSuccess)
            {
                if (gradeGPA.Response != null)
                {
                    var gpa = new StudentGpa(gradeGPA.Response);
                    viewModel.StudentGPAList = gpa.StudentGPAList;
                    return true;
                }
                return false;
            }
            else if (gradeGPA.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(RequireActivity());
                return false;
            }
            return false;
        }

        private void Img_GradesSettings_Click(object? sender, EventArgs e)
        {
            var intent = new Intent(Activity, typeof(GradeSettingsActivity));
            StartActivityForResult(intent, GRADES_SETTING);
        }

        private void GetArguments()
        {
            if (Arguments != null)
            {
                studentId = Arguments.GetInt(ID);
            }
        }

        /// <summary>
        /// The result code is not checked; only the request code and a true IS_UPDATE extra matter.
        /// Exceptions are logged rather than propagated.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                if (requestCode == GRADES_SETTING && data != null && data.Extras != null && data.Extras.ContainsKey(IS_UPDATE) && data.Extras.GetBoolean(IS_UPDATE, false))
                {
                    GetStudentGrades();
                }
            }
            catch (System.Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

    }
}
