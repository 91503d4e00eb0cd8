/*
 * Staff base records alongside a separate total count.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class StaffListResponse
    {
        public int TotalCount { get; set; }
        public List<Common.StaffBase> StaffListItems { get; set; }
    }
}
