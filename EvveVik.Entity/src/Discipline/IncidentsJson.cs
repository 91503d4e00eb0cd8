/*
 * Read models for one discipline incident and for incident list items. The detail response bundles
 * the incident header with lists of actions, teachers, places and infractions, each built on a
 * shared item with sequence number, id and name. Date helpers turn the stored DateTime into
 * local-time display text.
 */
using System;
using System.Collections.Generic;

namespace EvveVik.Entity.Discipline
{
    public class IncidentDetailsResponse
    {
        public IncidentDetail IncidentDetails { get; set; }
        public List<IncidentAction> IncidentActions { get; set; }
        public List<IncidentTeacher> IncidentTeachers { get; set; }
        public List<IncidentPlaces> IncidentPlaces { get; set; }
        public List<IncidentInfraction> IncidentInfractions { get; set; }
    }

    public class IncidentDetail
    {
        public int IncidentId { get; set; }
        public DateTime IncidentDate { get; set; }
        public string Comments { get; set; }

        /// <summary>
        /// ToLocalTime treats a DateTime of unspecified kind as UTC; the text uses abbreviated
        /// month, day and four-digit year in the current culture, and any exception gives an empty
        /// string.
        /// </summary>
        public string GetIncidentDateLocal()
        {
            try {
                return IncidentDate.ToLocalTime().ToString("MMM d, yyyy");
            }
            catch {
                return "";
            }
        }
    }
    /// <summary>
    /// Base for detail rows; each subclass adds the id of its own incident row, and actions also
    /// add a date.
    /// </summary>
    public class IncidentDetailItem
    {
        public int SequenceNumber { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class IncidentAction : IncidentDetailItem
    {
        public DateTime ActionDate { get; set; }
        public int IncidentActionId { get; set; }

        public string GetActionDateLocal()
        {
            try {
                return ActionDate.ToLocalTime().ToString("MMM d, yyyy");
            }
            catch {
                return "";
            }
        }
    }

    public class IncidentTeacher : IncidentDetailItem
    {
        public int IncidentTeacherId { get; set; }
        public string Initials { get; set; }
    }


    public class IncidentInfraction : IncidentDetailItem
    {
        public int IncidentInfractionId { get; set; }
    }

    public class IncidentPlaces : IncidentDetailItem
    {
        public int IncidentLocationId { get; set; }
    }


    public class IncidentItem
    {
        public int IncidentId { get; set; }
        public string InfractionDescription { get; set; }
        public DateTime IncidentDate { get; set; }
        public bool IsSubmitted { get; set; }

        /// <summary>
        /// Uses month and day only, without the year; exceptions also give an empty string.
        /// </summary>
        public string GetIncidentDateLocal()
        {
            try {
                return IncidentDate.ToLocalTime().ToString("MMM d");
            }
            catch {
                return "";
            }
        }
    }
}
