/*
 * Holds a student with their contacts, and builds a one-string postal address for each contact
 * from its list of named demographic entries. GetAddress walks the entries in list order and joins
 * any Street, City, State and ZIP values into one text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvveVik.Entity
{
    public class StudentContactDemographicResponse
    {
        public Common.StudentBase Student { get; set; }
        public List<ContactsDto> Contacts { get; set; }
    }

    public class ContactsDto
    {
        public Common.StudentBase Contact { get; set; }
        public string Relationship { get; set; }
        /// <summary>
        /// GetAddress uses only entries named Street, City, State or ZIP and skips every other
        /// name.
        /// </summary>
        public List<DemographicDto> demographics { get; set; }

        /// <summary>
        /// Returns an empty string when demographics is null, is empty, or has none of those four
        /// names.
        /// </summary>
        public string GetAddress()
        {
            var addressline = "";
            var location = 0;
            var city = 0;

            // location takes the Id of the first entry named exactly ZIP, else State, else City,
            // else Street. This match is case-sensitive, while the loop below ignores case.
            if (demographics != null && demographics.Any(x => x.Name == "ZIP"))
                location = demographics[demographics.FindIndex(x => x.Name == "ZIP")].Id;
            else if (demographics != null && demographics.Any(x => x.Name == "State"))
                location = demographics[demographics.FindIndex(x => x.Name == "State")].Id;
            else if (demographics != null && demographics.Any(x => x.Name == "City"))
                location = demographics[demographics.FindIndex(x => x.Name == "City")].Id;
            else if (demographics != null && demographics.Any(x => x.Name == "Street"))
                location = demographics[demographics.FindIndex(x => x.Name == "Street")].Id;
            if (demographics != null && demographics.Count > 0)
            {
                foreach (var item in demographics)
                {
                    if (string.Equals(item.Name, "street", StringComparison.OrdinalIgnoreCase) && item.Name.Length > 0)
                    {
                        // A Street entry whose Id equals location gets no line break, so a
                        // street-only address has no trailing newline. Any Street entry replaces
                        // the text built so far, so the result depends on list order.
                        if (location == item.Id)
                        {
                            addressline = item.Value;
                        }
                        else
                        {
                            addressline = item.Value + "\n";
                        }
                    }
                    else if (string.Equals(item.Name, "city", StringComparison.OrdinalIgnoreCase) && item.Name.Length > 0)
                    {
                        addressline += item.Value;
                        // A later State entry is preceded by a comma.
                        city = 1;
                    }
                    else if (string.Equals(item.Name, "state", StringComparison.OrdinalIgnoreCase) && item.Name.Length > 0)
                    {
                        if (city == 1) { addressline += ", "; }
                        addressline += item.Value;
                    }
                    else if (string.Equals(item.Name, "zip", StringComparison.OrdinalIgnoreCase) && item.Name.Length > 0)
                    {
                        // With Street "1 Main", City "Springfield", State "IL" and ZIP "62701" in
                        // that order, all with distinct Ids, the result is "1 Main\nSpringfield,
                        // IL 62701".
                        addressline = addressline + " " + item.Value;
                    }
                }
            }
            return addressline;
        }
    }
}
