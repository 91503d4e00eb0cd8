/*
 * Edits an existing incident, reusing the add screen layout and the shared base class. The
 * launching Intent supplies the incident id, student details, incident date, comment and the
 * current infractions, actions, staff and places as parcelables. As each list is read, the
 * matching link ids are collected into the view model's selected*Ids lists. After the full lists
 * load, the four *Settings methods mark the matching entries selected and copy over their link ids
 * and action dates. The bottom button sends the update straight to the server through the view
 * model. On success it returns an "incidentUpdated" flag to the caller and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Fragments;
using EvveVik.Android.ViewModels;
using EvveVik.ServiceAccess;
using AndroidX.Core.Content;
using AndroidX.SwipeRefreshLayout.Widget;
using Java.Lang;
using Google.Android.Material.Tabs;
using System.Threading.Tasks;
using EvveVik.Android.Activities.Discipline;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Android.Models.Parcelables;
using AppCompatActivity = AndroidX.AppCompat.App.AppCompatActivity;
using Object = Java.Lang.Object;

namespace EvveVik.Android.Activities
{
    /// <summary>
    ///  EditIncidentActivity
    /// </summary>
    [Activity(Label = "Edit Incident", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditIncidentActivity : AddEditIncidentBase
    {
        #region -- Member Variables -

        /// <summary>
        /// Set only after a successful server update, and echoed back to the caller by
        /// SetReturnResult.
        /// </summary>
        public bool incidentUpdated;

        #endregion
        
        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            try
            {
                Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.colorPrimaryLight)));
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activity_add_new_incident);
                // The view model comes from the activity-scoped provider, so these lists live as
                // long as it does.
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(DisciplineViewModel))) as DisciplineViewModel;
                // The lists must exist before GetArgument, because each Get*FromIntent method adds
                // link ids into them.
                viewModel.selectedInfractionIds = new List<int>();
                viewModel.selectedActionIds = new List<int>();
                viewModel.selectedStaffIds = new List<int>();
                viewModel.selectedLocationIds = new List<int>();
                GetArgument();
                InitViews();
            }
            catch (System.Exception e)
            {
                Utils.LogException(this, e);
            }
        }
        
        public override void CheckForDate()
        {
            // Here both limits come from the stored incident date, not from today. An incident
            // dated in mid-month allows actions up to the same day next month and incident dates
            // back to the same day last month. DateTime.Parse throws if IncidentDate is null.
            maxActionDate = DateTime.Parse(viewModel.IncidentDate).AddMonths(1)
                .ToString(DATE_FORMATE);
            minIncidentDate = DateTime.Parse(viewModel.IncidentDate).AddMonths(-1)
                .ToString(DATE_FORMATE);

            incidentDate.Text = viewModel.IncidentDate;
            // Fills the comment box with the comment from the Intent.
            FindViewById<EditText>(Resource.Id.etComment).Text = viewModel.Comment;
        }
        
        public override void CheckForIncidentType()
        {
            FindViewById<TextView>(Resource.Id.tvTxt).Text = GetString(Resource.String.lbl_next);
            FindViewById<TextView>(Resource.Id.tvTitle).Text = GetString(Resource.String.lbl_edit_incident);
        }
        
        /// <summary>
        /// Starts all four loaders one after another without awaiting them, so each finishes
        /// independently once its own list call returns.
        /// </summary>
        public override async void IncidentDataAsync()
        {
            InfractionSetting();
            ActionSettings();
            StaffSettings();
            PlaceSettings();
        }

        private async Task PlaceSettings()
        {
            // Nothing is marked when the place list fails to load.
            if (await GetPlaceList())
            {
                if (viewModel.PlacesSelected != null &&
                    viewModel.PlacesSelected.Count > 0)
                {
                    // Every loaded place is compared with every preselected one. Each match
                    // becomes selected and takes the existing IncidentLocationId, so the link to
                    // the stored incident row is kept.
                    foreach (var place in viewModel.Places)
                    {
                        foreach (var selected in viewModel.PlacesSelected)
                        {
                            if (place.Id == selected.Id)
                            {
                                place.IsSelected = true;
                                place.IncidentLocationId = selected.IncidentLocationId;
                            }
                        }
                    }
                }

                // Runs even when nothing was preselected, so the selected-place view reflects the
                // freshly loaded list.
                SetSelectedPlaceList();
            }
        }
        
        private async Task StaffSettings()
        {
            if (await GetStaffList())
            {
                if (viewModel.StaffsSelected != null &&
                    viewModel.StaffsSelected.Count > 0)
                {
                    foreach (var staff in viewModel.Staffs)
                    {
                        foreach (var selected in viewModel.StaffsSelected)
                        {
                            // Staff are matched on StaffId, not Id, and a match takes its
                            // IncidentTeacherId from the incoming entry.
                            if(staff.StaffId == selected.StaffId)
                            {
                                staff.IsSelected = true;
                                staff.IncidentTeacherId = selected.IncidentTeacherId;
                            }
                        }
                    }
                }
                SetSelectedStaffList();
            }
        }

        private async Task ActionSettings()
        {
            if (await GetActionList())
            {
                // When no actions came in the Intent, the loaded list is shown with nothing
                // preselected.
                if (viewModel.InfracionActionsSelected != null &&
                    viewModel.InfracionActionsSelected.Count > 0)
                {
                    foreach (var action in viewModel.InfracionActions)
                    {
                        foreach (var selected in viewModel.InfracionActionsSelected)
                        {
                            if (action.Id == selected.Id)
                            {
                                action.IsSelected = true;
                                // Keeps the existing incident-action link id and action date on
                                // the matching action entry.
                                action.IncidentActionId = selected.IncidentActionId;
                                action.ActionDate = selected.ActionDate;
                            }
                        }
                    }
                }
                
                SetSelectedActionList();
            }
        }

        private async Task InfractionSetting()
        {
            if (await GetInfractionList())
            {
                // InfractionsSelected is used without a null check. GetInfractionFromIntent always
                // sets it, unless reading INFRACTION_LIST threw.
                foreach (var item in viewModel.Infractions)
                {
                    foreach (var itemSelected in viewModel.InfractionsSelected)
                    {
                        if (item.Id == itemSelected.Id)
                        {
                            item.IsSelected = true;
                            item.IncidentInfractionId = itemSelected.IncidentInfractionId;
                        }
                    }
                }

                SetSelectedInfraction();
            }
        }
        
        public override void GetArgument()
        {
            // With no extras at all, nothing is read and incidentId keeps its previous value.
            if (Intent.Extras != null)
            {
                try
                {
                    // The four lists are read first. An exception in any of them skips the
                    // student, date, incident id and comment reads that follow, and the exception
                    // is logged.
                    GetInfractionFromIntent();
                    GetActionsFromIntent();
                    GetStaffFromIntent();
                    GetPlacesFromIntent();
                    viewModel.StudentId =  Intent.GetIntExtra(STUDENTID, 0);
                    viewModel.StudentName = Intent.GetStringExtra(STUDENT_NAME);
                    viewModel.StudentInital = Intent.GetStringExtra(STUDENT_INITIAL);
                    viewModel.StudentApId = Intent.GetStringExtra(STUDENT_APID);
                    viewModel.IncidentDate = Intent.GetStringExtra(INCIDENT_DATE);
                    // GetIntExtra falls back to 0 when INCIDENT_ID is absent.
                    incidentId = Intent.GetIntExtra(INCIDENT_ID, 0);
                    viewModel.Comment = Intent.GetStringExtra(COMMENT);
                }
                catch (System.Exception e)
                {
                    Utils.LogException(this, e);
                }
            }
        }
        
        private void GetPlacesFromIntent()
        {
            // Places are optional. Without the key, PlacesSelected and selectedLocationIds are
            // left untouched.
            if (Intent.Extras.ContainsKey(PLACES))
            {
                var PlaceList = Intent.GetParcelableArrayListExtra(PLACES);
                List<Entity.Place> places = new List<Entity.Place>();
                foreach (PlaceParceble parceble in PlaceList)
                {
                    places.Add(parceble.Place);
                    // Collects the incoming IncidentLocationId values alongside the Place objects.
                    viewModel.selectedLocationIds.Add(parceble.Place.IncidentLocationId);
                }

                viewModel.PlacesSelected = places;
            }
        }

        private void GetStaffFromIntent()
        {
            if (Intent.Extras.ContainsKey(STAFF_LIST))
            {
                var staffList = Intent.GetParcelableArrayListExtra(STAFF_LIST);
                List<StaffWithSelection> staffs = new List<StaffWithSelection>();
                foreach (StaffSelectionParceble parceble in staffList)
                {
                    staffs.Add(parceble.StaffWithSelection);
                    // The link id collected here is IncidentTeacherId, not the StaffId used for
                    // matching.
                    viewModel.selectedStaffIds.Add(parceble.StaffWithSelection.IncidentTeacherId);
                }

                viewModel.StaffsSelected = staffs;
            }
        }

        private void GetActionsFromIntent()
        {
            // Actions are optional and follow the same pattern as places, collecting
            // IncidentActionId.
            if (Intent.Extras.ContainsKey(INFRACTION_ACTION))
            {
                var infractionActionList = Intent.GetParcelableArrayListExtra(INFRACTION_ACTION);
                List<InfractionAction> actionsSelected = new List<InfractionAction>();
                foreach (InfractionActionParceble parceble in infractionActionList)
                {
                    actionsSelected.Add(parceble.InfractionAction);
                    viewModel.selectedActionIds.Add(parceble.InfractionAction.IncidentActionId);
                }

                viewModel.InfracionActionsSelected = actionsSelected;
            }
        }

        private void GetInfractionFromIntent()
        {
            // Unlike the other readers, this one has no ContainsKey check, so INFRACTION_LIST must
            // be present.
            var infractionList = Intent.GetParcelableArrayListExtra(INFRACTION_LIST);
            List<Infraction> infractions = new List<Infraction>();
            foreach (InfractionParceble parceble in infractionList)
            {
                infractions.Add(parceble.Infraction);
                viewModel.selectedInfractionIds.Add(parceble.Infraction.IncidentInfractionId);
            }

            viewModel.InfractionsSelected = infractions;
        }
        
        public override void SetNextOrUpdateClick()
        {
            FindViewById<TextView>(Resource.Id.tvTxt).Click += Next_Click;
        }

        private void Next_Click(object sender, System.EventArgs e)
        {
            // The returned task is not awaited, so this handler returns before the update
            // finishes.
            UpdateIncident();
        }
        
        private async Task UpdateIncident()
        {
            // Without a connection the user only gets a network message, and nothing is sent.
            if (IsInternetAvailable())
            {
                llProgress.Visibility = ViewStates.Visible;
                // The trimmed comment is stored on the view model before UpdateIncident runs.
                viewModel.Comment = FindViewById<EditText>(Resource.Id.etComment)
                    .Text.Trim();

                // The update call gets the school code and user GUID from UserDetails, plus the
                // incidentId read from the Intent.
                var result = await viewModel.UpdateIncident(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), incidentId);
                if (result.IsResponseSuccess)
                {
                    llProgress.Visibility = ViewStates.Gone;
                    incidentUpdated = true;
                    SetReturnResult();
                    Finish();
                }
                else if(result.IsUnauthorized)
                {
                    // This branch does not hide llProgress; only the success and error branches
                    // do.
                    Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    llProgress.Visibility = ViewStates.Gone;
                    // Retry calls UpdateIncident again, so the comment is re-read from the
                    // EditText on each attempt.
                    Utils.ShowErrorRetryPopup(this, () => { UpdateIncident(); }, GetString(Resource.String.message_data_load_error));
                }
            }
            else
            {
                Utils.NetworkMessage(this);
            }
        }

        private void SetReturnResult()
        {
            global::Android.Content.Intent data = new global::Android.Content.Intent();
            data.PutExtra("incidentUpdated" , incidentUpdated);
            SetResult(Result.Ok, data);
        }

        public override void SetIncidentDate()
        {
            // Only the click handler is attached here; the field's text comes from CheckForDate.
            incidentDate.Click += IncidentDate_Click;
        }

        private void IncidentDate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The incident date may be picked from one month before the originally stored date
                // up to todayDate, and the picker opens on the stored date.
                var minDate = Convert.ToDateTime(minIncidentDate);
                var maxDate = Convert.ToDateTime(todayDate);
                var currentDate = Convert.ToDateTime(viewModel.IncidentDate);
                var fragment = DatePickerFragment.NewInstance(delegate (DateTime time)
                {
                    incidentDate.Text = time.ToString(DATE_FORMATE);
                    // The view model is updated along with the field, because the action picker
                    // uses IncidentDate as its lower bound. maxActionDate and minIncidentDate are
                    // not recalculated after this change.
                    viewModel.IncidentDate = time.ToString(DATE_FORMATE);
                    selectedActionAdapter.NotifyDataSetChanged();
                }, minDate, maxDate, currentDate);
                fragment.Show(SupportFragmentManager, DatePickerFragment.TAG);
            }
            catch (System.Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

      

        public override void ActionDateSelection(InfractionAction item)
        {
            try
            {
                // Action dates may range from the current incident date to one month after the
                // originally stored date.
                var minDate = Convert.ToDateTime(viewModel.IncidentDate);
                var maxDate = Convert.ToDateTime(maxActionDate);
                var currentDate = Convert.ToDateTime(item.ActionDate);
                var fragment = DatePickerFragment.NewInstance(
                    delegate (DateTime time)
                    {
                        item.ActionDate = time.ToString(DATE_FORMATE);
                        selectedActionAdapter.NotifyDataSetChanged();
                    }, minDate, maxDate, currentDate);
                fragment.Show(SupportFragmentManager, DatePickerFragment.TAG);
            }
            catch (System.Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        public override async Task CheckForSelectedAction()
        {
            // Same rule as on the add screen: the first non-null ActionIds entry of each selected
            // infraction marks that action selected. The same precondition applies: a non-null
            // entry that parses as a short.
            if (await GetActionList())
            {
                List<int> infractionIds = new List<int>();
                foreach (var item in viewModel.Infractions)
                {
                    if (item.IsSelected)
                    {
                        var actionId = item.ActionIds
                            .Where(x => x != null).ToList()[0];
                        infractionIds.Add(short.Parse(actionId));
                    }
                }

                foreach (var action in viewModel.InfracionActions)
                {
                    if (infractionIds.Contains(action.Id))
                    {
                        action.IsSelected = true;
                    }
                }

                SetSelectedActionList();
            }
        }

        public override void RemoveInfraction(int position)
        {
            // The first row cannot be removed; an alert is shown, and the list and view model stay
            // unchanged.
            if (position == 0)
            {
                Utils.AlertMessageWithTitle(this, GetString(Resource.String.msg_general), GetString( Resource.String.message_cannot_remove_first));
                return;
            }
            else
            {
                var infractionId = selectedInfractionAdapter.GetData()[position].Id;
                selectedInfractionAdapter.GetData().RemoveAt(position);
                // FirstOrDefault must find the removed row's id among the loaded infractions, or
                // the IsSelected assignment throws.
                viewModel.Infractions.FirstOrDefault(x => x.Id == infractionId).IsSelected = false;
            }

            selectedInfractionAdapter.NotifyDataSetChanged();
        }
    }
}
