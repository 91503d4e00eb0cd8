/*
 * Request body for saving a discipline incident: the student, dates and comments as strings, four
 * lists of child rows for actions, infractions, locations and teachers, and four lists of row ids
 * marked as deleted.
 */
using System.Collections.Generic;

namespace EvveVik.Entity.Discipline
{
    public class AddNewIncidentRequest
    {
        public int IncidentId { get; set; }
        public int StudentId { get; set; }
        public string IncidentDate { get; set; }
        public string FollowUpDate { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Each child row pairs its own row id with an id from a pick list or from staff, plus a
        /// SequenceNumber.
        /// </summary>
        public List<UserIncidentActions> ApUserIncidentActions { get; set; }
        public List<UserIncidentInfractions> ApUserIncidentInfractions { get; set; }
        public List<IncidentLocations> ApUserIncidentLocations { get; set; }
        public List<IncidentTeachers> ApUserIncidentTeachers { get; set; }
        /// <summary>
        /// Removals travel as bare int ids, kept apart from the row lists above.
        /// </summary>
        public List<int> DeletedActionIds { get; set; }
        public List<int> DeletedInfractionIds { get; set; }
        public List<int> DeletedLocationIds { get; set; }
        public List<int> DeletedTeacherIds { get; set; }

    }

    public class UserIncidentActions
    {
        /// <summary>
        /// Only actions carry their own date, sent as a string.
        /// </summary>
        public int IncidentActionId { get; set; }
        public string IncidentActionDate { get; set; }
        public int ActionListId { get; set; }
        public int SequenceNumber { get; set; }
    }

    public class UserIncidentInfractions
    {
        public int IncidentInfractionId { get; set; }
        public int InfractionListId { get; set; }
        public int SequenceNumber { get; set; }
    }

    public class IncidentLocations
    {

        public int IncidentLocationId { get; set; }
        public int LocationListId { get; set; }
        public int SequenceNumber { get; set; }
    }

    public class IncidentTeachers
    {

        public int IncidentTeacherId { get; set; }
        public int StaffId { get; set; }
        public int SequenceNumber { get; set; }
    }
}
