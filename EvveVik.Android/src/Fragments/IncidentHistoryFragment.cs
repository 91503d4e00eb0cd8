/*
 * Shows a student's incident history: a penalty summary list and a list of incidents grouped by
 * year, loaded through DisciplineViewModel. OnViewCreated reads the student arguments, wires the
 * views, then calls SetData. The retry button, pull-to-refresh and the Update callback from the
 * parent pager all run SetData again. The Show* methods switch the screen between progress, data,
 * no-data and retry states. Tapping an incident opens IncidentPreviewActivity with a flat list of
 * every incident across all years and the index of the tapped one.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using EvveVik.Android.Activities;
using Android.Graphics;
using Java.Lang;
using System.Collections.Generic;
using EvveVik.Entity.Discipline;
using EvveVik.Android.Adapters;
using EvveVik.Android.ViewModels;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments.Discipline;

namespace EvveVik.Android.Fragments
{
    /// <summary>
    /// Implements Update for the parent's refresh requests and IncidentItemClick, which
    /// DisciplineAdapter calls because this fragment is passed to it as the listener.
    /// </summary>
    public class IncidentHistoryFragment : IncidentBaseFragment, IUpdateDailyFragmentListener, IIncidentItemClickListener
    {
        #region Variables

        private DisciplineViewModel viewModel;
        private LinearLayout llProgressBar;
        private RecyclerView recyclerViewPenalty, recyclerViewIncident;
        private LinearLayout llSummery, llNoData;
        private TextView penaltyTextview;
        private LinearLayout llRetry;
        /// <summary>
        /// Null until a load returns at least one year group; CallIncidendetails and
        /// IncidentItemClick index into its data.
        /// </summary>
        private DisciplineAdapter adapter;
        private SwipeRefreshLayout swipeRefreshLayout;
        #endregion

        #region Lyfecycle

        public static IncidentHistoryFragment NewInstance(int studentId, string studentName, string studentIntial, string apId)
        {
            IncidentHistoryFragment fragment = new IncidentHistoryFragment();
            // PrepareArgument builds the bundle that GetArguments reads back in OnViewCreated.
            fragment.Arguments = PrepareArgument(studentId, studentName, studentIntial, apId);
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Scoped to this fragment through ViewModelProvider(this), so it is a separate
            // instance from the parent DisciplineFragment's view model.
            viewModel = new ViewModelProvider(this).Get(Class.FromType(typeof(DisciplineViewModel))) as DisciplineViewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.IncidentHistoryLayout, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            GetArguments();
            InitViews(view);
            // Not awaited; SetData catches and logs its own exceptions.
            SetData();
        }

        #endregion

        #region Data

        /// <summary>
        /// Online, it shows progress and fetches the history; success goes to
        /// ProcessDiscipleineHistoryResponse, an unauthorized response shows the alert, and any
        /// other failure shows the retry state.
        /// </summary>
        private async Task SetData()
        {
            try
            {
                // When offline, a network message is shown and the refresh spinner is stopped;
                // progress is not touched.
                if (IsInternetAvailable())
                {
                    ShowProgress();
                    var disciplineResponse = await viewModel.GetDiscipleineHistory(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), studentId);

                    if (disciplineResponse.IsResponseSuccess)
                    {
                        ProcessDiscipleineHistoryResponse(disciplineResponse.Response);
                    }
                    else
                    {
                        if (disciplineResponse.IsUnauthorized)
                        {
                            Utils.UnAuthorizedAlert(RequireActivity());
                        }
                        else
                        {
                            ShowRetry();
                        }
                    }
                }
                else
                {
                    swipeRefreshLayout.Refreshing = false;
                    Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (System.Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        private void ProcessDiscipleineHistoryResponse(StudentDisciplineResponse disciplineResponse)
        {
            try
            {
                // The heading is the string resource followed by the date range in parentheses,
                // for example "<title> (<range>)".
                penaltyTextview.Text = GetString(Resource.String.disciplineSummariyStatsOfIncident) + " (" + disciplineResponse.DisciplineDateRange.GetDateRange() + ")";

                // Count is the number of year groups. The summary list and incident list are
                // filled only when there is at least one group; otherwise the no-data state is
                // shown.
                if (disciplineResponse.IncidentHistory.Count > 0)
                {
                    swipeRefreshLayout.Refreshing = false;
                    recyclerViewPenalty.SetAdapter(new DisciplinePenaltyAdapter(RequireActivity(), disciplineResponse.DisciplineSummary));

                    // Passing this as the listener routes row taps to IncidentItemClick.
                    adapter = new EvveVik.Android.Adapters.DisciplineAdapter(Activity, disciplineResponse.IncidentHistory, this);
                    recyclerViewIncident.SetAdapter(adapter);
                    ShowData();
                }
                else
                {
                    swipeRefreshLayout.Refreshing = false;
                    ShowNoData();
                }
            }
            catch (System.Exception ex)
            {
                // The refresh spinner is stopped here too, so a failed pull-to-refresh does not
                // keep spinning.
                swipeRefreshLayout.Refreshing = false;
                Utils.LogException(RequireActivity(), ex);
            }
        }

        #endregion

        #region UI

        private void InitViews(View view)
        {
            llProgressBar = view.FindViewById<LinearLayout>(Resource.Id.linearProgressBar);
            llProgressBar.Visibility = ViewStates.Gone;

            llSummery = view.FindViewById<LinearLayout>(Resource.Id.llSummery);
            llNoData = view.FindViewById<LinearLayout>(Resource.Id.llNoData);
            llNoData.Visibility = ViewStates.Gone;

            llRetry = view.FindViewById<LinearLayout>(Resource.Id.llRetry);
            llRetry.Visibility = ViewStates.Gone;

            penaltyTextview = view.FindViewById<TextView>(Resource.Id.penaltytextview);

            view.FindViewById<TextView>(Resource.Id.btnRetry).Click += delegate { SetData(); };

            SetPanaltyRecyclerView(view);
            SetIncidentRecyclerView(view);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefresh);
            swipeRefreshLayout.SetColorSchemeColors(Color.ParseColor("#007EA2"));
            swipeRefreshLayout.SetProgressBackgroundColorSchemeColor(Color.ParseColor("#ffffff"));
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        private void SwipeRefreshLayout_Refresh(object sender, System.EventArgs e)
        {
            // Refreshing is set before SetData so ShowProgress skips the full-screen bar and only
            // the swipe spinner shows.
            swipeRefreshLayout.Refreshing = true;
            SetData();
        }

        private void SetPanaltyRecyclerView(View view)
        {
            recyclerViewPenalty = view.FindViewById<RecyclerView>(Resource.Id.recyclerPenalty);
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(Activity);
            recyclerViewPenalty.NestedScrollingEnabled = false;

            recyclerViewPenalty.SetLayoutManager(new LinearLayoutManager(Activity));
            // The divider takes its orientation from a separate default LinearLayoutManager, whose
            // vertical orientation matches the manager set on the list.
            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(Activity, linearLayoutManager.Orientation);
            recyclerViewPenalty.AddItemDecoration(dividerItemDecoration);
        }

        private void SetIncidentRecyclerView(View view)
        {
            recyclerViewIncident = view.FindViewById<RecyclerView>(Resource.Id.recyclerIncident);
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(Activity);
            recyclerViewIncident.NestedScrollingEnabled = false;

            recyclerViewIncident.SetLayoutManager(linearLayoutManager);
        }

        #endregion

        #region Progress And Retry

        private void ShowProgress()
        {
            // While a pull-to-refresh spinner is active, the separate progress bar stays hidden so
            // that only one indicator shows.
            if (!swipeRefreshLayout.Refreshing)
            {
                llProgressBar.Visibility = ViewStates.Visible;
            }
            llSummery.Visibility = ViewStates.Gone;
            llNoData.Visibility = ViewStates.Gone;
            recyclerViewIncident.Visibility = ViewStates.Gone;
            llRetry.Visibility = ViewStates.Gone;
        }

        private void ShowData()
        {
            // Leaves the summary and the incident list visible and hides progress, no-data and
            // retry.
            llSummery.Visibility = ViewStates.Visible;
            llProgressBar.Visibility = ViewStates.Gone;
            llSummery.Visibility = ViewStates.Visible;

            llNoData.Visibility = ViewStates.Gone;
            recyclerViewIncident.Visibility = ViewStates.Visible;
            llRetry.Visibility = ViewStates.Gone;
        }

        private void ShowNoData()
        {
            llProgressBar.Visibility = ViewStates.Gone;
            // The summary is set visible and then hidden; the later assignment wins, so it ends up
            // hidden.
            llSummery.Visibility = ViewStates.Visible;

            llSummery.Visibility = ViewStates.Gone;
            llNoData.Visibility = ViewStates.Visible;
            recyclerViewIncident.Visibility = ViewStates.Gone;
            llRetry.Visibility = ViewStates.Gone;
        }

        private void ShowRetry()
        {
            llProgressBar.Visibility = ViewStates.Gone;
            llSummery.Visibility = ViewStates.Gone;

            llNoData.Visibility = ViewStates.Gone;
            recyclerViewIncident.Visibility = ViewStates.Gone;
            llRetry.Visibility = ViewStates.Visible;
        }

        #endregion

        #region Override Method

        /// <summary>
        /// Called by the parent pager; true reloads the history and false is ignored.
        /// </summary>
        public void Update(bool isUpdate)
        {
            if (isUpdate)
            {
                SetData();
            }
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Checks connectivity first, then marks the list non-clickable while the details load. The
        /// retry popup in CallIncidendetails comes back here, so a retry repeats the connectivity
        /// check.
        /// </summary>
        private void GetIncidentDetail(int incidentPosition, int yearPosition)
        {
            if (IsInternetAvailable())
            {
                recyclerViewIncident.Clickable = false;
                CallIncidendetails(incidentPosition, yearPosition);
            }
            else
            {
                Utils.NetworkMessage(RequireActivity());
            }
        }

        private async Task CallIncidendetails(int incidentPosition, int yearPosition)
        {
            try
            {
                // yearPosition selects the year group and incidentPosition selects the incident
                // within that group's Incidents.
                IncidentHistory incidents = adapter.GetAllData()[yearPosition];
                var incident = incidents.Incidents[incidentPosition];
                // The row's ShowProgress flag is set before the request and cleared on success or
                // on a non-authorization failure; NotifyDataSetChanged redraws the list each time.
                incident.ShowProgress = true;
                adapter.NotifyDataSetChanged();
                var response = await viewModel.GetIncidentDetails(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), studentId, incident.IncidentId, "AP");

                if (response.IsResponseSuccess)
                {
                    recyclerViewIncident.Clickable = true;
                    incident.ShowProgress = false;
                    adapter.NotifyDataSetChanged();
                    // fromType 2 is passed through to GetPreviewIncidentIntent as it stands.
                    ProcessIncidentDetails(response.Response, viewModel, 2);
                }
                else
                {
                    if (response.IsUnauthorized)
                    {
                        Utils.UnAuthorizedAlert(RequireActivity());
                    }
                    else
                    {
                        recyclerViewIncident.Clickable = true;
                        incident.ShowProgress = false;
                        adapter.NotifyDataSetChanged();
                        // The retry closure captures both positions, so a retry loads the same
                        // incident again, as long as the adapter data has not been replaced in the
                        // meantime.
                        Utils.ShowErrorRetryPopup(RequireActivity(), () => { GetIncidentDetail(incidentPosition, yearPosition); }, GetString(Resource.String.genericErrorRetry));
                    }
                }
            }
            catch (System.Exception ex)
            {
                recyclerViewIncident.Clickable = true;
                Utils.LogException(RequireActivity(), ex);
            }
        }

        public void ProcessIncidentDetails(IncidentDetailsResponse inicidentDetailsResponse, DisciplineViewModel viewModel, int fromType)
        {
            try
            {
                Intent intent = GetPreviewIncidentIntent(inicidentDetailsResponse, viewModel, fromType);
                StartActivity(intent);
            }
            catch (System.Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Flattens the incidents in year order, then in their order within each year. For example,
        /// with years holding 2 and 3 incidents, the second incident of the second year gets index
        /// 3. An id that is not found yields -1, which is passed on as the position. Every item is
        /// marked IsSubmitted = false.
        /// </summary>
        public void IncidentItemClick(int incidentId)
        {
            List<IncidentHistory> incidentHistories = adapter.GetAllData();
            List<IncidentItem> items = new List<IncidentItem>();
            foreach (var year in incidentHistories)
            {
                foreach (var incident in year.Incidents)
                {
                    items.Add(new IncidentItem()
                    { IncidentId = incident.IncidentId, InfractionDescription = incident.InfractionDescription,
                        IncidentDate = incident.IncidentDate, IsSubmitted = false });
                }
            }
            int position = items.FindIndex(x => x.IncidentId == incidentId);
            Intent intent = new Intent(RequireActivity(), typeof(IncidentPreviewActivity));
            intent.PutExtra("studentid", studentId);
            intent.PutExtra("studentName", studentName);
            intent.PutExtra("studentIntail", studentInital);
            intent.PutExtra("studentApId", apId);
            intent.PutExtra("position", position);
            // The preview mode value 2 is passed as it stands, alongside the flattened list
            // converted by viewModel.GetIncidentItems.
            intent.PutExtra("forPreview", 2);
            intent.PutParcelableArrayListExtra("incidentList", viewModel.GetIncidentItems(items));
            StartActivity(intent);
        }
        #endregion
    }
}
