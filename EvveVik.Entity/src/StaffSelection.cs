/*
 * Staff records carrying selection state with a total count, and a bare staff id/name pair.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class StaffSelection
    {
        public int TotalCount { get; set; }
        public List<Common.StaffWithSelection> StaffListItems { get; set; }
    }

    public class Staff
    {
        public int StaffId { get; set; }
        public string StaffName { get; set; }
    }
}
