/*
 * Attendance settings: a named date range whose bounds may each be null, and a flag for viewing
 * entry and withdrawal status.
 */
using System;

namespace EvveVik.Entity
{
    public class AttendanceSettingsResponse
    {
        public string DateRangeName { get; set; }
        public DateTime? DateRangeFrom { get; set; }
        public DateTime? DateRangeTo { get; set; }
        public bool IsViewEntryWithdrawalStatusSelected { get; set; }
    }
}
