/*
 * Gives discipline fragments a shared way to pass a student's identity and open
 * IncidentPreviewActivity. PrepareArgument packs the student into a Bundle that GetArguments later
 * unpacks into the public fields, so GetArguments should run before either intent is built or the
 * student extras carry null and 0. ProcessIncidentDetails turns an incident response into intent
 * extras: the comment and local incident date, then infractions, actions, staff and places, each
 * converted to parcelable lists by the DisciplineViewModel, before starting the activity.
 * GetPreviewIncidentIntent returns an intent carrying only the student fields and mode for the
 * caller to start.
 */
using Android.OS;
using EvveVik.Android.Activities;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.Discipline;
using System;
using System.Collections.Generic;
using System.Text;

namespace EvveVik.Android.Fragments.Discipline
{
    public class IncidentBaseFragment :  BaseFragment
    {
        /// <summary>
        /// Set by GetArguments and copied into every preview intent under the same keys as the
        /// bundle.
        /// </summary>
        public string studentName;
        public string studentInital;
        public string apId;
        public int studentId;
        /// <summary>
        /// Keys must match those GetArguments reads; the intents reuse the same keys, including the
        /// "studentIntail" spelling.
        /// </summary>
        public static Bundle PrepareArgument(int studentId, string studentName, string studentIntial, string apId)
        {
            Bundle bundle = new Bundle();
            bundle.PutInt("studentid", studentId);
            bundle.PutString("studentName", studentName);
            bundle.PutString("studentIntail", studentIntial);
            bundle.PutString("studentApId", apId);
            return bundle;
        }
        public void GetArguments()
        {
            // With no arguments the fields keep their current values, null and 0 unless set
            // elsewhere.
            if (Arguments != null)
            {
                studentId = Arguments.GetInt("studentid");
                studentName = Arguments.GetString("studentName");
                studentInital = Arguments.GetString("studentIntail");
                apId = Arguments.GetString("studentApId");
            }
        }

