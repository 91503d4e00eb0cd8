/*
 * Pairs a staff member's base record with their demographic name/value entries.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class StaffDemographicResponse
    {
        public Common.StaffBase Name { get; set; }
        public List<DemographicDto> Demographics { get; set; }
    }
}
