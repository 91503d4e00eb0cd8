/*
 * Discipline lookup entries that share an id, name, description and selection flag: infractions
 * with linked action ids, places, and actions with a date.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class Infraction : BaseInfraction
    {
        public List<string> ActionIds { get; set; }
        public int IncidentInfractionId { get; set; }
    }

    public class BaseInfraction
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsSelected { get; set; }
    }
    public class Place : BaseInfraction
    {
        public int IncidentLocationId { get; set; }
    }
    public class InfractionAction : BaseInfraction
    {
        public int IncidentActionId { get; set; }
        /// <summary>
        /// ActionDate is a string, so no date format is enforced here.
        /// </summary>
        public string ActionDate { get; set; }
    }
}
