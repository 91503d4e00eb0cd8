/*
 * Staff records with photos, held in two lists (list items and details), next to a total count.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class StaffResponse
    {
        public int TotalCount { get; set; }
        public List<Common.StaffWithPhoto> StaffListItems { get; set; }
        public List<Common.StaffWithPhoto> StaffDetails { get; set; }
    }
}
