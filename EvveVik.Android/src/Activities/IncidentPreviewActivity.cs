/*
 * Shows a read-only preview of a student's discipline incident and works in one of two ways. In
 * new-incident mode, GetArguments fills the shared DisciplineViewModel from intent extras and
 * every section is bound at once; the save button posts the incident through the view model, sets
 * an OK result and finishes. In the other modes, the activity receives a list of incidents and a
 * starting position, and GetIncidentDetailAsync fetches the incident at Position.
 * ProgressIncidentDetails then maps the response into the view model, rebinds the sections and
 * updates the previous/next and top buttons. The edit button packs the view-model data into an
 * intent for EditIncidentActivity, and whatever comes back in OnActivityResult closes this screen.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Android.Common;
using EvveVik.Android.Common.Glide;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.Discipline;
using Bumptech.Glide;
using Bumptech.Glide.Load.Model;
using Bumptech.Glide.Request;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static EvveVik.Android.Common.AppConstants;
using Android.App;
using Android.Content.PM;
using static EvveVik.Android.Common.Utils;
using Android.Graphics.Drawables;

namespace EvveVik.Android.Activities
{
    /// <summary>
    /// The screen is locked to portrait, and the theme has no action bar because the layout draws
    /// its own header and back/save controls.
    /// </summary>
    [Activity(Label = "Incident Preview", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]

    public class IncidentPreviewActivity : BaseActivity
    {
        public IncidentPreviewActivity()
        {
        }

        /// <summary>
        /// Intent extra key holding one of the FROM_* values; GetArguments falls back to
        /// FROM_NEW_INCIDENT when the extra is absent.
        /// </summary>
        public const string FOR_PREVIEW = "forPreview";
        /// <summary>
        /// Intent extra key for the parcelable incident list used in detail and edit modes;
        /// Position indexes into that list.
        /// </summary>
        public const string INCIDENT_LIST = "incidentList";
        public const string POSITION = "position";
        /// <summary>
        /// Also written to the edit intent so the edit screen receives the id of the incident
        /// currently at Position.
        /// </summary>
        public const string INCIDENT_ID = "incidentId";
        public const string INCIDENT_SUBMMITED = "incidentSubmmited";

        /// <summary>
        /// Request code for the edit screen. OnActivityResult only looks for an "incidentUpdated"
        /// flag when the result carries this code.
        /// </summary>
        public const int EDIT_INCIDENT_REQUEST = 1081;

        /// <summary>
        /// Mode values. Code that checks for new or detail mode sends every other value, including
        /// FROM_EDIT_INCIDENT, down its remaining branch.
        /// </summary>
        public const int FROM_NEW_INCIDENT = 1;
        public const int FROM_DETAIL_INCIDENT = 2;
        public const int FROM_EDIT_INCIDENT = 3;

        /// <summary>
        /// The mode read from FOR_PREVIEW. It stays 0 if the intent has no extras, and 0 matches
        /// none of the FROM_* constants.
        /// </summary>
        int fromType;

        /// <summary>
        /// Holds the incident's infractions, actions, staff, places, comment, date and student
        /// fields. Both the intent readers and the detail response write here, and every Set*List
        /// method reads from here.
        /// </summary>
        private DisciplineViewModel viewModel;
        /// <summary>
        /// Kept in a field so the bind callback in SetActionList can reach its own adapter to ask
        /// ShowDivider for each position.
        /// </summary>
        private GenericAdapter<InfractionAction, IncidentActionPreviewViewHolder> selectedInfractionActionAdapter;
        private RecyclerView infractionRecyclerView;
        private RecyclerView actionRecyclerView;
        private RecyclerView staffRecylerView;
        private RecyclerView placeRecylerView;
        private LinearLayout progressBarBlack;
        private LinearLayout progressBar;
        /// <summary>
        /// Filled only from INCIDENT_LIST, so it stays null in new-incident mode. Code that reads
        /// it is reached only outside that mode.
        /// </summary>
        private List<IncidentItem> incidentList;
        private TextView txtPrev;
        private TextView txtNext;
        /// <summary>
        /// Read once in OnCreate from the user's discipline rights; SettingTopButton uses it to
        /// decide whether the edit button is wired.
        /// </summary>
        private bool hasRights;
        /// <summary>
        /// Index into incidentList of the incident being shown. The prev/next handlers change it
        /// only within 0..Count-1, and every fetch reads it.
        /// </summary>
        private int Position;
        private ScrollView scrollView;
        /// <summary>
        /// Set to true only after AddNewIncident succeeds, then written into the result intent by
        /// SetReturnResult.
        /// </summary>
        private bool newIncidentAdded;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                // The base call comes first because it sets up the activity before the window and
                // content view are used.
                base.OnCreate(savedInstanceState);

                this.Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.bkgColor)));
                SetContentView(Resource.Layout.activity_incident_preview_layout);

                // Getting the view model through ViewModelProvider scopes it to this activity, so
                // all the helpers below share one instance.
                this.viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(this.Application))
                    .Get(Java.Lang.Class.FromType(typeof(DisciplineViewModel))) as DisciplineViewModel;

                // Must run before InitViews, because InitViews reads the student name, comment and
                // date that GetArguments stores in the view model.
                GetArguments();
                hasRights = UserDetails.HasRightsAllRights(KEY_RIGHTS_DISCIPLINE);

                this.InitViews();
                SettingHeader();
                SettingTopButton();
                // In new-incident mode, all data is already in the view model from the intent, so
                // sections are bound at once and no network call is made.
                if (this.fromType == FROM_NEW_INCIDENT)
                {
                    FindViewById<RelativeLayout>(Resource.Id.header).Visibility = global::Android.Views.ViewStates.Gone;
                    this.scrollView.Visibility = global::Android.Views.ViewStates.Visible;
                    this.SetInfractionList();
                    this.SetActionList();
                    this.SetStaffList();
                    this.SetPlaceList();
                    this.SetComments();
                    FindViewById<TextView>(Resource.Id.incidentDate).Text = this.viewModel.IncidentDate;
                }
                else
                {
                    // The task is discarded rather than awaited; GetIncidentDetailAsync catches
                    // and logs its own exceptions, so this catch only sees synchronous failures.
                    _ = this.GetIncidentDetailAsync();
                }
            }
            catch (System.Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        /// Configures the header buttons for the current mode. New mode wires the save text to
        /// AddNewIncident. Detail mode hides save and only offers back. Every other mode turns
        /// edtAddBtn into an edit button, but only for users with rights on an unsubmitted
        /// incident. ProgressIncidentDetails calls this again after each fetch.
        /// </summary>
        void SettingTopButton()
        {
            if (this.fromType == FROM_NEW_INCIDENT)
            {
                FindViewById<ImageView>(Resource.Id.edtAddBtn).SetImageResource(Resource.Drawable.check_icon_md_white);
                FindViewById<TextView>(Resource.Id.txtHeaderBackSave).Visibility = global::Android.Views.ViewStates.Visible;
                FindViewById<TextView>(Resource.Id.txtHeaderBack).Visibility = global::Android.Views.ViewStates.Visible;
                FindViewById<RelativeLayout>(Resource.Id.backButtonLayoutAP).Click -= (object sender, EventArgs e) => this.OnBackPressed();
                FindViewById<RelativeLayout>(Resource.Id.backButtonLayoutAP).Click += (object sender, EventArgs e) => this.OnBackPressed();
                // EventHandler subscriptions are removed before adding because this method can run
                // more than once. With a named method group the -= matches, so the save handler
                // stays attached once.
                FindViewById<TextView>(Resource.Id.txtHeaderBackSave).Click -= (IncidentPreviewActivity_Click);
                FindViewById<TextView>(Resource.Id.txtHeaderBackSave).Click += (IncidentPreviewActivity_Click);
            }
            else if (this.fromType == FROM_DETAIL_INCIDENT)
            {
                FindViewById<ImageView>(Resource.Id.edtAddBtn).SetImageResource(Resource.Drawable.check_icon_md_white);
                FindViewById<TextView>(Resource.Id.txtHeaderBackSave).Visibility = global::Android.Views.ViewStates.Gone;
                FindViewById<RelativeLayout>(Resource.Id.backButtonLayoutAP).Click -= (object sender, EventArgs e) => this.OnBackPressed();
                FindViewById<RelativeLayout>(Resource.Id.backButtonLayoutAP).Click += (object sender, EventArgs e) => this.OnBackPressed();
                FindViewById<TextView>(Resource.Id.txtHeaderBack).Visibility = global::Android.Views.ViewStates.Visible;
            }
            else
            {
                FindViewById<ImageView>(Resource.Id.edtAddBtn).SetImageResource(Resource.Drawable.backtext_md_black);
                FindViewById<TextView>(Resource.Id.txtHeaderBack).Visibility = global::Android.Views.ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.txtHeaderBackSave).Visibility = global::Android.Views.ViewStates.Gone;
                if (this.hasRights)
                {
                    // The submitted flag comes from the list item at Position, so navigating to
                    // another incident can switch between the edit and read-only button states.
                    if (this.incidentList[this.Position].IsSubmitted == false)
                    {
                        FindViewById<ImageView>(Resource.Id.edtAddBtn).Visibility = global::Android.Views.ViewStates.Visible;
                        // The same remove-then-add pattern keeps one EditIncident_Click
                        // subscription after repeated calls for unsubmitted incidents.
                        FindViewById<ImageView>(Resource.Id.edtAddBtn).Click -= EditIncident_Click;
                        FindViewById<ImageView>(Resource.Id.edtAddBtn).Click += EditIncident_Click;
                    }
                    else
                    {
                        FindViewById<ImageView>(Resource.Id.edtAddBtn).SetImageResource(Resource.Drawable.check_icon_md_white);
                        // For a submitted incident, any edit handler attached while an earlier
                        // unsubmitted incident was shown is removed, so the button stops opening
                        // the editor.
                        FindViewById<ImageView>(Resource.Id.edtAddBtn).Click -= EditIncident_Click;
                        FindViewById<RelativeLayout>(Resource.Id.backButtonLayoutAP).Click -= (object sender, EventArgs e) => this.OnBackPressed();
                        FindViewById<RelativeLayout>(Resource.Id.backButtonLayoutAP).Click += (object sender, EventArgs e) => this.OnBackPressed();
                        FindViewById<TextView>(Resource.Id.txtHeaderBack).Visibility = global::Android.Views.ViewStates.Visible;
                    }
                }
                else
                {
                    FindViewById<ImageView>(Resource.Id.edtAddBtn).SetImageResource(Resource.Drawable.check_icon_md_white);
                    FindViewById<RelativeLayout>(Resource.Id.backButtonLayoutAP).Click -= (object sender, EventArgs e) => this.OnBackPressed();
                    FindViewById<RelativeLayout>(Resource.Id.backButtonLayoutAP).Click += (object sender, EventArgs e) => this.OnBackPressed();
                    FindViewById<TextView>(Resource.Id.txtHeaderBack).Visibility = global::Android.Views.ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Sends the incident shown at Position to EditIncidentActivity, using the same extra keys
        /// that GetArguments reads. The result is handled in OnActivityResult under
        /// EDIT_INCIDENT_REQUEST.
        /// </summary>
        void EditIncident_Click(object sender, EventArgs e)
        {
            try
            {
                var editIntent = new Intent(this, typeof(EditIncidentActivity));
                // Each infraction's ActionIds is replaced with a new empty list before parceling.
                // This changes the objects held by the view model, not copies.
                foreach (var infraction in this.viewModel.Infractions)
                {
                    infraction.ActionIds = new List<string>();
                }
                editIntent.PutParcelableArrayListExtra("infractionList", this.viewModel.GetInfractionParcebleList(this.viewModel.Infractions));
                // The action list is only added when it has items, so the receiving side sees no
                // "infractionActionList" key for an incident with no actions.
                if (this.viewModel.InfracionActions != null && this.viewModel.InfracionActions.Count > 0)
                {
                    editIntent.PutParcelableArrayListExtra("infractionActionList", this.viewModel.GetInfractionActionParcebleList(this.viewModel.InfracionActions));
                }
                editIntent.PutExtra("studentid", this.viewModel.StudentId);
                editIntent.PutExtra("studentName", this.viewModel.StudentName);
                editIntent.PutExtra("studentIntail", this.viewModel.StudentName);
                editIntent.PutExtra("studentApId", this.viewModel.StudentApId);
                editIntent.PutExtra("comment", this.viewModel.Comment);
                editIntent.PutExtra("incidentDate", this.viewModel.IncidentDate);
                editIntent.PutExtra(INCIDENT_ID, this.incidentList[this.Position].IncidentId);
                // Staff and places are rebuilt as selected entries by the two helpers below; an
                // empty or null list adds no extra at all.
                SetStaffInIntent(editIntent);

                SetPlacesInIntent(editIntent);

                this.StartActivityForResult(editIntent, EDIT_INCIDENT_REQUEST);
            }
            catch (System.Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        /// Copies each place into a new Place marked IsSelected, so the view model's own objects
        /// are not modified. Description is filled from Name on the copy.
        /// </summary>
        private void SetPlacesInIntent(Intent intent)
        {
            if (this.viewModel.Places != null && this.viewModel.Places.Count > 0)
            {
                var selectedPlaceListDummy = new List<Place>();
                foreach (var place in this.viewModel.Places)
                {
                    selectedPlaceListDummy.Add(new Place
                    {
                        Name = place.Name,
                        Id = place.Id,
                        IncidentLocationId = place.IncidentLocationId,
                        IsSelected = true,
                        Description = place.Name
                    });
                }
                intent.PutParcelableArrayListExtra("places", this.viewModel.GetPlaceParcebleList(selectedPlaceListDummy));
            }
        }

        /// <summary>
        /// Copies each staff entry into a new StaffWithSelection marked IsSelected, taking FullName
        /// from StaffName. ProgressIncidentDetails fills StaffName for this reason.
        /// </summary>
        private void SetStaffInIntent(Intent intent)
        {
            if (this.viewModel.Staffs != null && this.viewModel.Staffs.Count > 0)
            {
                var selectedStaffDummy = new List<StaffWithSelection>();
                foreach (var staff in this.viewModel.Staffs)
                {
                    selectedStaffDummy.Add(new StaffWithSelection
                    {
                        StaffId = staff.StaffId,
                        IncidentTeacherId = staff.IncidentTeacherId,
                        FullName = staff.StaffName,
                        Initials = staff.Initials,
                        IsSelected = true
                    });
                }
                intent.PutParcelableArrayListExtra("staffList", this.viewModel.GetStaffParcebleList(selectedStaffDummy));
            }
        }

        void SettingHeader()
        {
            if(fromType == FROM_NEW_INCIDENT)
            {
                FindViewById<TextView>(Resource.Id.txtHeader).Text = this.Resources.GetString(Resource.String.newIncidentPreviewHeaderLabel);
            }
            else
            {
                FindViewById<TextView>(Resource.Id.txtHeader).Text = this.Resources.GetString(Resource.String.incidentPreviewHeaderLabel);
            }
        }

        /// <summary>
        /// Looks up and prepares the views that later binding relies on, and fills the student
        /// header, comment and date from the view model. It runs once from OnCreate, so the
        /// prev/next click handlers are attached only once.
        /// </summary>
        void InitViews()
        {
            try
            {
                this.progressBarBlack = FindViewById<LinearLayout>(Resource.Id.progressBarBlack);
                // Both loading overlays start hidden; GetIncidentDetailAsync and AddNewIncident
                // show them while a request is running.
                this.progressBarBlack.Visibility = global::Android.Views.ViewStates.Gone;
                this.progressBar = FindViewById<LinearLayout>(Resource.Id.progressBar);
                this.progressBar.Visibility = global::Android.Views.ViewStates.Gone;
                this.scrollView = FindViewById<ScrollView>(Resource.Id.scrollView);

                FindViewById<TextView>(Resource.Id.txtheaderStudent).Text = this.viewModel.StudentName;

                DownloadProfilePicture(KEY_PIC_STUDENT, this.viewModel.StudentId, FindViewById<ImageView>(Resource.Id.profileImageView),
                    this.viewModel.StudentInital);

                // The noStaffLayout view acts as the empty state for the comment section here and
                // in SetComments.
                if (string.IsNullOrEmpty(viewModel.Comment))
                {
                    FindViewById<LinearLayout>(Resource.Id.noStaffLayout).Visibility = global::Android.Views.ViewStates.Visible;
                    FindViewById<TextView>(Resource.Id.txtComment).Visibility = global::Android.Views.ViewStates.Gone;
                }
                else
                {
                    FindViewById<TextView>(Resource.Id.txtComment).Text = this.viewModel.Comment;
                }

                this.infractionRecyclerView = FindViewById<RecyclerView>(Resource.Id.infractionRecyclerView);
                // Each RecyclerView gets its layout manager here, before any Set*List method
                // assigns an adapter, because a RecyclerView without one lays out no items.
                this.infractionRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
                this.actionRecyclerView = FindViewById<RecyclerView>(Resource.Id.listActions);
                this.actionRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
                this.staffRecylerView = FindViewById<RecyclerView>(Resource.Id.staffRecyclerview);
                this.staffRecylerView.SetLayoutManager(new LinearLayoutManager(this));
                this.placeRecylerView = FindViewById<RecyclerView>(Resource.Id.placeRecyclerview);
                this.placeRecylerView.SetLayoutManager(new LinearLayoutManager(this));

                FindViewById<TextView>(Resource.Id.incidentDate).Text = this.viewModel.IncidentDate;

                this.txtPrev = FindViewById<TextView>(Resource.Id.txtPrevious);
                this.txtNext = FindViewById<TextView>(Resource.Id.txtNext);
                this.txtPrev.Click += TxtPrev_Click;
                this.txtNext.Click += TxtNext_Click;
            }
            catch (System.Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        /// Moves to the next incident unless Position is already last. For example, with 3
        /// incidents and Position 2, Count - 1 is 2, so nothing happens. From Position 1 it moves
        /// to 2 and fetches that incident.
        /// </summary>
        private void TxtNext_Click(object sender, EventArgs e)
        {
            if (this.Position != this.incidentList.Count - 1)
            {
                this.Position++;
                _ = this.GetIncidentDetailAsync();
            }
        }

        /// <summary>
        /// Moves back one incident unless Position is already 0; each move triggers a new fetch for
        /// the new Position.
        /// </summary>
        private void TxtPrev_Click(object sender, EventArgs e)
        {
            if (this.Position != 0)
            {
                this.Position--;
                _ = this.GetIncidentDetailAsync();
            }
        }

        /// <summary>
        /// Fetches the details of the incident at Position and shows a spinner in place of the
        /// content while waiting. Success goes to ProgressIncidentDetails. An unauthorized response
        /// shows the session alert, and any other failure offers a retry that fetches the same
        /// Position again. Without a connection, only the network message is shown.
        /// </summary>
        async Task GetIncidentDetailAsync()
        {
            try
            {
                if (this.IsInternetAvailable())
                {
                    this.progressBar.Visibility = global::Android.Views.ViewStates.Visible;
                    this.scrollView.Visibility = global::Android.Views.ViewStates.Gone;
                    // Both navigation buttons are disabled while the request runs, so Position
                    // cannot change under an open request. EnableDisableBottomButtons re-enables
                    // them after a successful response.
                    this.EnableDisableButtton(this.txtNext, false);
                    this.EnableDisableButtton(this.txtPrev, false);
                    var selectedIncident = this.incidentList[this.Position];
                    // The last argument is "AP" only in detail mode and "BP" in every other mode.
                    var apiResponse = await this.viewModel.GetIncidentDetails(UserDetails.GetSchoolCode(),
                        UserDetails.GetUserGuid(), this.viewModel.StudentId, selectedIncident.IncidentId, this.fromType == FROM_DETAIL_INCIDENT ? "AP" : "BP");

                    if (apiResponse.IsResponseSuccess)
                    {
                        ProgressIncidentDetails(apiResponse.Response);
                    }
                    else if (apiResponse.IsUnauthorized)
                    {
                        this.progressBar.Visibility = global::Android.Views.ViewStates.Gone;
                        Utils.UnAuthorizedAlert(this);
                    }
                    else
                    {
                        this.progressBar.Visibility = global::Android.Views.ViewStates.Gone;

                        // The retry callback reads Position when it runs, so it fetches whichever
                        // incident is current at that time.
                        Utils.ShowErrorRetryPopup(this, () => { _ = this.GetIncidentDetailAsync(); }, this.GetString(Resource.String.somethingWentWrong));
                    }
                }
                else
                {
                    Utils.NetworkMessage(this);
                }
            }
            catch (System.Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        /// Maps the response into the view model and rebinds every section. Infractions, actions,
        /// staff, places and the comment are always replaced, so an incident without some of them
        /// shows them empty. The top button is rebuilt last because it depends on the incident's
        /// submitted state.
        /// </summary>
        private void ProgressIncidentDetails(IncidentDetailsResponse response)
        {
            this.progressBar.Visibility = global::Android.Views.ViewStates.Gone;
            this.scrollView.Visibility = global::Android.Views.ViewStates.Visible;
            var infractionList = new List<Infraction>();
            // IncidentInfractions is enumerated without a null check, so the response must carry
            // that list; the lists that follow are null-checked and fall back to empty.
            foreach (var infraction in response.IncidentInfractions)
            {
                infractionList.Add(new Infraction
                {
                    Id = infraction.Id,
                    Description = infraction.Name,
                    IncidentInfractionId = infraction.IncidentInfractionId
                });
            }
            this.viewModel.Infractions = infractionList;
            this.SetInfractionList();
            var actionList = new List<InfractionAction>();
            if (response.IncidentActions != null)
            {
                foreach (var action in response.IncidentActions)
                {
                    actionList.Add(new InfractionAction
                    {
                        Id = action.Id,
                        IncidentActionId = action.IncidentActionId,
                        Description = action.Name,
                        ActionDate = action.ActionDate.ToLocalTime().ToString(Discipline.AddEditIncidentBase.DATE_FORMATE)
                    });
                }
            }
            this.viewModel.InfracionActions = actionList;
            this.SetActionList();
            var staffList = new List<StaffWithSelection>();
            if (response.IncidentTeachers != null)
            {
                foreach (var staff in response.IncidentTeachers)
                {
                    // The teacher name fills both FullName, which SetStaffList shows, and
                    // StaffName, which SetStaffInIntent copies when opening the editor.
                    staffList.Add(new StaffWithSelection
                    {
                        StaffId = staff.Id,
                        IncidentTeacherId = staff.IncidentTeacherId,
                        Initials = staff.Initials,
                        FullName = staff.Name,
                        StaffName = staff.Name
                    });
                }
            }
            this.viewModel.Staffs = staffList;
            this.SetStaffList();
            var places = new List<Place>();
            if (response.IncidentPlaces != null)
            {
                foreach (var place in response.IncidentPlaces)
                {
                    // Only Description is filled from the place name, and that is the field
                    // SetPlaceList shows.
                    places.Add(new Place
                    {
                        Id = place.Id,
                        Description = place.Name,
                        IncidentLocationId = place.IncidentLocationId
                    });
                }
            }
            this.viewModel.Places = places;
            this.SetPlaceList();
            this.viewModel.Comment = response.IncidentDetails.Comments;
            this.SetComments();
            // The date is taken in its local form from the response and written straight to the
            // date view, since InitViews has already run.
            this.viewModel.IncidentDate = response.IncidentDetails.GetIncidentDateLocal();
            FindViewById<TextView>(Resource.Id.incidentDate).Text = this.viewModel.IncidentDate;
            this.EnableDisableBottomButtons();
            this.SettingTopButton();
        }

        /// <summary>
        /// Dims and disables the navigation buttons at either end of incidentList. With 3
        /// incidents, Position 0 disables previous and enables next, and Position 2 does the
        /// opposite. With a single incident, both are disabled.
        /// </summary>
        void EnableDisableBottomButtons()
        {
            if (this.Position == this.incidentList.Count - 1)
            {
                this.EnableDisableButtton(this.txtNext, false);
            }
            else
            {
                this.EnableDisableButtton(this.txtNext, true);
            }

            if (this.Position == 0)
            {
                this.EnableDisableButtton(this.txtPrev, false);
            }
            else
            {
                this.EnableDisableButtton(this.txtPrev, true);
            }
        }

        /// <summary>
        /// A disabled button is drawn at half opacity as well as being set not Enabled, so it looks
        /// inactive and also ignores clicks.
        /// </summary>
        void EnableDisableButtton(TextView textView, bool enable)
        {
            if (enable)
            {
                textView.Alpha = 1f;
                textView.Enabled = true;
            }
            else
            {
                textView.Alpha = .5f;
                textView.Enabled = false;
            }
        }

        /// <summary>
        /// Copies the intent extras into the view model and fields. New mode then reads the four
        /// parcelable lists, and every other mode reads the incident list instead. If Extras is
        /// null, nothing is read and every value keeps its default.
        /// </summary>
        private void GetArguments()
        {
            if (this.Intent.Extras != null)
            {
                this.viewModel.Comment = this.Intent.GetStringExtra("comment");
                this.viewModel.IncidentDate = this.Intent.GetStringExtra("incidentDate");
                // A missing student id falls back to 0.
                this.viewModel.StudentId = this.Intent.GetIntExtra("studentid", 0);
                this.viewModel.StudentName = this.Intent.GetStringExtra("studentName");
                this.viewModel.StudentInital = this.Intent.GetStringExtra("studentIntail");
                this.viewModel.StudentApId = this.Intent.GetStringExtra("studentApId");
                this.fromType = this.Intent.GetIntExtra(FOR_PREVIEW, FROM_NEW_INCIDENT);
                this.Position = this.Intent.GetIntExtra(POSITION, 0);

                if(this.fromType == FROM_NEW_INCIDENT)
                {
                    GetInfractionsFromIntent();
                    GetActionsFromIntent();
                    GetStaffFromIntent();
                    GetPlacesFromIntent();
                }
                else
                {
                    GetIncidentListFromIntent();
                }
            }
        }

        /// <summary>
        /// Unwraps each parcelable into its IncidentItem. Every element must be an
        /// IncidentItemParcelable or the cast throws. When the key is absent, incidentList is left
        /// unchanged.
        /// </summary>
        private void GetIncidentListFromIntent()
        {
            if (this.Intent.Extras.ContainsKey(INCIDENT_LIST))
            {
                var list = this.Intent.GetParcelableArrayListExtra(INCIDENT_LIST);
                var incidentList = new List<IncidentItem>();
                foreach (var incidentItem in list)
                {
                    var incidenItemParce = (IncidentItemParcelable)incidentItem;
                    incidentList.Add(incidenItemParce.IncidentItem);
                }
                this.incidentList = incidentList;
            }
        }

        /// <summary>
        /// The readers below follow one pattern: they run only when GetArguments has seen non-null
        /// Extras, each element is cast to its parcelable type, and the view-model list is replaced
        /// only if its key is present.
        /// </summary>
        void GetPlacesFromIntent()
        {
            if (this.Intent.Extras.ContainsKey("places"))
            {
                var list = this.Intent.GetParcelableArrayListExtra("places");
                var places = new List<Place>();
                foreach (var incidentItem in list)
                {
                    var incidenItemParce = (PlaceParceble)incidentItem;
                    places.Add(incidenItemParce.Place);
                }
                this.viewModel.Places = places;
            }
        }

        private void GetInfractionsFromIntent()
        {
            if (this.Intent.Extras.ContainsKey("infractionList"))
            {
                var list = this.Intent.GetParcelableArrayListExtra("infractionList");
                var infractions = new List<Infraction>();
                foreach (var incidentItem in list)
                {
                    var infrationParcel = (InfractionParceble)incidentItem;
                    infractions.Add(infrationParcel.Infraction);
                }
                this.viewModel.Infractions = infractions;
            }
        }

        private void GetActionsFromIntent()
        {
            if (this.Intent.Extras.ContainsKey("infractionActionList"))
            {
                var list = this.Intent.GetParcelableArrayListExtra("infractionActionList");
                var actions = new List<InfractionAction>();
                foreach (var incidentItem in list)
                {
                    var infrationParcel = (InfractionActionParceble)incidentItem;
                    actions.Add(infrationParcel.InfractionAction);
                }
                this.viewModel.InfracionActions = actions;
            }
        }

        private void GetStaffFromIntent()
        {
            if (this.Intent.Extras.ContainsKey("staffList"))
            {
                var list = this.Intent.GetParcelableArrayListExtra("staffList");
                var staffList = new List<StaffWithSelection>();
                foreach (var incidentItem in list)
                {
                    var staffParcel = (StaffSelectionParceble)incidentItem;
                    staffList.Add(staffParcel.StaffWithSelection);
                }
                this.viewModel.Staffs = staffList;
            }
        }

        /// <summary>
        /// Binds the infraction names. Unlike the other sections, this one has no empty-state view.
        /// </summary>
        private void SetInfractionList()
        {
            var viewAdapter = new GenericAdapter<Infraction, InfractionIncidePreviewViewHolder>(viewModel.Infractions,
                   (Infraction item, InfractionIncidePreviewViewHolder viewHolder, int position) =>
                   {
                       viewHolder.InfractionName.Text = item.Description;
                   }, Resource.Layout.layout_infraction_for_detail_view);

            this.infractionRecyclerView.SetAdapter(viewAdapter);
        }

        /// <summary>
        /// Binds the action list with a name, date and divider per row. When there are no actions,
        /// the listActionLayout empty view is shown and the adapter is set to null, so rows from a
        /// previously shown incident disappear.
        /// </summary>
        private void SetActionList()
        {
            if (this.viewModel.InfracionActions != null && this.viewModel.InfracionActions.Count > 0)
            {
                FindViewById<LinearLayout>(Resource.Id.listActionLayout).Visibility = global::Android.Views.ViewStates.Gone;
                this.selectedInfractionActionAdapter = new GenericAdapter<InfractionAction, IncidentActionPreviewViewHolder>(this.viewModel.InfracionActions,
                    (InfractionAction item, IncidentActionPreviewViewHolder viewHolder, int position) =>
                    {
                        viewHolder.Name.Text = item.Description;
                        viewHolder.Date.Text = item.ActionDate;
                        // The callback reads the adapter field. This works because rows are only
                        // bound after the field is assigned and the adapter is set on the
                        // RecyclerView.
                        if (this.selectedInfractionActionAdapter.ShowDivider(position))
                        {
                            viewHolder.Divider.Visibility = global::Android.Views.ViewStates.Visible;
                        }
                        else
                        {
                            viewHolder.Divider.Visibility = global::Android.Views.ViewStates.Gone;
                        }
                    }, Resource.Layout.layout_action_taken_for_detail_view);
                this.actionRecyclerView.SetAdapter(this.selectedInfractionActionAdapter);
            }
            else
            {
                FindViewById<LinearLayout>(Resource.Id.listActionLayout).Visibility = global::Android.Views.ViewStates.Visible;
                this.actionRecyclerView.SetAdapter(null);
            }
        }

        /// <summary>
        /// Places reuse the action row layout and view holder, with the date line hidden. The empty
        /// case shows noPlaceLayout and clears the adapter, like the action list.
        /// </summary>
        private void SetPlaceList()
        {
            if (this.viewModel.Places != null && this.viewModel.Places.Count > 0)
            {
                FindViewById<LinearLayout>(Resource.Id.noPlaceLayout).Visibility = global::Android.Views.ViewStates.Gone;
                var viewAdapter = new GenericAdapter<Place, IncidentActionPreviewViewHolder>(this.viewModel.Places,
                    (Place item, IncidentActionPreviewViewHolder viewHolder, int position) =>
                    {
                        viewHolder.Name.Text = item.Description;
                        viewHolder.Date.Visibility = global::Android.Views.ViewStates.Gone;
                    }, Resource.Layout.layout_action_taken_for_detail_view);
                this.placeRecylerView.SetAdapter(viewAdapter);
            }
            else
            {
                FindViewById<LinearLayout>(Resource.Id.noPlaceLayout).Visibility = global::Android.Views.ViewStates.Visible;
                this.placeRecylerView.SetAdapter(null);
            }
        }

        /// <summary>
        /// Binds staff names and pictures; each row passes the staff id and initials to
        /// DownloadProfilePicture. An empty or null list shows noSTaffLayout and clears the
        /// adapter.
        /// </summary>
        void SetStaffList()
        {
            if (this.viewModel.Staffs != null && this.viewModel.Staffs.Count > 0)
            {
                FindViewById<LinearLayout>(Resource.Id.noSTaffLayout).Visibility = global::Android.Views.ViewStates.Gone;
                var schoolCode = UserDetails.GetSchoolCode();
                var viewAdapter = new GenericAdapter<StaffWithSelection, StaffIncidentPreviewViewHolder>(viewModel.Staffs,
                       (StaffWithSelection item, StaffIncidentPreviewViewHolder viewHolder, int position) =>
                       {
                           viewHolder.StudentName.Text = item.FullName;
                           DownloadProfilePicture(KEY_PIC_STAFF, item.StaffId, viewHolder.StudentPic, item.Initials);
                       }, Resource.Layout.layout_staff_selection_report);

                this.staffRecylerView.SetAdapter(viewAdapter);
            }
            else
            {
                FindViewById<LinearLayout>(Resource.Id.noSTaffLayout).Visibility = global::Android.Views.ViewStates.Visible;
                this.staffRecylerView.SetAdapter(null);
            }
        }

        /// <summary>
        /// Both views' visibility is set on each branch, so moving from an incident with no comment
        /// to one that has a comment shows the text again. InitViews only hides them.
        /// </summary>
        private void SetComments()
        {
            if (string.IsNullOrEmpty(this.viewModel.Comment))
            {
                FindViewById<LinearLayout>(Resource.Id.noStaffLayout).Visibility = global::Android.Views.ViewStates.Visible;
                FindViewById<TextView>(Resource.Id.txtComment).Visibility = global::Android.Views.ViewStates.Gone;
            }
            else
            {
                FindViewById<LinearLayout>(Resource.Id.noStaffLayout).Visibility = global::Android.Views.ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.txtComment).Visibility = global::Android.Views.ViewStates.Visible;
                FindViewById<TextView>(Resource.Id.txtComment).Text = this.viewModel.Comment;
            }
        }

        /// <summary>
        /// Builds a GlideUrl from a base URL constant plus the staff id, with headers carrying the
        /// picture type and school code. It then loads the image as a bitmap into the image view,
        /// passing the initials view and image view to ImageDownloadListener.
        /// </summary>
        void LoadStaffPicture(int staffId, ImageView studentPic, TextView sudentInit, string schoolCode)
        {
            var glideUrl = new GlideUrl(AppConstants.DUMMY_PIC_URL + staffId, new LazyHeaders.Builder()
               .AddHeader(AppConstants.KEY_PIC_TYPE, AppConstants.KEY_PIC_STAFF)
               .AddHeader(AppConstants.KEY_PIC_SCHOOL, schoolCode)
               .Build());
            Glide.With(this).AsBitmap().Load(glideUrl).Listener(new ImageDownloadListener(sudentInit, studentPic))
                        .Apply(Utils.ImageRequestOptions()).Into(studentPic);
        }

        private void IncidentPreviewActivity_Click(object sender, EventArgs e)
        {
            _ = this.AddNewIncident();
        }

        /// <summary>
        /// Submits the new incident from the view model behind the blocking progressBarBlack
        /// overlay. On success it sets the OK result and finishes. Unauthorized responses show the
        /// alert, and other failures offer a retry that calls this method again.
        /// </summary>
        async Task AddNewIncident()
        {
            if (this.IsInternetAvailable())
            {
                FindViewById<LinearLayout>(Resource.Id.progressBarBlack).Visibility = global::Android.Views.ViewStates.Visible;
                // The third argument is passed as 0 here.
                var apiResponse = await this.viewModel.AddNewIncident(UserDetails.GetSchoolCode(),
                    UserDetails.GetUserGuid(), 0);
                if (apiResponse.IsResponseSuccess)
                {
                    FindViewById<LinearLayout>(Resource.Id.progressBarBlack).Visibility = global::Android.Views.ViewStates.Gone;
                    this.newIncidentAdded = true;
                    // The result must be set before Finish so the calling screen receives the
                    // "newIncidentAdded" flag.
                    this.SetReturnResult();
                    this.Finish();
                }
                else if (apiResponse.IsUnauthorized)
                {
                    FindViewById<LinearLayout>(Resource.Id.progressBarBlack).Visibility = global::Android.Views.ViewStates.Gone;
                    Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    FindViewById<LinearLayout>(Resource.Id.progressBarBlack).Visibility = global::Android.Views.ViewStates.Gone;

                    Utils.ShowErrorRetryPopup(this, () => { _ = this.AddNewIncident(); }, this.GetString(Resource.String.somethingWentWrongNewIncident));
                }
            }
            else
            {
                Utils.NetworkMessage(this);
            }
        }

        private void SetReturnResult()
        {
            Intent returnIntent = new Intent();
            returnIntent.PutExtra("newIncidentAdded", this.newIncidentAdded);
            this.SetResult(global::Android.App.Result.Ok, returnIntent);
        }

        /// <summary>
        /// Every result that reaches this screen finishes it. Only an EDIT_INCIDENT_REQUEST result
        /// whose extras hold "incidentUpdated" set to true first sets an OK result with that flag.
        /// All other cases, including a null intent or missing extras, finish without setting a
        /// result here.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] global::Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == EDIT_INCIDENT_REQUEST && data != null && data.Extras != null)
            {
                if (data.Extras.ContainsKey("incidentUpdated") && data.Extras.GetBoolean("incidentUpdated"))
                {
                    Utils.LogDebug("TAG", "Edit preview");
                    this.SetReturnUpdateResult();
                    this.Finish();
                }
                else
                {
                    this.Finish();
                }
            }
            else
            {
                this.Finish();
            }
        }

        /// <summary>
        /// Passes the update on to this screen's caller under the same "incidentUpdated" key that
        /// the edit result used.
        /// </summary>
        private void SetReturnUpdateResult()
        {
            Intent returnIntent = new Intent();
            returnIntent.PutExtra("incidentUpdated", true);
            this.SetResult(global::Android.App.Result.Ok, returnIntent);
        }
    }
}