        /// <summary>
        /// Builds and starts the preview in one step; fromType goes out as "forPreview" and
        /// isSubmited as "incidentSubmmited". Any failure, including a null IncidentDetails, is
        /// reported through Utils.LogException, which may show a dialog.
        /// </summary>
        public void ProcessIncidentDetails(IncidentDetailsResponse inicidentDetailsResponse, DisciplineViewModel viewModel, int fromType,bool isSubmited)
        {
            try
            {
                global::Android.Content.Intent intentIncidientPreview = new global::Android.Content.Intent(RequireActivity(), typeof(IncidentPreviewActivity));
                intentIncidientPreview.PutExtra("comment", inicidentDetailsResponse.IncidentDetails.Comments);
                intentIncidientPreview.PutExtra("incidentDate", inicidentDetailsResponse.IncidentDetails.GetIncidentDateLocal());
                SetIncidentIntentData(intentIncidientPreview, inicidentDetailsResponse, viewModel);
                intentIncidientPreview.PutExtra("studentid", studentId);
                intentIncidientPreview.PutExtra("studentName", studentName);
                intentIncidientPreview.PutExtra("studentIntail", studentInital);
                intentIncidientPreview.PutExtra("studentApId", apId);
                intentIncidientPreview.PutExtra("forPreview", fromType);
                intentIncidientPreview.PutExtra("incidentSubmmited",isSubmited);
                // Only mode 3 also carries the incident id; other modes send none.
                if (fromType==3)
                {
                    intentIncidientPreview.PutExtra("incidentId", inicidentDetailsResponse.IncidentDetails.IncidentId);
                }
                StartActivity(intentIncidientPreview);
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Returns the intent unstarted so the caller can add extras or start it for a result; it
        /// carries no incident data.
        /// </summary>
        public global::Android.Content.Intent GetPreviewIncidentIntent(IncidentDetailsResponse inicidentDetailsResponse, DisciplineViewModel viewModel, int fromType)
        {
            global::Android.Content.Intent intentIncidientPreview = new global::Android.Content.Intent(RequireActivity(), typeof(IncidentPreviewActivity));
            intentIncidientPreview.PutExtra("studentid", studentId);
            intentIncidientPreview.PutExtra("studentName", studentName);
            intentIncidientPreview.PutExtra("studentIntail", studentInital);
            intentIncidientPreview.PutExtra("studentApId", apId);
            intentIncidientPreview.PutExtra("forPreview", fromType);
            return intentIncidientPreview;
        }


        /// <summary>
        /// Each helper adds its extra only for a non-null, non-empty list, so a receiver sees an
        /// empty section as a missing extra.
        /// </summary>
        private void SetIncidentIntentData(global::Android.Content.Intent intent, IncidentDetailsResponse inicidentDetailsResponse, DisciplineViewModel viewModel)
        {
            SetInfractionInIntent(intent, inicidentDetailsResponse, viewModel);
            SetIncidentActionInIntent(intent, inicidentDetailsResponse, viewModel);
            SetStaffInIntent(intent, inicidentDetailsResponse, viewModel);
            SetPlacesInIntent(intent, inicidentDetailsResponse, viewModel);
        }
        /// <summary>
        /// Every place is marked selected and its Name doubles as Description, e.g. a place named
        /// "Gym" gives Name and Description both "Gym".
        /// </summary>
        private void SetPlacesInIntent(global::Android.Content.Intent intent, IncidentDetailsResponse inicidentDetailsResponse, DisciplineViewModel viewModel)
        {
            if (inicidentDetailsResponse.IncidentPlaces != null && inicidentDetailsResponse.IncidentPlaces.Count > 0)
            {
                List<Place> places = new List<Place>();
                foreach (var item in inicidentDetailsResponse.IncidentPlaces)
                {
                    places.Add(new Place { Name = item.Name, Id = item.Id, IncidentLocationId = item.IncidentLocationId, IsSelected = true, Description = item.Name });
                }

                intent.PutParcelableArrayListExtra("places", viewModel.GetPlaceParcebleList(places));
            }
        }
        /// <summary>
        /// The teacher's Name fills both FullName and StaffName, and its Id becomes StaffId; the
        /// list goes out as "staffList".
        /// </summary>
        private void SetStaffInIntent(global::Android.Content.Intent intent, IncidentDetailsResponse inicidentDetailsResponse, DisciplineViewModel viewModel)
        {
            if (inicidentDetailsResponse.IncidentTeachers != null && inicidentDetailsResponse.IncidentTeachers.Count > 0)
            {
                List<StaffWithSelection> staffs = new List<StaffWithSelection>();
                foreach (var item in inicidentDetailsResponse.IncidentTeachers)
                {
                    staffs.Add(new StaffWithSelection { StaffId = item.Id, IncidentTeacherId = item.IncidentTeacherId, FullName = item.Name, StaffName = item.Name, Initials = item.Initials });
                }

                intent.PutParcelableArrayListExtra("staffList", viewModel.GetStaffParcebleList(staffs));
            }
        }
        /// <summary>
        /// Actions keep their id and incident-action id, are marked selected, and take their date
        /// through GetActionDateLocal before going out as "infractionActionList".
        /// </summary>
        private void SetIncidentActionInIntent(global::Android.Content.Intent intent, IncidentDetailsResponse inicidentDetailsResponse, DisciplineViewModel viewModel)
        {
            if (inicidentDetailsResponse.IncidentActions != null && inicidentDetailsResponse.IncidentActions.Count > 0)
            {
                List<InfractionAction> incidentActions = new List<InfractionAction>();
                foreach (var item in inicidentDetailsResponse.IncidentActions)
                {
                    incidentActions.Add(new InfractionAction { Description = item.Name, IsSelected = true, Id = item.Id,ActionDate=item.GetActionDateLocal(),IncidentActionId=item.IncidentActionId });
                }

                intent.PutParcelableArrayListExtra("infractionActionList", viewModel.GetInfractionActionParcebleList(incidentActions));
            }
        }
        /// <summary>
        /// Infractions are marked selected and each gets the same fixed ActionIds list of "1" and
        /// "2"; the list goes out as "infractionList".
        /// </summary>
        private void SetInfractionInIntent(global::Android.Content.Intent intent, IncidentDetailsResponse inicidentDetailsResponse, DisciplineViewModel viewModel)
        {
            if (inicidentDetailsResponse.IncidentInfractions != null && inicidentDetailsResponse.IncidentInfractions.Count > 0)
            {
                List<Infraction> infractions = new List<Infraction>();
                foreach (var item in inicidentDetailsResponse.IncidentInfractions)
                {
                    infractions.Add(new Infraction { Id = item.Id, IncidentInfractionId = item.IncidentInfractionId, Description = item.Name, IsSelected = true, ActionIds = new List<string>() { "1", "2" } });
                }

                intent.PutParcelableArrayListExtra("infractionList", viewModel.GetInfractionParcebleList(infractions));
            }
        }
    }
}
