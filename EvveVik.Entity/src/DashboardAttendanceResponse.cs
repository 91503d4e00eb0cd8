/*
 * Dashboard attendance for one date: totals per category, plus counts broken down by grade level
 * and tagged with the register code those details were taken for.
 */
using System;
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class DashboardAttendanceResponse
    {
        public DateTime Date { get; set; }

        public AttendanceCountDto Counts { get; set; }

        public string RegisterCodeForDetails { get; set; }

        public List<DashboardAttendanceDetailsDto> Details { get; set; }
    }

    public class DashboardAttendanceDetailsDto
    {
        /// <summary>
        /// Each detail pairs a grade level id and name with a decimal count.
        /// </summary>
        public int ApGradeLevelId { get; set; }
        public string GradeLevelName { get; set; }
        public decimal AttCount { get; set; }
    }

    public class AttendanceCountDto
    {
        public decimal AbsencesCount { get; set; }
        public decimal TardyCount { get; set; }
        public decimal DismissalsCount { get; set; }
        public decimal OtherCount { get; set; }
    }

}
