/*
 * Runs the shared screen logic for adding or editing a student's discipline incident: it fills the
 * header, wires four pickers (infractions, places, staff, actions), and shows the chosen items of
 * each in its own summary list. Each picker opens a dialog over a catalog list held on viewModel.
 * If that catalog is still null, the dialog fetches it first, with a progress bar and a retry
 * panel. Taps toggle IsSelected directly on the catalog items, and infractions, places and actions
 * are capped at five. OK rebuilds the summary adapter from the flagged items. Subclasses supply
 * date handling, incident type, action-date picking, infraction removal and loading of existing
 * data.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load.Model;
using Java.Lang;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.StudentList;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace EvveVik.Android.Activities.Discipline
{
    /// <summary>
    /// Abstract base for the add and edit incident screens. InitViews must run after viewModel is
    /// assigned, because nearly every member reads or writes the lists on viewModel.
    /// </summary>
    public abstract class AddEditIncidentBase : BaseActivity
    {
        public const string ID = "id";
        /// <summary>
        /// Computed once when the activity is constructed. It uses the current culture's
        /// abbreviated month name, a two-digit day and a four-digit year. A const declared lower in
        /// the class can be used here because consts are compile-time values.
        /// </summary>
        public readonly string todayDate = DateTime.Today.ToString(DATE_FORMATE);
        public const string DATE_FORMATE = "MMM dd, yyyy";
        public string maxActionDate = "";
        public string minIncidentDate = "";

        public const int INCIDENT_PREVIEW_REQUEST = 1063;

        /// <summary>
        /// Holds the catalogs and their IsSelected flags. The dialog adapters and summary lists
        /// point at these same item objects, so a flag change made in one place shows in all of
        /// them.
        /// </summary>
        public DisciplineViewModel viewModel;

        public const string INCIDENT_TYPE = "incidentType";
        public const string INFRACTION_ACTION = "infractionActionList";

        public const string STAFF_LIST = "staffList";

        public const string PLACES = "places";
        public const string COMMENT = "comment";

        public const string INCIDENT_DATE = "incidentDate";
        public const string INFRACTION_LIST = "infractionList";

        /// <summary>
        /// The four summary lists on the main screen. They are assigned in InitRecyclerViews, and
        /// the SetSelected* methods need them already set.
        /// </summary>
        public RecyclerView infrationRecyclerView;
        public RecyclerView placeRecylerView;
        public RecyclerView staffRecyclerView;
        public RecyclerView actionRecyclerView;

        public GenericAdapter<Infraction, InfractionSelectedViewHolder> selectedInfractionAdapter;
        public GenericAdapter<Place, InfractionSelectedViewHolder> selectedPlacesAdapter;
        public GenericAdapter<Place, CommonFiledWithCheckboxViewHolder> placesAdapter;
        public GenericAdapter<StaffWithSelection, StaffDeleteViewHolder> selectedStaffAdapter;
        public StaffListBaseAdapter staffAdapter;

        public GenericAdapter<InfractionAction, CommonFiledWithCheckboxViewHolder> actionAdapter;
        public GenericAdapter<InfractionAction, SelectedActionViewHolder> selectedActionAdapter;

        /// <summary>
        /// Each dialog field is replaced with a new dialog every time its add button is tapped. The
        /// OK handlers dismiss whichever dialog is current.
        /// </summary>
        public AlertDialog dialogInfraction, dialogStaff, dialogPlaces, dialogAction;

        public InfractionAdapter infractionAdapter;

        /// <summary>
        /// Assigned in InitViews just before CheckForDate runs, so the subclass's date logic can
        /// use it.
        /// </summary>
        public TextView incidentDate;

        public bool newIncidentAdded;
        public int incidentId;

        public const string INCIDENT_ID = "incidentId";
        public const string STUDENTID = "studentid";
        public const string STUDENT_NAME = "studentName";
        public const string STUDENT_INITIAL = "studentIntail";
        public const string STUDENT_APID = "studentApId";

        /// <summary>
        /// These belong to the staff dialog that is open now and are reassigned each time it opens.
        /// The search observer and no-data handler reach the dialog's views through them.
        /// </summary>
        private EditText edtSearch;
        private Button btnClear;
        private TextView noStaffView;
        private RecyclerView staffListRecyclerView;

        /// <summary>
        /// Subscription to the throttled search stream. It is created when the staff dialog opens
        /// and disposed in Ok_Staff_Click.
        /// </summary>
        private IDisposable subcrible;

        public LinearLayout llProgress;

        /// <summary>
        /// Fills the header and comment from viewModel, then sets up the lists, date, incident
        /// type, picture, listeners and incident data in that order. Any exception is logged and
        /// not rethrown, so a failure partway through leaves the later steps undone.
        /// </summary>
        public void InitViews()
        {
            try
            {
                FindViewById<TextView>(Resource.Id.tvParentName).Text = viewModel.StudentName;
                EditText comment = FindViewById<EditText>(Resource.Id.etComment);
                comment.Text = viewModel.Comment;
                llProgress = FindViewById<LinearLayout>(Resource.Id.llProgress);

                llProgress.Visibility = ViewStates.Gone;

                // This must come before anything that builds a summary adapter, because those
                // methods call SetAdapter on these recycler views.
                InitRecyclerViews();

                incidentDate = FindViewById<TextView>(Resource.Id.txtDate);
                CheckForDate();
                CheckForIncidentType();
                // The student's initials are passed along with the id, so there is text to show
                // when no picture is available.
                DownloadProfilePicture(KEY_PIC_STUDENT, viewModel.StudentId, FindViewById<ImageView>(Resource.Id.ivParentProfile), viewModel.StudentInital);
                SetListener();
                // Runs last, after the list views and click handlers exist, so data loaded by the
                // subclass has views to fill.
                IncidentDataAsync();
            }
            catch (System.Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Attaches handlers with +=, so calling this more than once would fire each handler
        /// several times per tap. The back arrow behaves like the system back button.
        /// </summary>
        private void SetListener()
        {
            FindViewById<LinearLayout>(Resource.Id.btnAddInfraction).Click += AddInfraction_Click;
            FindViewById<LinearLayout>(Resource.Id.btnAddPlace).Click += AddPlaces_Click;
            FindViewById<LinearLayout>(Resource.Id.btnAddStaff).Click += AddStaff_Click;
            FindViewById<LinearLayout>(Resource.Id.btnAddAction).Click += AddAction_Click;
            FindViewById<RelativeLayout>(Resource.Id.rlBack).Click += (e, s) => OnBackPressed();
            SetNextOrUpdateClick();
            SetIncidentDate();
        }

        /// <summary>
        /// Subclass hook called from InitViews after the date check.
        /// </summary>
        public abstract void CheckForIncidentType();

        /// <summary>
        /// Subclass hook called from InitViews once incidentDate has been found.
        /// </summary>
        public abstract void CheckForDate();

        public abstract void GetArgument();

        /// <summary>
        /// Subclass wires the main save button here; it runs from SetListener.
        /// </summary>
        public abstract void SetNextOrUpdateClick();

        public abstract void SetIncidentDate();

        /// <summary>
        /// Passes only if at least one infraction is flagged; otherwise it shows a validation alert
        /// and returns false. Places, staff and actions are not checked. viewModel.Infractions must
        /// not be null here.
        /// </summary>
        public bool Validate()
        {
            bool validator = false;
            var selectedInfractions = viewModel.Infractions.Where(X => X.IsSelected).ToList();
            if (selectedInfractions == null || selectedInfractions.Count == 0)
            {
                Utils.AlertMessageWithTitle(this, GetString(Resource.String.validation), GetString(Resource.String.no_infraction_selected_warning));
            }
            else
            {
                validator = true;
            }
            return validator;
        }

        #region Action

        /// <summary>
        /// Subclass loads or prepares the incident's data; it is called at the end of InitViews.
        /// </summary>
        public abstract void IncidentDataAsync();

        /// <summary>
        /// Builds a new dialog that cannot be cancelled, titled for actions, and hides the
        /// secondary add button. The width is set after Show so that the dialog's own layout pass
        /// does not replace it: for example, a 1080 px wide device gives 980 px. The transparent
        /// window background lets the inflated layout's background show.
        /// </summary>
        private void AddAction_Click(object sender, System.EventArgs e)
        {
            try
            {
                dialogAction = new AlertDialog.Builder(this).Create();
                View dialogView = LayoutInflater.Inflate(Resource.Layout.generic_dialog_layout, null);
                dialogView.FindViewById<TextView>(Resource.Id.txtName).Text = Resources.GetString(Resource.String.select_actions);
                var btnAdd = dialogView.FindViewById<TextView>(Resource.Id.txtOk);
                dialogView.FindViewById<TextView>(Resource.Id.txtAdd).Visibility = ViewStates.Gone;
                btnAdd.Click += Action_TxtOk_Click;
                LoadActionList(dialogView);
                dialogAction.SetCancelable(false);
                dialogAction.SetView(dialogView);
                dialogAction.Show();
                dialogAction.Window.SetLayout(Reusables.DeviceWidthPixal - 100, LinearLayout.LayoutParams.WrapContent);
                dialogAction.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            }
            catch (System.Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Selections were already written to the catalog items while tapping, so closing the
        /// dialog only needs to rebuild the summary list. There is no cancel path that undoes the
        /// changes.
        /// </summary>
        private void Action_TxtOk_Click(object sender, System.EventArgs e)
        {
            if (dialogAction != null) dialogAction.Dismiss();
            SetSelectedActionList();
        }

        public abstract Task CheckForSelectedAction();

        /// <summary>
        /// Tuple order is progress bar, retry panel, recycler view. A cached catalog is shown at
        /// once; a null one is fetched. The fetch task is not awaited, so the dialog appears while
        /// loading. Retry hides the panel and fetches again.
        /// </summary>
        private void LoadActionList(View view)
        {
            var parent_completed = PrepareDialogViews(view);
            view.FindViewById<TextView>(Resource.Id.btnRetry).Click += (sender, e) =>
            {
                parent_completed.Item2.Visibility = ViewStates.Gone;
                CheckForActionData(parent_completed.Item1, parent_completed.Item3, parent_completed.Item2);
            };
            if (viewModel.InfracionActions == null)
            {
                CheckForActionData(parent_completed.Item1, parent_completed.Item3, parent_completed.Item2);
            }
            else
            {
                SetActionList(parent_completed.Item3);
            }
        }

        /// <summary>
        /// Binds each row's check icon to IsSelected and tags the row with its position for the
        /// click handler. Removing the handler before adding it keeps a recycled view holder from
        /// collecting duplicate handlers.
        /// </summary>
        public void SetActionList(RecyclerView recyclerView)
        {
            actionAdapter = new GenericAdapter<InfractionAction, CommonFiledWithCheckboxViewHolder>(viewModel.InfracionActions, (item, viewHolder, position) =>
            {
                viewHolder.Desc.Text = item.Description;
                if (item.IsSelected)
                {
                    viewHolder.Checbox.SetImageResource(Resource.Drawable.ic_check_circle_black_24dp);
                }
                else
                {
                    viewHolder.Checbox.SetImageResource(Resource.Drawable.ic_unckeck_circle_gray);
                }

                viewHolder.ItemView.Tag = position;
                viewHolder.ItemView.Click -= Action_Item_Click;
                viewHolder.ItemView.Click += Action_Item_Click;
            }, Resource.Layout.generic_list_item_base_with_checkbox);

            recyclerView.SetAdapter(actionAdapter);
        }

        /// <summary>
        /// Unselecting is allowed at any time. Selecting is refused once five are already flagged:
        /// with five selected, a tap on a sixth shows the alert and changes nothing.
        /// NotifyDataSetChanged redraws the check icons.
        /// </summary>
        private void Action_Item_Click(object sender, System.EventArgs e)
        {
            int position = (int)((View)sender).Tag;
            var selecteditem = actionAdapter.GetData()[position];
            if (selecteditem.IsSelected)
            {
                selecteditem.IsSelected = false;
                actionAdapter.NotifyDataSetChanged();
            }
            else if (GetSelectedActionsCount() >= 5)
            {
                Utils.AlertMessageWithTitle(this, GetString(Resource.String.validation), GetString(Resource.String.no_more_than_5_selectable));
            }
            else
            {
                selecteditem.IsSelected = true;
                actionAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Counts flagged items across the whole catalog, not just the visible rows, and returns 0
        /// if there is no data.
        /// </summary>
        private int GetSelectedActionsCount()
        {
            if (actionAdapter.GetData() != null)
            {
                return actionAdapter.GetData().Count(x => x.IsSelected);
            }
            return 0;
        }

        /// <summary>
        /// Shows the progress bar while GetActionList runs. On success it binds the list; on
        /// failure it reveals the retry panel.
        /// </summary>
        private async Task CheckForActionData(ProgressBar progress, RecyclerView recyclerView, LinearLayout llRetry)
        {
            progress.Visibility = ViewStates.Visible;
            var status = await GetActionList();
            progress.Visibility = ViewStates.Gone;
            if (status)
            {
                SetActionList(recyclerView);
            }
            else
            {
                llRetry.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// The summary adapter is built over a new list of the flagged items, so removing a row
        /// there does not shrink the catalog. When the catalog is null or empty, nothing is rebuilt
        /// and the previous summary stays.
        /// </summary>
        public void SetSelectedActionList()
        {
            if (viewModel.InfracionActions != null && viewModel.InfracionActions.Count > 0)
            {
                var selectedactions = viewModel.InfracionActions.Where(X => X.IsSelected).ToList();
                selectedActionAdapter = new GenericAdapter<InfractionAction, SelectedActionViewHolder>(selectedactions, (item, viewHolder, position) =>
                {
                    viewHolder.Name.Text = item.Description;
                    viewHolder.ActionDate.Text = item.ActionDate;
                    viewHolder.ActionDate.Tag = position;
                    viewHolder.ActionDate.Click -= ActionDate_Click;
                    viewHolder.ActionDate.Click += ActionDate_Click;
                    viewHolder.Remove.Tag = position;
                    // The adapter decides per position whether this row draws its divider.
                    if (selectedActionAdapter.ShowDivider(position))
                    {
                        viewHolder.Divider.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        viewHolder.Divider.Visibility = ViewStates.Gone;
                    }
                    viewHolder.Remove.Click -= Remove_Action;
                    viewHolder.Remove.Click += Remove_Action;
                }, Resource.Layout.incident_base_view);
                actionRecyclerView.SetAdapter(selectedActionAdapter);
            }
        }

        /// <summary>
        /// Passes the shared catalog item itself, so a date the subclass sets on it is what the
        /// summary row shows when it is next bound.
        /// </summary>
        private void ActionDate_Click(object sender, System.EventArgs e)
        {
            int position = (int)((View)sender).Tag;
            var selecteditem = selectedActionAdapter.GetData()[position];
            ActionDateSelection(selecteditem);
        }

        public abstract void ActionDateSelection(InfractionAction item);

        /// <summary>
        /// Removes the row from the summary list and clears the flag on the catalog item with the
        /// same Id, so the row shows unchecked the next time the dialog opens. For example, with
        /// summary [id 3, id 7], removing position 0 leaves [id 7]. The rebind then retags that
        /// row's Remove button as position 0.
        /// </summary>
        private void Remove_Action(object sender, System.EventArgs e)
        {
            int position = (int)((View)sender).Tag;
            var actionId = selectedActionAdapter.GetData()[position].Id;
            selectedActionAdapter.GetData().RemoveAt(position);
            viewModel.InfracionActions.FirstOrDefault(x => x.Id == actionId).IsSelected = false;
            selectedActionAdapter.NotifyDataSetChanged();
        }

        #endregion

        #region Infraction

        /// <summary>
        /// Same dialog pattern as actions, but the infraction list is never fetched here. It comes
        /// straight from viewModel.Infractions through InfractionAdapter.
        /// </summary>
        private void AddInfraction_Click(object sender, System.EventArgs e)
        {
            try
            {
                dialogInfraction = new AlertDialog.Builder(this).Create();
                View dialogView = LayoutInflater.Inflate(Resource.Layout.generic_dialog_layout, null);
                dialogView.FindViewById<TextView>(Resource.Id.txtName).Text = Resources.GetString(Resource.String.select_infraction);
                var btnAdd = dialogView.FindViewById<TextView>(Resource.Id.txtOk);
                dialogView.FindViewById<TextView>(Resource.Id.txtAdd).Visibility = ViewStates.Gone;
                btnAdd.Click += Infraction_ok_Click;
                LoadInfractionList(dialogView);
                dialogInfraction.SetCancelable(false);
                dialogInfraction.SetView(dialogView);
                dialogInfraction.Show();
                dialogInfraction.Window.SetLayout(Reusables.DeviceWidthPixal - 100, LinearLayout.LayoutParams.WrapContent);
                dialogInfraction.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            }
            catch (System.Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Copies the adapter's full data back into viewModel.Infractions before building the
        /// summary, so the summary reads the same objects the dialog toggled.
        /// </summary>
        private void Infraction_ok_Click(object sender, System.EventArgs e)
        {
            dialogInfraction.Dismiss();
            viewModel.Infractions = infractionAdapter.GetAllData();
            SetSelectedInfraction();
        }

        /// <summary>
        /// Progress and retry are hidden for good because this dialog does no fetch. The list
        /// height is three fifths of the device height, multiplied before dividing in integers:
        /// 2000 px × 3 = 6000, and 6000 / 5 = 1200 px.
        /// </summary>
        private void LoadInfractionList(View view)
        {

            view.FindViewById<ProgressBar>(Resource.Id.progrss_bar).Visibility = ViewStates.Gone;
            view.FindViewById<LinearLayout>(Resource.Id.llRetry).Visibility = ViewStates.Gone;
            RecyclerView recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.LayoutParameters.Height = (Reusables.DeviceHeightPixal) * 3 / 5;

            SetInfractionList(recyclerView);
        }

        /// <summary>
        /// A new adapter is created each time the dialog opens. Its ItemClick reports the tapped
        /// position, which is then looked up in GetAllData.
        /// </summary>
        private void SetInfractionList(RecyclerView recyclerView)
        {
            infractionAdapter = new InfractionAdapter(viewModel.Infractions);
            infractionAdapter.ItemClick += Adapter_Infraction_ItemClick;
            recyclerView.SetAdapter(infractionAdapter);
        }

        #endregion

        #region Places

        /// <summary>
        /// Same dialog pattern as actions, using the places catalog and its own OK handler.
        /// </summary>
        private void AddPlaces_Click(object sender, System.EventArgs e)
        {
            try
            {
                dialogPlaces = new AlertDialog.Builder(this).Create();
                View dialogView = LayoutInflater.Inflate(Resource.Layout.generic_dialog_layout, null);
                dialogView.FindViewById<TextView>(Resource.Id.txtName).Text = Resources.GetString(Resource.String.select_place);
                var btnAdd = dialogView.FindViewById<TextView>(Resource.Id.txtOk);
                dialogView.FindViewById<TextView>(Resource.Id.txtAdd).Visibility = ViewStates.Gone;
                btnAdd.Click += Places_ok_Click;
                LoadPlacesList(dialogView);
                dialogPlaces.SetCancelable(false);
                dialogPlaces.SetView(dialogView);
                dialogPlaces.Show();
                dialogPlaces.Window.SetLayout(Reusables.DeviceWidthPixal - 100, LinearLayout.LayoutParams.WrapContent);
                dialogPlaces.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            }
            catch (System.Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Mirrors LoadActionList: it shows a cached places list, or fetches when viewModel.Places
        /// is null, with a retry that fetches again.
        /// </summary>
        private void LoadPlacesList(View view)
        {
            var parent_completed = PrepareDialogViews(view);
            view.FindViewById<TextView>(Resource.Id.btnRetry).Click += (sender, e) =>
            {
                parent_completed.Item2.Visibility = ViewStates.Gone;
                CheckForPlacesData(parent_completed.Item1, parent_completed.Item3, parent_completed.Item2);
            };
            if (viewModel.Places == null)
            {
                CheckForPlacesData(parent_completed.Item1, parent_completed.Item3, parent_completed.Item2);
            }
            else
            {
                SetPlaceList(parent_completed.Item3);
            }
        }

        /// <summary>
        /// On success binds the places list; on failure shows the retry panel. The progress bar is
        /// visible only while the request runs.
        /// </summary>
        public async Task CheckForPlacesData(ProgressBar progress, RecyclerView recyclerView, LinearLayout llRetry)
        {
            progress.Visibility = ViewStates.Visible;
            var status = await GetPlaceList();
            progress.Visibility = ViewStates.Gone;
            if (status)
            {
                SetPlaceList(recyclerView);
            }
            else
            {
                llRetry.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Same binding as the action list: check icon from IsSelected, position stored in the row
        /// tag, and the click handler detached before it is attached.
        /// </summary>
        private void SetPlaceList(RecyclerView recyclerView)
        {
            placesAdapter = new GenericAdapter<Place, CommonFiledWithCheckboxViewHolder>(viewModel.Places, (item, viewHolder, position) =>
            {
                viewHolder.Desc.Text = item.Description;
                if (item.IsSelected)
                {
                    viewHolder.Checbox.SetImageResource(Resource.Drawable.ic_check_circle_black_24dp);
                }
                else
                {
                    viewHolder.Checbox.SetImageResource(Resource.Drawable.ic_unckeck_circle_gray);
                }

                viewHolder.ItemView.Tag = position;
                viewHolder.ItemView.Click -= Place_Item_Click;
                viewHolder.ItemView.Click += Place_Item_Click;
            }, Resource.Layout.generic_list_item_base_with_checkbox);

            recyclerView.SetAdapter(placesAdapter);
        }

        /// <summary>
        /// Same five-item cap as actions, with its own alert text. Unselecting is never blocked.
        /// </summary>
        private void Place_Item_Click(object sender, System.EventArgs e)
        {
            int position = (int)((View)sender).Tag;
            var selecteditem = placesAdapter.GetData()[position];
            if (selecteditem.IsSelected)
            {
                selecteditem.IsSelected = false;
                placesAdapter.NotifyDataSetChanged();
            }
            else if (GetSelectedPlacesCount() >= 5)
            {
                Utils.AlertMessageWithTitle(this, GetString(Resource.String.validation), GetString(Resource.String.no_more_places_selectable));
            }
            else
            {
                selecteditem.IsSelected = true;
                placesAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Counts flagged places across the whole places catalog; returns 0 without data.
        /// </summary>
        private int GetSelectedPlacesCount()
        {
            if (placesAdapter.GetData() != null)
            {
                return placesAdapter.GetData().Count(x => x.IsSelected);
            }
            return 0;
        }

        /// <summary>
        /// Closes the dialog, then rebuilds the places summary from the current flags.
        /// </summary>
        private void Places_ok_Click(object sender, System.EventArgs e)
        {
            if (dialogPlaces != null) dialogPlaces.Dismiss();
            SetSelectedPlaceList();
        }

        /// <summary>
        /// Same toggle rule with the five-infraction cap. The position indexes the adapter's full
        /// data list.
        /// </summary>
        private void Adapter_Infraction_ItemClick(object sender, int position)
        {
            var selecteditem = infractionAdapter.GetAllData()[position];
            if (selecteditem.IsSelected)
            {
                selecteditem.IsSelected = false;
                infractionAdapter.NotifyDataSetChanged();
            }
            else if (GetSelectedInfractionCount() >= 5)
            {
                Utils.AlertMessageWithTitle(this, GetString(Resource.String.validation), GetString(Resource.String.no_more_than_5_infraction_selectable));
            }
            else
            {
                selecteditem.IsSelected = true;
                infractionAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Counts flagged infractions over the adapter's full data; returns 0 without data.
        /// </summary>
        private int GetSelectedInfractionCount()
        {
            if (infractionAdapter.GetAllData() != null)
            {
                return infractionAdapter.GetAllData().Count(x => x.IsSelected);
            }
            return 0;
        }

        /// <summary>
        /// Unlike places and actions, this has no null or empty guard, so viewModel.Infractions
        /// must be set before it runs. A summary with zero rows is still assigned when nothing is
        /// flagged.
        /// </summary>
        public void SetSelectedInfraction()
        {
            var selectedInfractions = viewModel.Infractions.Where(X => X.IsSelected).ToList();
            selectedInfractionAdapter = new GenericAdapter<Infraction, InfractionSelectedViewHolder>(selectedInfractions, (item, viewHolder, position) =>
            {
                viewHolder.Name.Text = item.Description;
                viewHolder.Remove.Tag = position;
                if (selectedInfractionAdapter.ShowDivider(position))
                {
                    viewHolder.Divider.Visibility = ViewStates.Visible;
                }
                else
                {
                    viewHolder.Divider.Visibility = ViewStates.Gone;
                }
                viewHolder.Remove.Click -= RemoveInfraction;
                viewHolder.Remove.Click += RemoveInfraction;
            }, Resource.Layout.incident_base_view);
            infrationRecyclerView.SetAdapter(selectedInfractionAdapter);
        }

        /// <summary>
        /// Reads the row position from the button tag and hands it to the subclass, which decides
        /// how the infraction lists are updated.
        /// </summary>
        private void RemoveInfraction(object sender, System.EventArgs e)
        {
            int position = (int)((View)sender).Tag;
            RemoveInfraction(position);
        }

        public abstract void RemoveInfraction(int position);

        /// <summary>
        /// Snapshot of flagged places shown on the main screen. It is skipped when the catalog is
        /// null or empty.
        /// </summary>
        public void SetSelectedPlaceList()
        {
            if (viewModel.Places != null && viewModel.Places.Count > 0)
            {
                var selectedplaces = viewModel.Places.Where(X => X.IsSelected).ToList();
                selectedPlacesAdapter = new GenericAdapter<Place, InfractionSelectedViewHolder>(selectedplaces, (item, viewHolder, position) =>
                {
                    viewHolder.Name.Text = item.Description;
                    viewHolder.Remove.Tag = position;
                    if (selectedPlacesAdapter.ShowDivider(position))
                    {
                        viewHolder.Divider.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        viewHolder.Divider.Visibility = ViewStates.Gone;
                    }
                    viewHolder.Remove.Click -= RemovePlace;
                    viewHolder.Remove.Click += RemovePlace;
                }, Resource.Layout.incident_base_view);
                placeRecylerView.SetAdapter(selectedPlacesAdapter);
            }
        }

        /// <summary>
        /// Removes the summary row and clears the matching catalog flag by Id, the same way
        /// Remove_Action does.
        /// </summary>
        private void RemovePlace(object sender, System.EventArgs e)
        {
            int position = (int)((View)sender).Tag;
            var placeId = selectedPlacesAdapter.GetData()[position].Id;
            selectedPlacesAdapter.GetData().RemoveAt(position);
            viewModel.Places.FirstOrDefault(x => x.Id == placeId).IsSelected = false;
            selectedPlacesAdapter.NotifyDataSetChanged();
        }

        #endregion

        #region Staff

        /// <summary>
        /// Builds the staff summary from flagged staff. Each bind starts a picture download, with
        /// the initials used as fallback text.
        /// </summary>
        public void SetSelectedStaffList()
        {
            if (viewModel.Staffs != null && viewModel.Staffs.Count > 0)
            {
                UserDetails.GetSchoolCode();
                var selectedStaffs = viewModel.Staffs.Where(x => x.IsSelected).ToList();
                selectedStaffAdapter = new GenericAdapter<StaffWithSelection, StaffDeleteViewHolder>(selectedStaffs, (item, viewHolder, position) =>
                {
                    viewHolder.StudentName.Text = item.FullName;
                    DownloadProfilePicture(KEY_PIC_STAFF, item.StaffId, viewHolder.StudentPic, item.Initials);
                    viewHolder.Delete.Tag = position;
                    viewHolder.Delete.Click -= Staff_Delete;
                    viewHolder.Delete.Click += Staff_Delete;
                }, Resource.Layout.selected_staff_base_view);
                staffRecyclerView.SetAdapter(selectedStaffAdapter);
            }
        }

        /// <summary>
        /// Matches the catalog entry by StaffId rather than position, because the summary list's
        /// positions differ from the catalog's.
        /// </summary>
        private void Staff_Delete(object sender, System.EventArgs e)
        {
            int position = (int)((View)sender).Tag;
            var staffId = selectedStaffAdapter.GetData()[position].StaffId;
            selectedStaffAdapter.GetData().RemoveAt(position);
            viewModel.Staffs.FirstOrDefault(x => x.StaffId == staffId).IsSelected = false;
            selectedStaffAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Builds a Glide request for the address formed by appending the staff id to
        /// DUMMY_PIC_URL. The picture type and school code travel as request headers. The listener
        /// swaps between the initials label and the image depending on the result.
        /// </summary>
        private void LoadStaffPicture(int staffId, ImageView studentPic, TextView sudentInit, string schoolCode)
        {
            GlideUrl glideUrl = new GlideUrl(DUMMY_PIC_URL + staffId.ToString(),
                       new Bumptech.Glide.Load.Model.LazyHeaders.Builder()
                       .AddHeader(KEY_PIC_TYPE, KEY_PIC_STAFF)
                       .AddHeader(KEY_PIC_SCHOOL, schoolCode)
                       .Build());
            var log = "INIT=" + sudentInit.Text;
            Utils.LogDebug("TAG", log);
            var request = Glide.With(this)
               .AsBitmap()
               .Load(glideUrl)
               .Listener(new ImageTeacherListener(sudentInit, studentPic))
               .Apply(Utils.ImageRequestOptions())
               .Into(studentPic);
        }

        /// <summary>
        /// Uses the search layout instead of the generic one. The dialog's views are stored in
        /// fields so the search and no-data callbacks can reach them, and the search field must be
        /// assigned before SetTextChangeListener. The size is 90% by 70% of the device: 1080 × 2000
        /// px gives 972 × 1400 px.
        /// </summary>
        private void AddStaff_Click(object sender, System.EventArgs e)
        {
            try
            {
                dialogStaff = new AlertDialog.Builder(this).Create();
                View dialogView = LayoutInflater.Inflate(Resource.Layout.others_search_alert_layout, null);
                dialogView.FindViewById<TextView>(Resource.Id.txtName).Text = Resources.GetString(Resource.String.select_staffs);
                var btnAdd = dialogView.FindViewById<TextView>(Resource.Id.txtOk);
                dialogView.FindViewById<TextView>(Resource.Id.txtAdd).Visibility = ViewStates.Gone;
                edtSearch = dialogView.FindViewById<EditText>(Resource.Id.edt_comment);
                noStaffView = dialogView.FindViewById<TextView>(Resource.Id.txtNodata);
                noStaffView.Visibility = ViewStates.Gone;
                btnClear = dialogView.FindViewById<Button>(Resource.Id.btnClear);
                btnClear.Click += BtnClear_Click;
                btnClear.Visibility = ViewStates.Gone;
                SetTextChangeListener();
                btnAdd.Click += Ok_Staff_Click;
                LoadStaffList(dialogView);
                dialogStaff.SetCancelable(false);
                dialogStaff.SetView(dialogView);
                dialogStaff.Show();
                dialogStaff.Window.SetLayout((int)(Reusables.DeviceWidthPixal * 0.9), (int)(Reusables.DeviceHeightPixal * 0.7));
                dialogStaff.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            }
            catch (System.Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void BtnClear_Click(object sender, System.EventArgs e)
        {
            ClearSearch();
        }

        /// <summary>
        /// Clearing the text raises TextChanged, so the stream then sends an empty query, which
        /// refilters the list and hides the clear button.
        /// </summary>
        private void ClearSearch()
        {
            if (edtSearch != null)
                edtSearch.Text = "";
        }

        /// <summary>
        /// Turns each TextChanged event into trimmed text. Throttle passes a value only after 100
        /// ms with no further typing, and DistinctUntilChanged drops a value equal to the last one:
        /// "ab" followed by "ab " trims to "ab" again and is suppressed. Throttle emits on a
        /// background scheduler, so the observer's callbacks marshal to the UI thread.
        /// </summary>
        private void SetTextChangeListener()
        {
            var throttledSearchStream = Observable.FromEventPattern(edtSearch, "TextChanged")
                .Select(_ => ((EditText)edtSearch).Text.Trim())
                .SubscribeOn(System.Reactive.Concurrency.Scheduler.Default)
                .ObserveOn(System.Reactive.Concurrency.Scheduler.CurrentThread)
                .Throttle(TimeSpan.FromSeconds(0.1))
                .DistinctUntilChanged();
            subcrible = throttledSearchStream.Subscribe(new ConsoleObserver<string>(this));
        }

        /// <summary>
        /// Receives the throttled search text. OnNext filters the staff list and toggles the clear
        /// button, while completion and error do nothing.
        /// </summary>
        public class ConsoleObserver<T> : System.IObserver<string>
        {
            private readonly AddEditIncidentBase activity;

            public ConsoleObserver(AddEditIncidentBase _activity)
            {
                this.activity = _activity;
            }
            public void OnCompleted()
            {

            }

            public void OnError(System.Exception error)
            {

            }

            public void OnNext(string value)
            {
                activity.SearchTeacher(value);
                // A non-empty trimmed query shows the clear button; an empty one, such as "   ",
                // hides it.
                if (!string.IsNullOrEmpty(value) && value.Length >= 1)
                {
                    activity.ShowHideClearButton(true);
                }
                else
                {
                    activity.ShowHideClearButton(false);
                }
            }
        }

        /// <summary>
        /// Glide callback that switches a row between the picture and the initials label. The
        /// constructor first assumes the picture will load, and a failure brings the initials back.
        /// Returning false from both callbacks leaves Glide's normal target handling in place.
        /// </summary>
        private class ImageTeacherListener : Java.Lang.Object, Bumptech.Glide.Request.IRequestListener
        {
            private readonly TextView profileText;
            private readonly ImageView profileImage;

            public ImageTeacherListener(TextView _profileText, ImageView _profileImage)
            {
                profileText = _profileText;
                profileImage = _profileImage;
                profileText.Visibility = ViewStates.Gone;
                profileImage.Visibility = ViewStates.Visible;
            }

            public bool OnLoadFailed(Bumptech.Glide.Load.Engine.GlideException p0, Java.Lang.Object p1, Bumptech.Glide.Request.Target.ITarget p2, bool p3)
            {
                profileText.Visibility = ViewStates.Visible;
                profileImage.Visibility = ViewStates.Gone;
                return false;
            }

            public bool OnResourceReady(Java.Lang.Object bitmapDrawable, Java.Lang.Object path, Bumptech.Glide.Request.Target.ITarget imageView, Bumptech.Glide.Load.DataSource p3, bool p4)
            {
                profileText.Visibility = ViewStates.Gone;
                profileImage.Visibility = ViewStates.Visible;
                return false;
            }
        }


        /// <summary>
        /// Disposing the subscription stops search events from the closing dialog's text field. A
        /// fresh subscription is made the next time the dialog opens. The summary is rebuilt from
        /// the current flags either way.
        /// </summary>
        private void Ok_Staff_Click(object sender, System.EventArgs e)
        {
            if (dialogStaff != null)
            {
                subcrible.Dispose();
                dialogStaff.Dismiss();
            }
            SetSelectedStaffList();
        }

        /// <summary>
        /// Same as PrepareDialogViews except the list height is not overridden, since this dialog's
        /// window has a fixed size. The recycler view is kept in a field for
        /// StaffAdapter_ShowNoData.
        /// </summary>
        private void LoadStaffList(View view)
        {
            ProgressBar progress = view.FindViewById<ProgressBar>(Resource.Id.progrss_bar);
            progress.Visibility = ViewStates.Gone;
            LinearLayout llRetry = view.FindViewById<LinearLayout>(Resource.Id.llRetry);
            llRetry.Visibility = ViewStates.Gone;
            staffListRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            staffListRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            view.FindViewById<TextView>(Resource.Id.btnRetry).Click += (sender, e) =>
            {
                llRetry.Visibility = ViewStates.Gone;
                CheckForStaffData(progress, staffListRecyclerView, llRetry);
            };
            if (viewModel.Staffs == null)
            {
                CheckForStaffData(progress, staffListRecyclerView, llRetry);
            }
            else
            {
                SetStaffList(staffListRecyclerView);
            }
        }

        /// <summary>
        /// Shows progress during GetStaffList. On success it binds the staff adapter; otherwise it
        /// shows the retry panel.
        /// </summary>
        private async Task CheckForStaffData(ProgressBar progress, RecyclerView recyclerView, LinearLayout llRetry)
        {
            progress.Visibility = ViewStates.Visible;
            var status = await GetStaffList();
            progress.Visibility = ViewStates.Gone;
            if (status)
            {
                SetStaffList(recyclerView);
            }
            else
            {
                llRetry.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// The adapter gets the school code along with the shared staff list. ShowNoData lets it
        /// swap the list for the no-data label when filtering leaves nothing.
        /// </summary>
        private void SetStaffList(RecyclerView recyclerView)
        {
            UserDetails.GetSchoolCode();
            staffAdapter = new StaffListBaseAdapter(this, viewModel.Staffs, UserDetails.GetSchoolCode());
            staffAdapter.ShowNoData += StaffAdapter_ShowNoData;
            recyclerView.SetAdapter(staffAdapter);
        }

        /// <summary>
        /// Marshalled to the UI thread, so the visibility change is safe whichever thread raises
        /// the event. True hides the list and shows the label; false does the reverse.
        /// </summary>
        private void StaffAdapter_ShowNoData(object sender, bool showHide)
        {
            RunOnUiThread(() =>
            {
                if (showHide)
                {
                    noStaffView.Visibility = ViewStates.Visible;
                    staffListRecyclerView.Visibility = ViewStates.Gone;
                }
                else
                {
                    noStaffView.Visibility = ViewStates.Gone;
                    staffListRecyclerView.Visibility = ViewStates.Visible;
                }
            });
        }

        #endregion

        /// <summary>
        /// Hides progress and retry, gives the list a vertical layout manager and sets its height
        /// to three fifths of the device height. Returns the three views in the order the callers'
        /// Item1, Item2 and Item3 expect.
        /// </summary>
        private (ProgressBar, LinearLayout, RecyclerView) PrepareDialogViews(View view)
        {
            ProgressBar progress = view.FindViewById<ProgressBar>(Resource.Id.progrss_bar);
            progress.Visibility = ViewStates.Gone;
            LinearLayout llRetry = view.FindViewById<LinearLayout>(Resource.Id.llRetry);
            llRetry.Visibility = ViewStates.Gone;
            RecyclerView recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.LayoutParameters.Height = (Reusables.DeviceHeightPixal) * 3 / 5;
            return (progress, llRetry, recyclerView);
        }

        /// <summary>
        /// Gives each summary list a vertical layout manager. RecyclerView displays nothing until
        /// it has one.
        /// </summary>
        private void InitRecyclerViews()
        {
            infrationRecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewInfraction);
            infrationRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            placeRecylerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewPlaces);
            placeRecylerView.SetLayoutManager(new LinearLayoutManager(this));
            staffRecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewStaffs);
            staffRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            actionRecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewAction);
            actionRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
        }

        /// <summary>
        /// Returns true only for a successful response with at least one item, and only then
        /// replaces viewModel.Infractions. An empty or failed response leaves the old list
        /// untouched. An unauthorized response also shows the unauthorized alert.
        /// </summary>
        public async Task<bool> GetInfractionList()
        {
            var response = await viewModel.GetInfractions(UserDetails.GetSchoolCode());
            if (response.IsResponseSuccess)
            {
                if (response.Response.Count > 0)
                {
                    viewModel.Infractions = response.Response;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (response.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(this);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Same rule as GetInfractionList for places: the catalog is replaced only when the server
        /// returns one or more entries.
        /// </summary>
        public async Task<bool> GetPlaceList()
        {
            var response = await viewModel.GetPlaces(UserDetails.GetSchoolCode());
            if (response.IsResponseSuccess)
            {
                if (response.Response.Count > 0)
                {
                    viewModel.Places = response.Response;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (response.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(this);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Only the first response element's StaffDetails are used. The staff list is rebuilt from
        /// scratch with every entry unselected, so a fetch discards earlier selections. ApId gets a
        /// leading "#": an ApId of 42 becomes "#42".
        /// </summary>
        public async Task<bool> GetStaffList()
        {
            var response = await viewModel.GetStaffs(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid());
            if (response.IsResponseSuccess)
            {
                if (response.Response.Count > 0)
                {
                    var data = response.Response[0].StaffDetails;
                    viewModel.Staffs = new List<StaffWithSelection>();
                    foreach (var d in data)
                    {
                        viewModel.Staffs.Add(new StaffWithSelection
                        {
                            FullName = d.FullName,
                            Initials = d.Initials,
                            IsSelected = false,
                            StaffId = d.StaffId,
                            ApId = "#" + d.ApId
                        });
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (response.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(this);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the action catalog and sets each action's date to todayDate, so every action
        /// starts dated to the day the activity was created. As with the other fetches, an empty
        /// response returns false and keeps the previous list.
        /// </summary>
        public async Task<bool> GetActionList()
        {
            var response = await viewModel.GetActions(UserDetails.GetSchoolCode());
            if (response.IsResponseSuccess)
            {
                if (response.Response.Count > 0)
                {
                    var data = response.Response;
                    viewModel.InfracionActions = new List<InfractionAction>();
                    foreach (var d in data)
                    {
                        d.ActionDate = todayDate;
                        viewModel.InfracionActions.Add(d);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (response.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(this);
                return false;
            }

            return false;
        }

        /// <summary>
        /// The adapter is null until the staff list has loaded, so the null-conditional skips
        /// filtering for text typed earlier. The filter runs on the UI thread.
        /// </summary>
        private void SearchTeacher(string nameOrId)
        {
            RunOnUiThread(() => staffAdapter?.FilterList(nameOrId));
        }

        /// <summary>
        /// Marshalled to the UI thread because the throttled search stream calls this from a
        /// background scheduler.
        /// </summary>
        private void ShowHideClearButton(bool value)
        {
            RunOnUiThread(() =>
            {
                if (value)
                {
                    btnClear.Visibility = ViewStates.Visible;
                }
                else
                {
                    btnClear.Visibility = ViewStates.Gone;
                }
            });
        }
    }
}
