/*
 * Backs the discipline screens for one student. It forwards incident, history, lookup-list and
 * settings calls to a student service and a notify service, and turns the screen's selection state
 * into add and update requests. Screens fill the lookup lists and their IsSelected flags, plus
 * IncidentDate, Comment and StudentId, before calling AddNewIncident or UpdateIncident. Both calls
 * build an AddNewIncidentRequest from that shared state through the same four Set...ForRequest
 * helpers. An update also reads the selected...Ids lists: any id there with no matching record id
 * in the rebuilt request is sent as deleted.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using AndroidX.Lifecycle;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.Discipline;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using Newtonsoft.Json;
using Xamarin.Essentials;
using AttendanceSettingsResponse = EvveVik.Entity.AttendanceSettingsResponse;
using Infraction = EvveVik.Entity.Infraction;
using InfractionAction = EvveVik.Entity.InfractionAction;
using Place = EvveVik.Entity.Place;

namespace EvveVik.Android.ViewModels
{
    public class DisciplineViewModel : AndroidViewModel
    {
        /// <summary>
        /// Both facades are created in the constructor and are fixed for the life of the view
        /// model.
        /// </summary>
        readonly IStudent studentFacade;
        readonly INotify notifyFacade;
        /// <summary>
        /// SetInfractionsForRequest reads this list with no null check, so it must be set before
        /// AddNewIncident or UpdateIncident runs.
        /// </summary>
        public List<Infraction> Infractions { get; set; }
        public List<Infraction> InfractionsSelected { get; set; }
        public List<SubmitedIncident> SubmitedIncidents { get; set; }
        /// <summary>
        /// When this list is null or empty, no action list is put on the request at all.
        /// </summary>
        public List<InfractionAction> InfracionActions { get; set; }
        public List<InfractionAction> InfracionActionsSelected { get; set; }
        public List<Place> Places { get; set; }
        public List<Place> PlacesSelected { get; set; }
        /// <summary>
        /// As with actions, a null or empty list leaves the request's teacher list unassigned.
        /// </summary>
        public List<StaffWithSelection> Staffs { get; set; }
        public List<StaffWithSelection> StaffsSelected { get; set; }
        public List<AttendanceDateRangeSelection> DisciplineDateRange { get; set; }
        public AttendanceSettingsResponse AttendanceSettingsResponse { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string StudentInital { get; set; }
        public string StudentApId { get; set; }
        /// <summary>
        /// Parsed with Convert.ToDateTime under the current culture when a request is built, so it
        /// must hold a date string that culture can read.
        /// </summary>
        public string IncidentDate { get; set; }
        /// <summary>
        /// Defaults to an empty string, so the request's Comments field is empty rather than null
        /// when nothing is typed.
        /// </summary>
        public string Comment { get; set; } = "";
        public readonly Application application;
        /// <summary>
        /// PrepareUpdateRequest enumerates these four id lists without null checks, so all of them
        /// must be set before UpdateIncident runs.
        /// </summary>
        public List<int> selectedInfractionIds { get; set; }
        public List<int> selectedActionIds { get; set; }
        public List<int> selectedStaffIds { get; set; }
        public List<int> selectedLocationIds { get; set; }
        /// <summary>
        /// The application is kept so GetDisciplineOption can read string resources; both facades
        /// are requested for the EVVEVIK type.
        /// </summary>
        public DisciplineViewModel(Application _application) : base(_application)
        {
            application = _application;
            var _studentfacadeFactory = StudentFactory.GetInstance;
            studentFacade = _studentfacadeFactory.CreateSearchInstance(StudentTypeEnum.EVVEVIK);
            var _notifyFacadeFactory = NotifyFactory.GetInstance;
            notifyFacade = _notifyFacadeFactory.CreateNotifyInstance(NotifyTypeEnum.EVVEVIK);
        }
        public async Task<BaseEntity<List<SubmitedIncident>>> GetStudentSubmittal(string schoolId, string userGuid, int studentId)
        {
            return await studentFacade.GetSubmittal(schoolId, userGuid, studentId);
        }
        public async Task<BaseEntity<StudentDisciplineResponse>> GetDiscipleineHistory(string schoolId, string userGuid, int studentId)
        {
            return await studentFacade.GetDisciplineHistory(schoolId, userGuid, studentId);
        }
        public async Task<BaseEntity<IncidentDetailsResponse>> GetIncidentDetails(string schoolId, string userGuid, int studentId, int incidentId, string type)
        {
            return await studentFacade.GetIncidentDetail(schoolId, userGuid, studentId, incidentId, type);
        }
        public async Task<BaseEntity<List<Infraction>>> GetInfractions(string schoolCode)
        {
            return await studentFacade.GetInfractions(schoolCode);
        }
        public async Task<BaseEntity<List<Place>>> GetPlaces(string schoolCode)
        {
            return await studentFacade.GetPlaces(schoolCode);
        }
        /// <summary>
        /// Staff come from the notify service, not the student service like the other lookup lists.
        /// </summary>
        public async Task<BaseEntity<List<StaffResponse>>> GetStaffs(string schoolCode, string userGuid)
        {
            return await notifyFacade.GetStaffList(0, 0, schoolCode, userGuid);
        }
        public async Task<BaseEntity<List<InfractionAction>>> GetActions(string schoolCode)
        {
            return await studentFacade.GetActions(schoolCode);
        }
        /// <summary>
        /// Builds the request from the current selection state before awaiting the service;
        /// incidentId is copied onto the request unchanged.
        /// </summary>
        public async Task<BaseEntity<string>> AddNewIncident(string schoolId, string userGuid, int incidentId)
        {
            var newIncidentRequest = PrepareRequest(incidentId);
            return await studentFacade.AddNewIncident(schoolId, userGuid, newIncidentRequest);
        }
        private AddNewIncidentRequest PrepareRequest(int incidentId)
        {
            // The date part comes from IncidentDate and the time part from the device clock.
            // Because the parsed value carries no zone, ConvertTimeToUtc treats it as local time,
            // and "u" writes it as yyyy-MM-dd HH:mm:ssZ. For example, on a device at UTC+02:00 at
            // 14:30:00 local time, a date-only IncidentDate gives a string ending in 12:30:00Z.
            var incidentDateText = Convert.ToDateTime(IncidentDate) + DateTime.Now.TimeOfDay;
            var newIncidentRequest = new AddNewIncidentRequest()
            {
                StudentId = StudentId,
                IncidentDate = String.Format("{0:u}", TimeZoneInfo.ConvertTimeToUtc(incidentDateText)),
                Comments = Comment,
                IncidentId = incidentId
            };

            // Each helper only fills its own list property, so their order does not matter.
            // Infractions are always assigned, possibly as an empty list; the other three are
            // assigned only when their source list has items.
            SetInfractionsForRequest(newIncidentRequest);
            SetInfractionActionsForRequest(newIncidentRequest);
            SetStaffsForRequest(newIncidentRequest);
            SetLocationsForRequest(newIncidentRequest);
            // The serialized JSON is only written to the debug log; the request object itself is
            // what the caller sends.
            string jsonString = JsonConvert.SerializeObject(newIncidentRequest);
            Utils.LogDebug("Request", jsonString);
            return newIncidentRequest;
        }
        /// <summary>
        /// Always assigns ApUserIncidentInfractions, even when nothing is selected.
        /// PrepareUpdateRequest relies on this when it calls Find on that list without a null
        /// check.
        /// </summary>
        private void SetInfractionsForRequest(AddNewIncidentRequest newIncidentRequest)
        {
            var selectedInfractions = new List<UserIncidentInfractions>();
            // Sequence numbers count only selected items, from 1, in list order. If items at
            // positions 0 and 2 are selected, they get SequenceNumber 1 and 2.
            var inSeqNumber = 1;
            foreach (var ite in Infractions)
            {
                if (ite.IsSelected)
                {
                    selectedInfractions.Add(new UserIncidentInfractions()
                    {
                        IncidentInfractionId = ite.IncidentInfractionId,
                        InfractionListId = ite.Id,
                        SequenceNumber = inSeqNumber
                    });
                    inSeqNumber++;
                }
            }
            newIncidentRequest.ApUserIncidentInfractions = selectedInfractions;
        }
        private void SetInfractionActionsForRequest(AddNewIncidentRequest newIncidentRequest)
        {
            // When the source list is null or empty, ApUserIncidentActions is left unassigned. The
            // update delete pass then deletes none of the incident's existing actions.
            if (InfracionActions != null && InfracionActions.Count > 0)
            {
                var selectedInfractionActions = new List<UserIncidentActions>();
                var inActionSeq = 1;
                foreach (var ite in InfracionActions)
                {
                    if (ite.IsSelected)
                    {
                        // Each action's date gets the same treatment as the incident date: the
                        // date comes from ActionDate and the time of day from a fresh
                        // DateTime.Now, converted to UTC and formatted with "u".
                        var actionDateText = Convert.ToDateTime(ite.ActionDate) + DateTime.Now.TimeOfDay;
                        selectedInfractionActions.Add(new UserIncidentActions()
                        {
                            IncidentActionId = ite.IncidentActionId,
                            ActionListId = ite.Id,
                            IncidentActionDate = String.Format("{0:u}", TimeZoneInfo.ConvertTimeToUtc(actionDateText)),
                            SequenceNumber = inActionSeq
                        });
                        inActionSeq++;
                    }
                }
                newIncidentRequest.ApUserIncidentActions = selectedInfractionActions;
            }
        }
        /// <summary>
        /// Staff are numbered from 1 over the selected entries only. IncidentTeacherId carries the
        /// record id that the update delete pass compares with selectedStaffIds.
        /// </summary>
        private void SetStaffsForRequest(AddNewIncidentRequest newIncidentRequest)
        {
            if (Staffs != null && Staffs.Count > 0)
            {
                var selectedStaffs = new List<IncidentTeachers>();
                var inActionSeq = 1;
                foreach (var item in Staffs)
                {
                    if (item.IsSelected)
                    {
                        selectedStaffs.Add(new IncidentTeachers()
                        {
                            StaffId = item.StaffId,
                            IncidentTeacherId = item.IncidentTeacherId,
                            SequenceNumber = inActionSeq
                        });
                        inActionSeq++;
                    }
                }
                newIncidentRequest.ApUserIncidentTeachers = selectedStaffs;
            }
        }
        /// <summary>
        /// Same pattern as staff; IncidentLocationId is the value the update delete pass compares
        /// with selectedLocationIds.
        /// </summary>
        private void SetLocationsForRequest(AddNewIncidentRequest newIncidentRequest)
        {
            if (Places != null && Places.Count > 0)
            {
                var selectedPlaces = new List<IncidentLocations>();
                var inActionSeq = 1;
                foreach (var item in Places)
                {
                    if (item.IsSelected)
                    {
                        selectedPlaces.Add(new IncidentLocations()
                        {
                            IncidentLocationId = item.IncidentLocationId,
                            LocationListId = item.Id,
                            SequenceNumber = inActionSeq
                        });
                        inActionSeq++;
                    }
                }
                newIncidentRequest.ApUserIncidentLocations = selectedPlaces;
            }
        }

        /// <summary>
        /// Wraps each infraction in list order; a null list throws when it is enumerated.
        /// </summary>
        public List<IParcelable> GetInfractionParcebleList(List<Infraction> list)
        {
            var parcelables = new List<IParcelable>();
            foreach (var infraction in list)
            {
                parcelables.Add(new InfractionParceble()
                {
                    Infraction = infraction
                });
            }
            return parcelables;
        }


        /// <summary>
        /// Returns a single option row whose label is read from string resources through the
        /// application context, with an empty Count.
        /// </summary>
        public List<NameAndStringWithProgress> GetDisciplineOption()
        {
            var disiplineOptions = new List<NameAndStringWithProgress>();
            disiplineOptions.Add(
                new NameAndStringWithProgress()
                {
                    Field = application.ApplicationContext.Resources.GetString(Resource.String
                        .discipline_details_text),
                    Count = ""
                });
            return disiplineOptions;
        }

        public async Task<BaseEntity<AttendanceSettingsResponse>> GetDisciplineSetting(string schoolCode,
            string userGuid)
        {
            return await studentFacade.GetDisciplineSetting(schoolCode, userGuid);
        }
        /// <summary>
        /// Same wrapping as for infractions, one wrapper per action in list order.
        /// </summary>
        public List<IParcelable> GetInfractionActionParcebleList(List<InfractionAction> list)
        {
            var parcelables = new List<IParcelable>();
            foreach (var infraction in list)
            {
                parcelables.Add(new InfractionActionParceble()
                {
                    InfractionAction = infraction
                });
            }
            return parcelables;
        }
        public List<IParcelable> GetStaffParcebleList(List<StaffWithSelection> list)
        {
            var parcelables = new List<IParcelable>();
            foreach (var staff in list)
            {
                parcelables.Add(new StaffSelectionParceble()
                {
                    StaffWithSelection = staff
                });
            }
            return parcelables;
        }
        public List<IParcelable> GetPlaceParcebleList(List<Place> list)
        {
            var parcelables = new List<IParcelable>();
            foreach (var place in list)
            {
                parcelables.Add(new PlaceParceble()
                {
                    Place = place
                });
            }
            return parcelables;
        }

        /// <summary>
        /// Wraps incident items the same way; the input list must not be null.
        /// </summary>
        public List<IParcelable> GetIncidentItems(List<IncidentItem> incidentItems)
        {
            var parcebles = new List<IParcelable>();
            foreach (var item in incidentItems)
            {
                parcebles.Add(new IncidentItemParcelable()
                {
                    IncidentItem = item
                });
            }
            return parcebles;
        }

        /// <summary>
        /// Same flow as AddNewIncident, but the request also carries the ids to delete and goes to
        /// UpdateNewIncident.
        /// </summary>
        public async Task<BaseEntity<string>> UpdateIncident(string schoolId, string userGuid, int incidentId)
        {
            var newIncidentRequest = PrepareUpdateRequest(incidentId);
            return await studentFacade.UpdateNewIncident(schoolId, userGuid, newIncidentRequest);
        }

        private AddNewIncidentRequest PrepareUpdateRequest(int incidentId)
        {
            // Date handling matches PrepareRequest, so add and update send the incident date in
            // the same UTC form.
            var incidentDateText = Convert.ToDateTime(IncidentDate) + DateTime.Now.TimeOfDay;
            var newIncidentRequest = new AddNewIncidentRequest()
            {
                StudentId = StudentId,
                IncidentDate = String.Format("{0:u}", TimeZoneInfo.ConvertTimeToUtc(incidentDateText)),
                Comments = Comment,
                IncidentId = incidentId
            };

            SetInfractionsForRequest(newIncidentRequest);
            SetInfractionActionsForRequest(newIncidentRequest);
            SetStaffsForRequest(newIncidentRequest);
            SetLocationsForRequest(newIncidentRequest);
            // Each id with no rebuilt entry of the same IncidentInfractionId is sent as deleted.
            // For example, selectedInfractionIds [5, 7] with one rebuilt entry whose
            // IncidentInfractionId is 5 gives DeletedInfractionIds [7]. Each Deleted...Ids list is
            // created on first use, so it stays null when nothing is removed.
            foreach (var id in selectedInfractionIds)
            {
                if (newIncidentRequest.ApUserIncidentInfractions.Find(x => x.IncidentInfractionId == id) == null)
                {
                    if (newIncidentRequest.DeletedInfractionIds == null)
                    {
                        newIncidentRequest.DeletedInfractionIds = new List<int>();
                    }

                    newIncidentRequest.DeletedInfractionIds.Add(id);
                }
            }

            foreach (var id in selectedActionIds)
            {
                if (newIncidentRequest.ApUserIncidentActions != null && newIncidentRequest.ApUserIncidentActions.Find(x => x.IncidentActionId == id) == null)
                {
                    if (newIncidentRequest.DeletedActionIds == null)
                    {
                        newIncidentRequest.DeletedActionIds = new List<int>();
                    }

                    newIncidentRequest.DeletedActionIds.Add(id);
                }
            }

            // As with actions, staff deletions are skipped entirely when the teacher list was not
            // assigned.
            foreach (var id in selectedStaffIds)
            {
                if (newIncidentRequest.ApUserIncidentTeachers != null && newIncidentRequest.ApUserIncidentTeachers.Find(x => x.IncidentTeacherId == id) == null)
                {
                    if (newIncidentRequest.DeletedTeacherIds == null)
                    {
                        newIncidentRequest.DeletedTeacherIds = new List<int>();
                    }
                    newIncidentRequest.DeletedTeacherIds.Add(id);
                }
            }

            // Locations follow the same rule: no deletions are computed when
            // ApUserIncidentLocations is null.
            foreach (var id in selectedLocationIds)
            {
                if (newIncidentRequest.ApUserIncidentLocations != null && newIncidentRequest.ApUserIncidentLocations.Find(x => x.IncidentLocationId == id) == null)
                {
                    if (newIncidentRequest.DeletedLocationIds == null)
                    {
                        newIncidentRequest.DeletedLocationIds = new List<int>();
                    }
                    newIncidentRequest.DeletedLocationIds.Add(id);
                }
            }

            string jsonString = JsonConvert.SerializeObject(newIncidentRequest);
            Utils.LogDebug("Request Update", jsonString);
            return newIncidentRequest;
        }

        public async Task<BaseEntity<string>> RemoveIncident(string userGuid, int incidentId, string schoolCode)
        {
            return await studentFacade.RemoveIncident(userGuid, incidentId, schoolCode);
        }

        public async Task<BaseEntity<string>> SubmitIncident(string userGuid, int incidentId, string schoolCode)
        {
            return await studentFacade.SubmitIncident(userGuid, incidentId, schoolCode);
        }

        /// <summary>
        /// When isSubmit is true, the incident is submitted; otherwise it is removed. Only one of
        /// the two service calls is made.
        /// </summary>
        public async Task<BaseEntity<string>> SubmitORDeleteIncident(string userGuid, int incidentId, string schoolCode,bool isSubmit)
        {
            if (isSubmit) { return await SubmitIncident(userGuid, incidentId, schoolCode); }
            return  await RemoveIncident(userGuid, incidentId, schoolCode);
        }
    }
}
