// Stand-in for the school's web API server: discipline — infraction/place/action lists, the
// incident history, incidents entered through the app and their submittal (api/Student/...).
using System;
using System.Collections.Generic;
using System.Linq;
using EvveVik.Entity;
using EvveVik.Entity.Discipline;

namespace EvveVik.SchoolApi
{
    public partial class Store
    {
        int nextIncidentId = 9500;

        string InfractionName(int id) => data.Common.Infractions.FirstOrDefault(x => x.Id == id)?.Name ?? "";

        public List<Infraction> GetInfractions() =>
            data.Common.Infractions.Select(x => new Infraction { Id = x.Id, Name = x.Name, Description = x.Description, ActionIds = x.ActionIds ?? new List<string>() }).ToList();

        public List<Place> GetPlaces() =>
            data.Common.Places.Select(x => new Place { Id = x.Id, Name = x.Name, Description = x.Description }).ToList();

        public List<InfractionAction> GetActions() =>
            data.Common.Actions.Select(x => new InfractionAction { Id = x.Id, Name = x.Name, Description = x.Description }).ToList();

        IncidentRow Incident(int id)
        {
            return data.Incidents.FirstOrDefault(x => x.Id == id) ?? throw new ApiException(404, "Incident not found.");
        }

        public StudentDisciplineResponse GetDisciplineHistory(string schoolCode, string userGuid, int studentId)
        {
            var s = Student(studentId);
            var (from, to) = Range(Settings(userGuid, schoolCode).Discipline);
            var incidents = data.Incidents.Where(i => i.Official && i.StudentIds.Contains(studentId) && Day(i.D) >= from && Day(i.D) <= to).OrderByDescending(i => i.D).ToList();
            return new StudentDisciplineResponse
            {
                DisciplineDateRange = new DisciplineDateRange { DateRangeFrom = from, DateRangeTo = to },
                DisciplineSummary = s.Penalties.Select(p => new DisciplineSummary { PenaltyId = p.Id, PenaltyDescription = p.Description, OutstandingAmount = p.Outstanding, ServedAmount = p.Served }).ToList(),
                IncidentHistory = incidents.GroupBy(i => Day(i.D).Year).Select(g => new IncidentHistory
                {
                    Year = g.Key.ToString(),
                    Incidents = g.Select(i => new Incident
                    {
                        IncidentId = i.Id, InfractionListId = i.InfractionLines.FirstOrDefault()?.ListId ?? 0,
                        InfractionDescription = string.Join(", ", i.InfractionLines.Select(l => InfractionName(l.ListId))), IncidentDate = Day(i.D)
                    }).ToList()
                }).ToList()
            };
        }

