/*
 * Dashboard payloads. Three titled sections (attendance, incidents, student tally) share one
 * abstract shape: a title plus a list of named counts. A separate incident drill-down for a date
 * groups students under each infraction.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class DashboardDetailResponse
    {
        public Attendance Attendance { get; set; }
        public Incidents Incidents { get; set; }
        public StudentTally StudentTally { get; set; }
    }

    /// <summary>
    /// The three section classes add nothing to BaseDashboardEntity; they differ only by type.
    /// </summary>
    public class Attendance : BaseDashboardEntity
    {
    }

    public class Incidents : BaseDashboardEntity
    {
    }

    public class StudentTally : BaseDashboardEntity
    {
    }
    public abstract class BaseDashboardEntity
    {
        public string Title { get; set; }

        public List<DashboardItemDetails> Details { get; set; }
    }
    public class DashboardItemDetails
    {
        /// <summary>
        /// Each detail item carries both a double and an int count side by side.
        /// </summary>
        public double CountDecimal { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }
        /// <summary>
        /// Newtonsoft.Json skips ColorCode both ways, so it is never sent or read as JSON.
        /// </summary>
        [JsonIgnore]
        public string ColorCode { get; set; }
    }

    public class DashboardIncidentDetailsResponse
    {
        public DateTime Date { get; set; }
        public int Count { get; set; }

        public List<IncidentDetails> Details { get; set; }
    }

    public class IncidentDetails
    {
        public string Infraction { get; set; }
        public List<Common.StudentBase> Students { get; set; }
    }
}
