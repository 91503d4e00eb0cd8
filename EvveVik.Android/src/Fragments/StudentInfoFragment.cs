/*
 * Shows a student's basic demographic info in a recycler list with pull-to-refresh, under a header
 * set from a string resource. InitViews sets up the views and immediately starts
 * GetStudentDemographics without awaiting it; Update(true) runs it again. The load calls the
 * active-student facade's basic-info endpoint with the school code, user GUID and student id. It
 * then has the facade split the response into groups and binds the child items of the group at
 * index 1. Failures and the offline state show the no-data panel, and exceptions are caught and
 * logged.
 */
using System;
using System.Threading.Tasks;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;

namespace EvveVik.Android.Fragments
{
    public class StudentInfoFragment : BaseFragment, IUpdateDailyFragmentListener
    {
        /// <summary>
        /// Read from the "studentid" argument; stays 0 when no arguments were set.
        /// </summary>
        int studentId;
        ISharedPreferences prefs;
        LinearLayout ll_progressBar;
        RecyclerView recyclerView;
        SwipeRefreshLayout swipeRefreshLayout;
        LinearLayout noDataView;

        public static StudentInfoFragment NewInstance(int studentId)
        {
            var frag = new StudentInfoFragment();
            var bundle = new global::Android.OS.Bundle();
            bundle.PutInt("studentid", studentId);
            frag.Arguments = bundle;
            return frag;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.withSwipeRefrestRecycler, container, false);
            return view;
        }

        public override void OnViewCreated(View view, global::Android.OS.Bundle savedInstanceState)
        {
            prefs = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", global::Android.Content.FileCreationMode.Private);
            GetArguments();
            InitViews(view);
        }

        private void InitViews(View view)
        {
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.themeColor);
            swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.whitecolor);
            view.FindViewById<TextView>(Resource.Id.recycler_header_text).Text = Resources.GetString(Resource.String.header_studentInfo);
            ll_progressBar = view.FindViewById<LinearLayout>(Resource.Id.llay_progressBar);
            noDataView = view.FindViewById<LinearLayout>(Resource.Id.ll_nodataview);
            noDataView.Visibility = ViewStates.Gone;
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.el_studentContactList);
            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity);
            recyclerView.SetLayoutManager(layoutManager);
            recyclerView.SetBackgroundResource(Resource.Drawable.custom_fab_color_filled);

            ItemDecoreLine itemDecor = new ItemDecoreLine(RequireActivity(), 0);
            recyclerView.AddItemDecoration(itemDecor);
            
            // The first load starts before the refresh handler is attached, and its task is
            // discarded.
            GetStudentDemographics();

            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        private void SwipeRefreshLayout_Refresh(object sender, System.EventArgs e)
        {
            swipeRefreshLayout.Refreshing = true;
            noDataView.Visibility = ViewStates.Gone;
            GetStudentDemographics();
        }

        async Task GetStudentDemographics()
        {
            try
            {
                if (Utils.IsConnected(Activity))
                {
                    // A swipe refresh already shows its own spinner, so the progress bar is shown
                    // only for other loads.
                    if (!swipeRefreshLayout.Refreshing)
                        ll_progressBar.Visibility = ViewStates.Visible;
                    recyclerView.Visibility = ViewStates.Gone;

                    // The same facade instance makes the call and processes the result below.
                    var studentFacade = EvveVik.Utility.Factory.StudentFactory.GetInstance.CreateSearchInstance(Entity.Common.StudentTypeEnum.Active);
                    var baseEntity = await studentFacade.GetStudentDemoBasicInfo(prefs.GetString("schoolCode", ""),
                        prefs.GetString("UserGuID", ""), studentId);

                    if (baseEntity.IsResponseSuccess)
                    {
                        if (swipeRefreshLayout.Refreshing)
                            swipeRefreshLayout.Refreshing = false;
                        else
                            ll_progressBar.Visibility = ViewStates.Gone;

                        var demographicsStudents = studentFacade.ProcessStudentDemo(baseEntity.Response);
                        // Index 1 is the second group returned by ProcessStudentDemo, and only its
                        // children are listed here. If there are fewer than two groups, the index
                        // throws and the catch below handles it.
                        recyclerView.SetAdapter(new DemographicsStudentNestedAdapter(Activity, demographicsStudents[1].ChildItem));
                        recyclerView.Visibility = ViewStates.Visible;
                        noDataView.Visibility = ViewStates.Gone;
                    }
                    else if (baseEntity.IsUnauthorized)
                    {
                        swipeRefreshLayout.Refreshing = false;
                        Utils.UnAuthorizedAlert(Activity);
                        LoadEmptyData(Activity);
                    }
                    else
                    {
                        swipeRefreshLayout.Refreshing = false;
                        Utils.ServiceResponseAlert(Activity, baseEntity.ResponseMessage);
                        LoadEmptyData(Activity);
                    }
                    // Runs after every connected outcome, so the list ends up visible even when
                    // the no-data panel was also shown.
                    ll_progressBar.Visibility = ViewStates.Gone;
                    recyclerView.Visibility = ViewStates.Visible;
                }
                else
                {
                    swipeRefreshLayout.Refreshing = false;
                    Utils.NetworkMessage(Activity);
                    LoadEmptyData(Activity);
                }
            }
            catch (Exception ex)
            {
                // The catch stops all loading indicators and shows both the list and the no-data
                // panel, then logs the exception.
                noDataView.Visibility = ViewStates.Visible;
                swipeRefreshLayout.Refreshing = false;
                ll_progressBar.Visibility = ViewStates.Gone;
                recyclerView.Visibility = ViewStates.Visible;
                Utils.LogException(Activity, ex);
                LoadEmptyData(Activity);
            }

        }

        /// <summary>
        /// Makes the no-data panel visible; any exception raised while doing so is logged with the
        /// given activity and not rethrown.
        /// </summary>
        void LoadEmptyData(global::Android.App.Activity _activity)
        {
            try
            {
                noDataView.Visibility = ViewStates.Visible;
            }
            catch (Exception ex)
            {
                Utils.LogException(_activity, ex);
            }
        }

        void GetArguments()
        {
            if (Arguments != null)
            {
                studentId = Arguments.GetInt("studentid");
            }
        }

        /// <summary>
        /// Reloads only when isUpdate is true; false does nothing.
        /// </summary>
        public void Update(bool isUpdate)
        {
            if (isUpdate)
            {
                GetStudentDemographics();
            }
        }
    }
}