        public List<SubmitedIncident> GetSubmittal(string schoolCode, int studentId)
        {
            var s = Student(studentId);
            return data.Incidents.Where(i => !i.Official && i.StudentIds.Contains(studentId) && string.Equals(i.School, schoolCode, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(i => i.D).Select(i => new SubmitedIncident
                {
                    IncidentId = i.Id, IncidentDate = Day(i.D), FollowupDate = i.FollowUp ?? "", Comments = i.Comments ?? "",
                    Description = string.Join(", ", i.InfractionLines.Select(l => InfractionName(l.ListId))), IsSubmitted = i.Submitted, StudentName = s.FullName
                }).ToList();
        }

        public IncidentDetailsResponse GetIncidentDetail(int incidentId)
        {
            var i = Incident(incidentId);
            return new IncidentDetailsResponse
            {
                IncidentDetails = new IncidentDetail { IncidentId = i.Id, IncidentDate = Day(i.D), Comments = i.Comments ?? "" },
                IncidentInfractions = i.InfractionLines.Select((l, n) => new IncidentInfraction { IncidentInfractionId = l.Id, Id = l.ListId, Name = InfractionName(l.ListId), SequenceNumber = n + 1 }).ToList(),
                IncidentPlaces = i.PlaceLines.Select((l, n) => new IncidentPlaces { IncidentLocationId = l.Id, Id = l.ListId, Name = data.Common.Places.FirstOrDefault(x => x.Id == l.ListId)?.Name, SequenceNumber = n + 1 }).ToList(),
                IncidentActions = i.ActionLines.Select((l, n) => new IncidentAction { IncidentActionId = l.Id, Id = l.ListId, Name = data.Common.Actions.FirstOrDefault(x => x.Id == l.ListId)?.Name, ActionDate = Day(l.D), SequenceNumber = n + 1 }).ToList(),
                IncidentTeachers = i.TeacherLines.Select((l, n) =>
                {
                    var t = data.Staff.FirstOrDefault(x => x.Id == l.ListId);
                    return new IncidentTeacher { IncidentTeacherId = l.Id, Id = l.ListId, Name = t?.FullName, Initials = t?.Initials, SequenceNumber = n + 1 };
                }).ToList()
            };
        }

        public string AddNewIncident(string schoolCode, AddNewIncidentRequest request, UserRow user)
        {
            School(schoolCode);
            if (request == null || request.ApUserIncidentInfractions == null || request.ApUserIncidentInfractions.Count == 0)
            {
                throw new ApiException(400, "Select at least one infraction.");
            }
            Student(request.StudentId);
            var i = new IncidentRow
            {
                Id = ++nextIncidentId, School = School(schoolCode).Code, StudentIds = new List<int> { request.StudentId }, CreatedBy = user.Email,
                InfractionLines = new List<IncidentLine>(), PlaceLines = new List<IncidentLine>(), ActionLines = new List<IncidentLine>(), TeacherLines = new List<IncidentLine>()
            };
            Apply(i, request);
            data.Incidents.Add(i);
            return "Incident saved.";
        }

        public string UpdateNewIncident(AddNewIncidentRequest request)
        {
            var i = Incident(request?.IncidentId ?? 0);
            if (i.Official || i.Submitted)
            {
                throw new ApiException(400, "A submitted incident cannot be changed.");
            }
            Remove(i.InfractionLines, request.DeletedInfractionIds);
            Remove(i.ActionLines, request.DeletedActionIds);
            Remove(i.PlaceLines, request.DeletedLocationIds);
            Remove(i.TeacherLines, request.DeletedTeacherIds);
            Apply(i, request);
            return "Incident saved.";
        }

        static void Remove(List<IncidentLine> lines, List<int> ids)
        {
            lines.RemoveAll(l => ids != null && ids.Contains(l.Id));
        }

        /// <summary>Takes date, comments and every line of the request; a line with a known id is updated, others are added.</summary>
        void Apply(IncidentRow i, AddNewIncidentRequest r)
        {
            i.D = DayOffset(r.IncidentDate);
            i.FollowUp = r.FollowUpDate;
            i.Comments = r.Comments;
            foreach (var x in (r.ApUserIncidentInfractions ?? new List<UserIncidentInfractions>()).OrderBy(x => x.SequenceNumber)) Put(i.InfractionLines, x.IncidentInfractionId, x.InfractionListId, 0);
            foreach (var x in (r.ApUserIncidentLocations ?? new List<IncidentLocations>()).OrderBy(x => x.SequenceNumber)) Put(i.PlaceLines, x.IncidentLocationId, x.LocationListId, 0);
            foreach (var x in (r.ApUserIncidentActions ?? new List<UserIncidentActions>()).OrderBy(x => x.SequenceNumber)) Put(i.ActionLines, x.IncidentActionId, x.ActionListId, string.IsNullOrEmpty(x.IncidentActionDate) ? i.D : DayOffset(x.IncidentActionDate));
            foreach (var x in (r.ApUserIncidentTeachers ?? new List<IncidentTeachers>()).OrderBy(x => x.SequenceNumber)) Put(i.TeacherLines, x.IncidentTeacherId, x.StaffId, 0);
        }

        void Put(List<IncidentLine> lines, int id, int listId, int d)
        {
            var line = id > 0 ? lines.FirstOrDefault(l => l.Id == id) : null;
            if (line == null)
            {
                lines.Add(new IncidentLine { Id = ++lineId, ListId = listId, D = d });
            }
            else
            {
                line.ListId = listId;
                line.D = d;
            }
        }

        public string SubmitIncident(int incidentId)
        {
            var i = Incident(incidentId);
            if (i.Official || i.Submitted)
            {
                throw new ApiException(400, "The incident is already submitted.");
            }
            i.Submitted = true;
            return "Incident submitted.";
        }

        public string RemoveIncident(int incidentId)
        {
            var i = Incident(incidentId);
            if (i.Official || i.Submitted)
            {
                throw new ApiException(400, "A submitted incident cannot be removed.");
            }
            data.Incidents.Remove(i);
            return "Incident removed.";
        }
    }
}
