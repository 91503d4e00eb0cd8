/*
 * Data shapes for a student's attendance: a summary of counts over a date range, paired with
 * per-day detail rows. The rows come either as one flat list or grouped into sections keyed by a
 * month-year string. Both wrapper types reuse the same summary and detail classes.
 */
using System;
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class AttendanceResponse
    {
        public AttendanceSummary AttendanceSummary { get; set; }
        public List<AttendanceDetails> AttendanceDetails { get; set; }
    }

    /// <summary>
    /// Each detail row carries two parallel slots (…1 and …2) of code description, time and
    /// register code type for a single date.
    /// </summary>
    public class AttendanceDetails
    {
        public DateTime AttendanceDate { get; set; }
        public string AttendanceCodeDescription1 { get; set; }
        public string AttendanceCodeDescription2 { get; set; }
        public string AttendanceTime1 { get; set; }
        public string AttendanceTime2 { get; set; }
        public string AttendanceComments { get; set; }
        public string RegisterCodeType1 { get; set; }
        public string RegisterCodeType2 { get; set; }
    }

    public class AttendanceSummary
    {
        public int Id { get; set; }
        public string Apid { get; set; }
        public string Name { get; set; }
        public string Initials { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// The counts are decimal, so fractional values can be carried, not only whole occurrences.
        /// </summary>
        public decimal AbsencesCount { get; set; }
        public decimal TardyCount { get; set; }
        public decimal DismissalsCount { get; set; }
        public decimal OtherCount { get; set; }

    }

    public class StudentAttendanceDetails
    {
        public AttendanceSummary AttendanceSummary { get; set; }
        public List<AttendanceSection> AttendanceSection { get; set; }
    }

    public class AttendanceSection
    {
        /// <summary>
        /// MonthYear is a plain string label; no date parsing happens here.
        /// </summary>
        public string MonthYear { get; set; }
        public List<AttendanceDetails> AttendanceDetails { get; set; }
    }
}
