/*
 * Builds the screen for recording a new discipline incident for one student and hands the chosen
 * data to a preview screen. On creation it takes the activity-scoped DisciplineViewModel and sets
 * date limits to one month either side of today. It copies the student details and the infraction
 * list from the launching Intent before building the views. Infraction selections drive which
 * actions are pre-selected. Pressing the bottom button sends only the selected infractions,
 * actions, staff and places to IncidentPreviewActivity. When that screen reports that an incident
 * was added, this activity passes the flag back to its caller and closes.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using EvveVik.Android.Activities.Discipline;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using System.Threading.Tasks;
using System.Linq;

namespace EvveVik.Android.Activities
{
    /// <summary>
    /// AddIncidentActivity class
    /// </summary>
    [Activity(Label = "Add New Incident", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AddIncidentActivity : AddEditIncidentBase
    {
        #region -- EVENTS --
        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.colorPrimaryLight)));
                SetContentView(Resource.Layout.activity_add_new_incident);
                // A ViewModelProvider scoped to this activity returns the same DisciplineViewModel
                // instance while the activity is retained, so selections live there rather than in
                // the views.
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).
                    Get(Java.Lang.Class.FromType(typeof(DisciplineViewModel))) as DisciplineViewModel;
                // AddMonths keeps the day of month where it can and clamps it otherwise, so from
                // the 31st, one month ahead in a 30-day month lands on the 30th. Both bounds are
                // strings in DATE_FORMATE and are parsed back when a picker opens.
                maxActionDate = DateTime.Today.AddMonths(1).ToString(DATE_FORMATE);
                minIncidentDate = DateTime.Today.AddMonths(-1).ToString(DATE_FORMATE);
                // Intent data is copied into the view model before InitViews builds the screen.
                GetArgument();
                InitViews();
            }
            catch (Exception e)
            {
                // An exception in any step is logged and the remaining setup steps are skipped.
                Utils.LogException(this, e);
            }
        }

        public override void SetIncidentDate()
        {
            incidentDate.Text = todayDate;
            incidentDate.Click += IncidentDate_Click;
        }

        private void IncidentDate_Click(object sender, EventArgs e)
        {
            try
            {
                // The incident date may be picked from one month before today up to todayDate. The
                // picker always opens on todayDate, not on the date currently shown in the field.
                var minDate = Convert.ToDateTime(minIncidentDate);
                var maxDate = Convert.ToDateTime(todayDate);
                var currentDate = Convert.ToDateTime(todayDate);
                var fragment = DatePickerFragment.NewInstance(delegate (DateTime time)
                {
                    incidentDate.Text = time.ToString(DATE_FORMATE);
                    // The action list is redrawn because its rows depend on the dates.
                    selectedActionAdapter.NotifyDataSetChanged();
                }, minDate, maxDate, currentDate);
                fragment.Show(SupportFragmentManager, DatePickerFragment.TAG);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        #endregion
        #region -- OVERRIDDING METHODS
        /***
          * Overided Methods
          * **/
        public override void CheckForDate ()
        {
            // Resets the incident date and both limits to today-based values, which overwrites any
            // IncidentDate already in the view model.
            viewModel.IncidentDate = DateTime.Today.ToString(DATE_FORMATE);
            maxActionDate = DateTime.Today.AddMonths(1).ToString(DATE_FORMATE);
            minIncidentDate = DateTime.Today.AddMonths(-1).ToString(DATE_FORMATE);

            incidentDate.Text = viewModel.IncidentDate;
        }

        public override void CheckForIncidentType()
        {
            FindViewById<TextView>(Resource.Id.tvTxt).Text = GetString(Resource.String.lbl_preview);
            FindViewById<TextView>(Resource.Id.tvTitle).Text = GetString(Resource.String.lbl_add_new_incident);
        }
        
        public override void GetArgument()
        {
            // When extras exist, INFRACTION_LIST must be among them: a missing list makes the
            // foreach throw, and the student fields below are then never read.
            if (Intent.Extras != null)
            {
                var parceableList = Intent.GetParcelableArrayListExtra(INFRACTION_LIST);
                List<Infraction> infractions = new List<Infraction>();
                foreach (InfractionParceble parceble in parceableList)
                {
                    infractions.Add(parceble.Infraction);
                }
                viewModel.Infractions = infractions;
                // GetIntExtra yields 0 when STUDENTID is absent. The string extras yield null when
                // absent.
                viewModel.StudentId =  Intent.GetIntExtra(STUDENTID, 0);
                viewModel.StudentName = Intent.GetStringExtra(STUDENT_NAME);
                viewModel.StudentInital = Intent.GetStringExtra(STUDENT_INITIAL);
                viewModel.StudentApId = Intent.GetStringExtra(STUDENT_APID);
                viewModel.Comment = Intent.GetStringExtra(COMMENT);
               
            }
        }
        public override void SetNextOrUpdateClick()
        {
            FindViewById<TextView>(Resource.Id.tvTxt).Click += Next_Click;
        }
        private void Next_Click(object sender, EventArgs e)
        {
            // Nothing is sent unless Validate passes.
            if (Validate())
            {
                var nextActivity = new global::Android.Content.Intent(this, typeof(IncidentPreviewActivity));
                SetIncidentIntentData(nextActivity);
                // The comment is read from the EditText at click time, so it includes edits made
                // since the screen opened.
                nextActivity.PutExtra(COMMENT,
                    FindViewById<EditText>(Resource.Id.etComment).Text.Trim());
                nextActivity.PutExtra(INCIDENT_DATE,
                    incidentDate.Text.Trim());
                nextActivity.PutExtra(STUDENTID, viewModel.StudentId);
                nextActivity.PutExtra(STUDENT_NAME, viewModel.StudentName);
                nextActivity.PutExtra(STUDENT_INITIAL, viewModel.StudentInital);
                nextActivity.PutExtra(STUDENT_APID, viewModel.StudentApId);
                // The "forPreview" key is a literal, not a shared constant, so the preview screen
                // must read exactly this name.
                nextActivity.PutExtra("forPreview", 1);
                
                // The answer comes back in OnActivityResult under INCIDENT_PREVIEW_REQUEST.
                StartActivityForResult(nextActivity, INCIDENT_PREVIEW_REQUEST);
            }
        }

        /// <summary>
        /// Only items with IsSelected set are sent. An empty selection leaves its key out of the
        /// Intent entirely, so the receiver sees no extra rather than an empty list.
        /// </summary>
        private void SetIncidentIntentData(global::Android.Content.Intent intent)
        {
            // Infractions and InfracionActions are used without a null check, unlike Staffs and
            // Places below, so both must already be loaded.
            var infractionParceble = viewModel.GetInfractionParcebleList(viewModel.Infractions
                .Where(X => X.IsSelected).ToList());
            if (infractionParceble != null && infractionParceble.Count > 0)
            {
                intent.PutParcelableArrayListExtra(INFRACTION_LIST, infractionParceble);
            }
                
            var infractionActionParceble = viewModel.GetInfractionActionParcebleList(viewModel.InfracionActions
                .Where(X => X.IsSelected).ToList());
            if (infractionActionParceble != null && infractionActionParceble.Count > 0)
            {
                intent.PutParcelableArrayListExtra(INFRACTION_ACTION, infractionActionParceble);
            }
                
                
            if (viewModel.Staffs != null && viewModel.Staffs.Count > 0)
            {
                var staffenables = viewModel.GetStaffParcebleList(viewModel.Staffs.Where(X => X.IsSelected).ToList());
                if (staffenables != null && staffenables.Count > 0)
                {
                    intent.PutParcelableArrayListExtra(STAFF_LIST, 
                        staffenables);
                }
            }

            if (viewModel.Places!=null && viewModel.Places.Count > 0)
            { 
                var placeParceble = viewModel.GetPlaceParcebleList(viewModel.Places.Where(X => X.IsSelected).ToList());
                if (placeParceble != null && placeParceble.Count > 0)
                {
                    intent.PutParcelableArrayListExtra(PLACES,placeParceble);
                }
            }
        }
        
        /// <summary>
        /// The selected infractions, places and staff are applied first. The task returned by
        /// CheckForSelectedAction is not awaited, so action pre-selection may finish after this
        /// method returns.
        /// </summary>
        public override void IncidentDataAsync()
        {
            SetSelectedInfraction();
            SetSelectedPlaceList();
            SetSelectedStaffList();
            CheckForSelectedAction();
        }

        /// <summary>
        /// For each selected infraction, the first non-null entry in its ActionIds marks the action
        /// with that Id. For example, ActionIds [null, "7", "9"] selects action 7.
        /// </summary>
        public override async Task CheckForSelectedAction()
        {
            if (await GetActionList())
            {
                List< int > infractionIds = new List<int>();
                foreach (var item in viewModel.Infractions)
                {
                    if (item.IsSelected)
                    {
                        // Each selected infraction needs at least one non-null action id, or
                        // indexing [0] throws. The id must also fit in a short, or Parse throws.
                        var actionId = item.ActionIds.Where(x => x != null).ToList()[0];
                        infractionIds.Add(short.Parse(actionId));
                    }
                }

                foreach (var action in viewModel.InfracionActions)
                {
                    if (infractionIds.Contains(action.Id))
                    {
                        // Actions that are already selected stay selected. This loop only ever
                        // adds selections.
                        action.IsSelected = true;
                    }
                }
                SetSelectedActionList();
            }
        }
         
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, global::Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == INCIDENT_PREVIEW_REQUEST)
            {
                if (data != null && data.Extras!=null)
                {
                    if(data.Extras.ContainsKey("newIncidentAdded"))
                    {
                        newIncidentAdded = data.Extras.GetBoolean("newIncidentAdded");
                        Utils.LogDebug("TAG", "NEW_INCIDENT_ADDED=" + newIncidentAdded);
                        // A false flag leaves this screen open so the user can keep editing.
                        if (newIncidentAdded)
                        {
                            SetReturnResult();
                            Finish();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Echoes the newIncidentAdded flag back to the activity that started this one.
        /// </summary>
        private void SetReturnResult()
        {
            global::Android.Content.Intent data = new global::Android.Content.Intent();
            data.PutExtra("newIncidentAdded" , newIncidentAdded);
            SetResult(Result.Ok, data);
        }

        public override void ActionDateSelection(InfractionAction item)
        {
            try
            {
                // Action dates may range from todayDate to one month after today, and the picker
                // opens on the action's current date.
                var minDate = Convert.ToDateTime(todayDate);
                var maxDate = Convert.ToDateTime(maxActionDate);
                var currentDate = Convert.ToDateTime(item.ActionDate);
                var fragment = DatePickerFragment.NewInstance(
                    delegate(DateTime time)
                    {
                        item.ActionDate = time.ToString(DATE_FORMATE);
                        selectedActionAdapter.NotifyDataSetChanged();
                    }, minDate, maxDate, currentDate);
                fragment.Show(SupportFragmentManager, DatePickerFragment.TAG);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        
        public override void RemoveInfraction(int position)
        {
            // The adapter's row and the view model's matching infraction are both updated.
            // FirstOrDefault must find the id, or the IsSelected assignment throws.
            var infractionId = selectedInfractionAdapter.GetData()[position].Id;
            selectedInfractionAdapter.GetData().RemoveAt(position);
            viewModel.Infractions.FirstOrDefault(x => x.Id == infractionId).IsSelected = false;
            selectedInfractionAdapter.NotifyDataSetChanged();
        }
        #endregion
    }
}
