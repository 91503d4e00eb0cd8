/*
 * Loads a student's submitted incidents and shows them in a list. Users with full discipline
 * rights can submit or delete each incident, and tapping a row opens a preview activity.
 * OnViewCreated reads the arguments, wires the views, then requests the list through the view
 * model. The result is stored in viewModel.SubmitedIncidents and bound through a GenericAdapter
 * that every click handler indexes by a position tag. Pull-to-refresh, the retry button, a preview
 * result carrying INCIDENT_UPDATES and Update(true) all reload through GetSubmitedIncidents.
 * Submitting or deleting goes through a confirmation popup, then a server call under the parent
 * DisciplineFragment's overlay, then an in-place change to the local list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments.Discipline;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Discipline;
using static Bumptech.Glide.Request.RequestOptions;

namespace EvveVik.Android.Fragments
{
    public class IncidentSubmittalFragment : IncidentBaseFragment, IUpdateDailyFragmentListener
    {
        private RecyclerView recyclerView;
        private LinearLayout noData, Retry;
        /// <summary>
        /// Scoped to this fragment in OnCreate. Its SubmitedIncidents list is what the adapter
        /// binds and what Main_Click indexes by row position.
        /// </summary>
        DisciplineViewModel viewModel;
        LinearLayout progressBar;
        /// <summary>
        /// Holds the latest confirmation popup so ClosePopUpDialog can dismiss it. Each new popup
        /// replaces the reference.
        /// </summary>
        PopupWindow popupWindow;
        GenericAdapter<SubmitedIncident, SubmittalItemViewHolder> submittalAdapter;
        Button btnOk;
        SwipeRefreshLayout swipeRefreshLayout;


        /// <summary>
        /// The arguments are built by the base PrepareArgument and read back by GetArguments in
        /// OnViewCreated.
        /// </summary>
        public static IncidentSubmittalFragment NewInstance(int studentId, string studentName, string studentIntial, string apId)
        {
            return new IncidentSubmittalFragment()
            {
                Arguments = IncidentBaseFragment.PrepareArgument(studentId, studentName, studentIntial, apId)
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            viewModel = new ViewModelProvider(this).Get(Java.Lang.Class.FromType(typeof(DisciplineViewModel))) as DisciplineViewModel;

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_incidents_submittal, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // GetArguments must come first because studentId goes into the request, and InitViews
            // must come before the load because the load touches swipeRefreshLayout and the
            // panels. The load is started without awaiting, so this method returns while the
            // request runs.
            GetArguments();
            InitViews(view);
            GetSubmitedIncidents();
        }

        /// <summary>
        /// Every outcome stops the swipe spinner. Success with rows shows the list, success with
        /// zero rows shows the no-data panel, and a plain failure shows the retry panel. An
        /// unauthorized response or no connection only raises an alert or message and leaves the
        /// panels as they were.
        /// </summary>
        private async Task GetSubmitedIncidents()
        {
            if (IsInternetAvailable())
            {
                // Hides the list first; the centre progress bar appears only when this is not a
                // swipe refresh.
                ShowProgressView();
                var response = await viewModel.GetStudentSubmittal(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), studentId);

                if (response.IsResponseSuccess)
                {
                    progressBar.Visibility = ViewStates.Gone;
                    swipeRefreshLayout.Refreshing = false;
                    if (response.Response.Count > 0)
                    {
                        HideProgressView();
                        // Stored on the view model rather than locally, so a fresh bind and later
                        // clicks see the same list.
                        viewModel.SubmitedIncidents = response.Response;
                        SetSubmittalList();
                    }
                    else
                    {
                        ShowNoDataView();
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
                    ShowRetryView();
                }
            }

            else
            {
                swipeRefreshLayout.Refreshing = false;
                Utils.NetworkMessage(RequireActivity());
            }
        }



        /// <summary>
        /// A new adapter is built on every successful load and replaces the previous one on the
        /// RecyclerView.
        /// </summary>
        public void SetSubmittalList()
        {
            // Rights are read once per list build, not once per row.
            bool allRights = UserDetails.HasRightsAllRights("discipline");
            submittalAdapter = new GenericAdapter<SubmitedIncident, SubmittalItemViewHolder>(viewModel.SubmitedIncidents, (item, viewHolder, position) =>
            {

                viewHolder.IncidentName.Text = item.Description;
                viewHolder.Date.Text = item.GetIncidentDateInLocal();
                // These tags are cast back to int by Submit_Click and Remove_Click to index the
                // adapter data.
                viewHolder.Remove.Tag = viewHolder.BindingAdapterPosition;
                viewHolder.Submit.Tag = viewHolder.BindingAdapterPosition;
                // Rows are recycled and rebound, so the handler is removed before being added.
                // Without the -=, each rebind would stack another handler and one tap would open
                // several popups.
                viewHolder.Remove.Click -= Remove_Click;
                viewHolder.Remove.Click += Remove_Click;

                // With full rights, a submitted row shows the Submited label and hides Submit, and
                // Remove is made Invisible so it keeps its space. An unsubmitted row shows Submit
                // and Remove. Without rights, all three are Gone.
                if (allRights)
                {

                    if (item.IsSubmitted)
                    {
                        viewHolder.Submit.Visibility = ViewStates.Gone;
                        viewHolder.Submited.Visibility = ViewStates.Visible;
                        viewHolder.Remove.Visibility = ViewStates.Invisible;


                    }
                    else
                    {
                        viewHolder.Submit.Visibility = ViewStates.Visible;
                        viewHolder.Submited.Visibility = ViewStates.Gone;
                        // The Submit handler is attached only on unsubmitted rows. A recycled row
                        // that becomes submitted keeps the handler, but its button is Gone.
                        viewHolder.Submit.Click -= Submit_Click;
                        viewHolder.Submit.Click += Submit_Click;

                        viewHolder.Remove.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    viewHolder.Submit.Visibility = ViewStates.Gone;
                    viewHolder.Submited.Visibility = ViewStates.Gone;
                    viewHolder.Remove.Visibility = ViewStates.Gone;
                }

                // ShowProgress is set by CallIncidendetails while details load; the date and arrow
                // are hidden during that time.
                if (item.ShowProgress)
                {
                    viewHolder.Date.Visibility = ViewStates.Gone;
                    viewHolder.Arrow.Visibility = ViewStates.Gone;
                }
                else
                {
                    viewHolder.Date.Visibility = ViewStates.Visible;
                    viewHolder.Arrow.Visibility = ViewStates.Visible;
                }
                // The row tag uses the bind position argument, unlike the Submit and Remove tags,
                // which use BindingAdapterPosition.
                viewHolder.Main.Tag = position;
                viewHolder.Main.Click -= Main_Click;
                viewHolder.Main.Click += Main_Click;

            }, Resource.Layout.item_submittal);

            recyclerView.SetAdapter(submittalAdapter);

        }

        /// <summary>
        /// Converts every submitted incident into an IncidentItem and finds the tapped one's index.
        /// It then passes the list, the index and the student arguments to IncidentPreviewActivity.
        /// The preview's result comes back through OnActivityResult.
        /// </summary>
        private void Main_Click(object sender, EventArgs e)
        {
            try
            {
                var position = (int)((View)sender).Tag;
                var incident = viewModel.SubmitedIncidents[position];
                var incidentItem = viewModel.SubmitedIncidents;
                var tempList = new List<IncidentItem>();

                foreach (var incidentsItem in incidentItem)
                {
                    tempList.Add(new IncidentItem()
                    {
                        IncidentId = incidentsItem.IncidentId,
                        InfractionDescription = incidentsItem.Description,
                        IncidentDate = incidentsItem.IncidentDate,
                        IsSubmitted = incidentsItem.IsSubmitted,
                    });
                }

                // FindIndex returns the first match. With unique IncidentIds the result equals
                // position, but if rows 0 and 2 share an id, tapping row 2 gives 0.
                var location = tempList.FindIndex(x => x.IncidentId == incident.IncidentId);

                var intent = new Intent(RequireActivity(), typeof(Activities.IncidentPreviewActivity));
                intent.PutExtra("studentid", studentId);

                intent.PutExtra("studentName", studentName);
                intent.PutExtra("studentIntail", studentInital);
                intent.PutExtra("studentApId", apId);
                intent.PutExtra("position", location);
                intent.PutExtra("forPreview", 3);

                intent.PutParcelableArrayListExtra("incidentList", viewModel.GetIncidentItems(tempList));
                StartActivityForResult(intent, Activities.Discipline.AddEditIncidentBase.INCIDENT_PREVIEW_REQUEST);




            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }

        }


        /// <summary>
        /// Checks connectivity before starting the detail request. That request runs without being
        /// awaited.
        /// </summary>
        private void GetIncidentDetail(SubmitedIncident incident)
        {
            if (IsInternetAvailable())
            {
                CallIncidendetails(incident);
            }
            else
            {
                Utils.NetworkMessage(RequireActivity());
            }
        }

        /// <summary>
        /// Marks the row as loading and blocks list clicks, then asks for the incident details. On
        /// success it clears the loading state and hands the details to ProcessIncidentDetails
        /// along with the submitted flag. On failure the row stays in its loading state while a
        /// retry popup offers to call GetIncidentDetail again.
        /// </summary>
        private async Task CallIncidendetails(SubmitedIncident incident)
        {
            try
            {
                recyclerView.Clickable = false;
                incident.ShowProgress = true;
                submittalAdapter.NotifyDataSetChanged();
                var response = await viewModel.GetIncidentDetails(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), studentId, incident.IncidentId, "BP");
                if (response.IsResponseSuccess)
                {
                    recyclerView.Clickable = true;
                    incident.ShowProgress = false;
                    submittalAdapter.NotifyDataSetChanged();
                    // The serialized form is used only for the debug log.
                    var req = Newtonsoft.Json.JsonConvert.SerializeObject(response.Response);
                    Utils.LogDebug("Request", req);
                    ProcessIncidentDetails(response.Response, viewModel, 3, incident.IsSubmitted);
                }
                else if (response.IsUnauthorized)
                    Utils.UnAuthorizedAlert(RequireActivity());
                else
                {
                    recyclerView.Clickable = true;
                    incident.ShowProgress = true;
                    submittalAdapter.NotifyDataSetChanged();
                    Utils.ShowErrorRetryPopup(RequireActivity(), () =>
                    {
                        GetIncidentDetail(incident);
                    }, GetString(Resource.String.studentTimeline_somethingWentWrong));
                }
            }
            catch (Exception e)
            {
                recyclerView.Clickable = true;
                Utils.LogException(RequireActivity(), e);
            }

        }




        /// <summary>
        /// Reads the row index from the tag set at bind time and opens the popup in submit mode.
        /// </summary>
        private void Submit_Click(object sender, EventArgs e)
        {
            var position = (int)((View)sender).Tag;
            SubmitOrDeleteIncident(GetString(Resource.String.submittal_submitQuestion), true, position);
        }

        /// <summary>
        /// The same as Submit_Click, but opens the popup in delete mode.
        /// </summary>
        private void Remove_Click(object sender, EventArgs e)
        {
            var position = (int)((View)sender).Tag;
            SubmitOrDeleteIncident(GetString(Resource.String.submittal_deleteQuestion), false, position);
        }

        private void InitViews(View view)
        {
            progressBar = view.FindViewById<LinearLayout>(Resource.Id.progressBar);
            // The list is the only panel left visible at start; the load then sets the panels
            // itself.
            progressBar.Visibility = ViewStates.Gone;
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerUnacknowledged);
            recyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
            recyclerView.SetBackgroundResource(Resource.Drawable.white_gray_border);
            noData = view.FindViewById<LinearLayout>(Resource.Id.incidentNoData);
            noData.Visibility = ViewStates.Gone;

            Retry = view.FindViewById<LinearLayout>(Resource.Id.retry);
            Retry.Visibility = ViewStates.Gone;
            // The retry button reloads without awaiting the request.
            view.FindViewById<TextView>(Resource.Id.retry_btn).Click += (s, e) =>
            {
                GetSubmitedIncidents();
            };
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.primary);
            swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.whitetone);
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // Setting Refreshing before loading makes ShowProgressView skip the centre progress
            // bar, so the swipe spinner is the only indicator.
            swipeRefreshLayout.Refreshing = true;
            GetSubmitedIncidents();
        }

        /// <summary>
        /// Builds the confirmation popup on a general layout, reusing its contact_ views for the
        /// title, incident description and date. The OK button's text and action depend on
        /// isSubmit.
        /// </summary>
        private void SubmitOrDeleteIncident(string title, bool isSubmit, int position)
        {
            var incident = submittalAdapter.GetData()[position];
            var v = ((LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.bulkcontacts, null);
            // The popup is sized to the device's full width and height and is focusable, so it
            // takes input until dismissed.
            popupWindow = new PopupWindow(v, Reusables.DeviceWidthPixal, Reusables.DeviceHeightPixal, true);
            popupWindow.ShowAtLocation(v, GravityFlags.Center, 0, 0);

            v.FindViewById<TextView>(Resource.Id.contact_heading).Text = title;
            v.FindViewById<TextView>(Resource.Id.contact_name).Text = incident.Description;
            // Converted to local time and formatted as abbreviated month, unpadded day and
            // four-digit year.
            v.FindViewById<TextView>(Resource.Id.contact_relation).Text = incident.IncidentDate.ToLocalTime().ToString("MMM d, yyyy");
            btnOk = v.FindViewById<Button>(Resource.Id.contact_call);

            if (isSubmit)
                btnOk.Text = GetString(Resource.String.submittal_btnSubmit);
            else
                btnOk.Text = GetString(Resource.String.submittal_btnDelete);

            // The closure captures this row's position and mode. Each popup inflates a fresh view,
            // so handlers don't pile up on one button.
            btnOk.Click += (s, e) =>
            {
                RemoveOrSubmitIncident(position, isSubmit);
            };


            v.FindViewById<Button>(Resource.Id.contact_cancel).Click += (s, e) =>
            {
                ClosePopUpDialog();
            };
        }

        /// <summary>
        /// Closes the popup and shows the parent DisciplineFragment's overlay with a submitting or
        /// deleting message. It then sends the request and applies a success locally through
        /// ProcessSubmitDelete, which also hides the overlay.
        /// </summary>
        private async Task RemoveOrSubmitIncident(int position, bool isSubmit)
        {
            try
            {
                if (IsInternetAvailable())
                {
                    ClosePopUpDialog();
                    ((DisciplineFragment)ParentFragment).DarkProgress.Visibility = ViewStates.Visible;
                    var incident = submittalAdapter.GetData()[position];
                    var title = isSubmit ? GetString(Resource.String.submittal_submittingIndent) : GetString(Resource.String.submittal_deletingIndent);
                    ((DisciplineFragment)ParentFragment).progressText.Text = title;
                    var response = await viewModel.SubmitORDeleteIncident(UserDetails.GetUserGuid(), incident.IncidentId, UserDetails.GetSchoolCode(), isSubmit);
                    if (response.IsResponseSuccess)
                    {
                        ProcessSubmitDelete(position, isSubmit);
                    }
                    else if (response.IsUnauthorized)
                    {
                        ((DisciplineFragment)ParentFragment).DarkProgress.Visibility = ViewStates.Gone;
                        Utils.UnAuthorizedAlert(RequireActivity());
                    }
                    else
                    {
                        ((DisciplineFragment)ParentFragment).DarkProgress.Visibility = ViewStates.Gone;
                        // Any other failure only hides the overlay and logs, and the row stays
                        // unchanged.
                        Utils.LogDebug("TAG", "Error");
                    }
                }
                else
                {
                    // Without a connection the popup stays open, because ClosePopUpDialog is only
                    // called in the connected branch.
                    Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (Exception e)
            {
                ((DisciplineFragment)ParentFragment).DarkProgress.Visibility = ViewStates.Gone;
                ClosePopUpDialog();
                Utils.LogException(RequireActivity(), e);
            }

        }

        /// <summary>
        /// Updates the local list instead of reloading. A submit flips IsSubmitted so the rebind
        /// shows the Submited label. A delete removes the row and switches to the no-data panel
        /// once the list is empty.
        /// </summary>
        private void ProcessSubmitDelete(int position, bool isSubmit)
        {
            try
            {
                ((DisciplineFragment)ParentFragment).DarkProgress.Visibility = ViewStates.Gone;
                if (isSubmit)
                {
                    submittalAdapter.GetData()[position].IsSubmitted = true;
                    submittalAdapter.NotifyDataSetChanged();
                }
                else
                {
                    // With three rows, deleting position 1 shifts the old row 2 to position 1. The
                    // full rebind that follows refreshes the position tags to match.
                    submittalAdapter.GetData().RemoveAt(position);
                    if (submittalAdapter.GetData().Count == 0)
                    {
                        ShowNoDataView();
                    }
                    submittalAdapter.NotifyDataSetChanged();
                }
            }
            catch (Exception e)
            {
                ((DisciplineFragment)ParentFragment).DarkProgress.Visibility = ViewStates.Gone;
                ClosePopUpDialog();
                Utils.LogException(RequireActivity(), e);
            }

        }

        private void ClosePopUpDialog()
        {
            // Guards the case where no popup has been shown yet.
            if (popupWindow != null)
                popupWindow.Dismiss();
        }

        /// <summary>
        /// An edit saved from the preview comes back with INCIDENT_UPDATES set, and the list is
        /// loaded again.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Extras are null-checked before the flag is read. The request code is not checked.
            if (data != null && data.Extras != null && data.Extras.GetBoolean(DisciplineFragment.INCIDENT_UPDATES))
            {
                GetSubmitedIncidents();
            }
        }

        /// <summary>
        /// Called through IUpdateDailyFragmentListener. A false value does nothing.
        /// </summary>
        public void Update(bool isUpdate)
        {
            if (isUpdate)
            {
                GetSubmitedIncidents();
            }
        }

        private void ShowNoDataView()
        {
            progressBar.Visibility = ViewStates.Gone;
            noData.Visibility = ViewStates.Visible;
            recyclerView.Visibility = ViewStates.Gone;
            Retry.Visibility = ViewStates.Gone;
        }
        private void ShowRetryView()
        {
            progressBar.Visibility = ViewStates.Gone;
            noData.Visibility = ViewStates.Gone;
            recyclerView.Visibility = ViewStates.Gone;
            Retry.Visibility = ViewStates.Visible;
        }

        private void ShowProgressView()
        {
            // The centre progress bar is skipped during a swipe refresh so only one spinner shows.
            if (!swipeRefreshLayout.Refreshing)
                progressBar.Visibility = ViewStates.Visible;
            noData.Visibility = ViewStates.Gone;
            recyclerView.Visibility = ViewStates.Gone;
            Retry.Visibility = ViewStates.Gone;
        }

        private void HideProgressView()
        {
            progressBar.Visibility = ViewStates.Gone;
            noData.Visibility = ViewStates.Gone;
            // The only helper that makes the list visible.
            recyclerView.Visibility = ViewStates.Visible;
            Retry.Visibility = ViewStates.Gone;
        }
    }
}
