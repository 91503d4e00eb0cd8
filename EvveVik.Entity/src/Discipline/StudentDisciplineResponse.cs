/*
 * Response for a student's discipline record: the date range covered, per-penalty amounts, and
 * incidents grouped by year, plus submitted incidents grouped the same way. Each date is shown
 * through a helper that converts to local time and formats it, returning an empty string if that
 * fails.
 */
using System;
using System.Collections.Generic;

namespace EvveVik.Entity.Discipline
{
    public class StudentDisciplineResponse
    {
        public DisciplineDateRange DisciplineDateRange { get; set; }

        public List<DisciplineSummary> DisciplineSummary { get; set; }

        public List<IncidentHistory> IncidentHistory { get; set; }
    }

    public class DisciplineDateRange
    {
        public DateTime DateRangeFrom { get; set; }

        public DateTime DateRangeTo { get; set; }

        /// <summary>
        /// Formats as abbreviated month, day and four-digit year after ToLocalTime, which treats an
        /// unspecified kind as UTC.
        /// </summary>
        public string GetDateRangeFromLocal()
        {
            try {
                return DateRangeFrom.ToLocalTime().ToString("MMM d, yyyy");
            }
            catch {
                return "";
            }
        }

        public string GetDateRangeToLocal()
        {
            try {
                return DateRangeTo.ToLocalTime().ToString("MMM d, yyyy");
            }
            catch {
                return "";
            }
        }

        /// <summary>
        /// Both ends are formatted, each helper running twice; only when both texts are non-empty
        /// is "From &lt;start&gt; to &lt;end&gt;" built, otherwise the fixed placeholder "From - to
        /// -" is returned.
        /// </summary>
        public string GetDateRange()
        {
            string dateRange;
            if (!string.IsNullOrEmpty(GetDateRangeFromLocal()) && !string.IsNullOrEmpty(GetDateRangeToLocal())) {
                dateRange = "From " + GetDateRangeFromLocal() + " to " + GetDateRangeToLocal();
            }
            else {
                dateRange = "From - to -";
            }
            return dateRange;
        }
    }

    /// <summary>
    /// One row per penalty with outstanding, served and extra amounts as doubles, so fractional
    /// amounts survive; even PenaltyId is a double.
    /// </summary>
    public class DisciplineSummary
    {
        public double PenaltyId { get; set; }

        public string PenaltyDescription { get; set; }

        public double OutstandingAmount { get; set; }
        /// <summary>
        /// Served Amount
        /// </summary>
        public double ServedAmount { get; set; }
        /// <summary>
        /// Extra Amount
        /// </summary>
        public double Extra { get; set; }

        public float RowHeight { get; set; }
    }

    /// <summary>
    /// Year is a string key; the incidents under it carry their own dates.
    /// </summary>
    public class IncidentHistory
    {
        public string Year { get; set; }

        public List<Incident> Incidents { get; set; }
    }

    public class Incident
    {
        /// <summary>
        /// Incident Id
        /// </summary>
        public int IncidentId { get; set; }
        public int InfractionListId { get; set; }

        public string InfractionDescription { get; set; }
        public DateTime IncidentDate { get; set; }

        public bool ShowProgress { get; set; }

        /// <summary>
        /// Month and day only, without the year; any exception gives an empty string.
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

    /// <summary>
    /// Unlike IncidentDate, FollowupDate is a plain string with no conversion helper.
    /// </summary>
    public class SubmitedIncident
    {
        public int IncidentId { get; set; }
        public DateTime IncidentDate { get; set; }
        public string FollowupDate { get; set; }
        public string Comments { get; set; }
        public string Description { get; set; }
        public bool IsServed { get; set; }
        public bool IsSubmitted { get; set; }
        public string StudentName { get; set; }
        public bool ShowProgress { get; set; }

        public string GetIncidentDateInLocal()
        {
            try {
                return IncidentDate.ToLocalTime().ToString("MMM d");
            }
            catch {
                return "";
            }
        }
    }

    public class IncidentsSubmitted
    {
        public string Year { get; set; }
        public List<SubmitedIncident> Incidents { get; set; }
    }

}
