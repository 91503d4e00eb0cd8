using EvveVik.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvveVik.Core
{
    public class StudentBL
    {
        public StudentBL()
        {
        }

        /// <summary>
        /// Builds one untitled wrapper item per contact whose ChildItem holds that contact's
        /// fields: full name, relationship, then its demographics with the address parts merged
        /// into one Address entry.
        /// </summary>
        public List<DemoStudentAndContactModel> GetStdContacts(StudentContactDemographicResponse stuentContact)
        {
            List<DemoStudentAndContactModel> contactList = new List<DemoStudentAndContactModel>();
            foreach (ContactsDto contact in stuentContact.Contacts)
            {
                List<DemoStudentAndContactModel> childItem = new List<DemoStudentAndContactModel>();
                DemoStudentAndContactModel nameItem = new DemoStudentAndContactModel()
                {
                    FieldName = "Full Name",
                    FieldValue = contact.Contact.GetFullName()
                };

                DemoStudentAndContactModel relationship = new DemoStudentAndContactModel()
                {
                    FieldName = "Relationship",
                    FieldValue = contact.Relationship
                };

                childItem.Add(nameItem);
                childItem.Add(relationship);

                // The true flag makes the state part match "contact state"; a plain "state" field
                // on a contact falls through as an ordinary item.
                childItem = GroupAddressFields(contact.demographics, childItem, true);
                // Name and relationship carry no FieldId, and Convert.ToInt32 turns a null string
                // into 0, so both sort ahead of every demographic field; OrderBy is stable, so
                // name stays before relationship.
                childItem = childItem.OrderBy(q => Convert.ToInt32(q.FieldId)).ToList();
                contactList.Add(new DemoStudentAndContactModel()
                {
                    FieldName = "",
                    FieldValue = "",
                    ChildItem = childItem
                });
            }

            return contactList;
        }

        /// <summary>
        /// Unlike PrepareBasicInfoDetails, this changes the passed DTOs in place: any item whose
        /// value is "Insufficient Rights" keeps its value but has its Type cleared. A null or empty
        /// list yields an empty result.
        /// </summary>
        public List<DemoStudentAndContactModel> ProcessStaffDemoResponse(List<DemographicDto> basicInfoDetails)
        {
            List<DemoStudentAndContactModel> childItem = new List<DemoStudentAndContactModel>();

            if (basicInfoDetails != null && basicInfoDetails.Any())
            {
                foreach (DemographicDto demo in basicInfoDetails)
                {
                    if (string.Equals(demo.Value, "Insufficient Rights", StringComparison.OrdinalIgnoreCase))
                    {
                        demo.Type = "";
                    }
                }
                childItem = GroupAddressFields(basicInfoDetails, childItem, false);
            }

            childItem = childItem.OrderBy(q => Convert.ToInt32(q.FieldId)).ToList();
            return childItem;
        }

        /// <summary>
        /// Adds each non-address field to childItem as its own item and returns that same list, so
        /// callers may pass one that already holds entries. The six address parts are collected by
        /// case-insensitive name; if a name repeats, the last value wins.
        /// </summary>
        private List<DemoStudentAndContactModel> GroupAddressFields(List<DemographicDto> demographics, List<DemoStudentAndContactModel> childItem, bool isStudentContact)
        {
            string stateKey = isStudentContact ? "contact state" : "state";

            string street = "";
            string line1 = "";
            string line2 = "";
            string city = "";
            string state = "";
            string zip = "";

            List<int> idList = new List<int>();

            foreach (DemographicDto demo in demographics)
            {
                if (string.Equals(demo.Name, "street", StringComparison.OrdinalIgnoreCase))
                {
                    // Every address part's id is recorded even when its value is empty, so the
                    // Address item's position reflects all address fields present.
                    idList.Add(demo.Id);
                    street = string.IsNullOrEmpty(demo.Value) ? "" : demo.Value;
                }
                else if (string.Equals(demo.Name, "line 1", StringComparison.OrdinalIgnoreCase))
                {
                    idList.Add(demo.Id);
                    line1 = string.IsNullOrEmpty(demo.Value) ? "" : demo.Value;
                }
                else if (string.Equals(demo.Name, "line 2", StringComparison.OrdinalIgnoreCase))
                {
                    idList.Add(demo.Id);
                    line2 = string.IsNullOrEmpty(demo.Value) ? "" : demo.Value;
                }
                else if (string.Equals(demo.Name, "city", StringComparison.OrdinalIgnoreCase))
                {
                    idList.Add(demo.Id);
                    city = string.IsNullOrEmpty(demo.Value) ? "" : demo.Value;
                }
                else if (string.Equals(demo.Name, stateKey, StringComparison.OrdinalIgnoreCase))
                {
                    idList.Add(demo.Id);
                    state = string.IsNullOrEmpty(demo.Value) ? "" : demo.Value;
                }
                else if (string.Equals(demo.Name, "zip", StringComparison.OrdinalIgnoreCase))
                {
                    idList.Add(demo.Id);
                    zip = string.IsNullOrEmpty(demo.Value) ? "" : demo.Value;
                }
                else
                {
                    childItem.Add(new DemoStudentAndContactModel()
                    {
                        FieldId = demo.Id.ToString(),
                        FieldName = demo.Name,
                        FieldValue = demo.Value,
                        FieldType = demo.Type
                    });
                }
            }

            line1 = line1.Trim() != "" && (line2.Trim() != "" || street.Trim() != "") ? line1 + ", " : (line1.Trim() != "" ? line1 : "");
            line2 = line2.Trim() != "" && street.Trim() != "" ? line2 + ", " : (line2.Trim() != "" ? line2 : "");
            city = city.Trim() != "" && state.Trim() != "" ? city + ", " : (city.Trim() != "" ? city : "");

            // A space goes before the zip whenever city or state has text, so the example's second
            // line reads "Springfield, IL 62701".
            string seperator = (city + state).Trim() != "" ? " " : "";

            var line1Details = line1 + line2 + street;
            var line2Deatils = city + state + seperator + zip;
            // A newline is inserted only when both lines have text; the example gives "10
            // Main\nSpringfield, IL 62701".
            var line = line1Details.Trim() != "" && line2Deatils.Trim() != "" ? "\n" : "";
            var fullAddress = line1Details + line + line2Deatils;
            // fullAddress can only be non-empty if some address part matched, so idList is not
            // empty here and Min succeeds; the smallest part id places the Address item where the
            // first address field would sort.
            if (!string.IsNullOrEmpty(fullAddress))
            {
                childItem.Add(new DemoStudentAndContactModel()
                {
                    FieldId = idList.Min().ToString(),
                    FieldName = "Address",
                    FieldValue = fullAddress,
                    FieldType = "Address"
                });
            }

            return childItem;
        }

        /// <summary>
        /// The emergency section must be added before basic info because PrepareBasicInfoDetails
        /// writes to titleList[1]. EmergencyContacts must be non-null since it is iterated without
        /// a check.
        /// </summary>
        public List<DemoStudentAndContactModel> ProcessStudentDemo(StudentDemoBasicInfoResponse studentDemoBasicInfo)
        {
            List<StudentDemoEmergencyInfo> emergencyDetails = studentDemoBasicInfo.EmergencyContacts;
            List<StudentDemoBasicInfo> basicInfoDetails = studentDemoBasicInfo.Demographics;

            List<DemoStudentAndContactModel> titleList = new List<DemoStudentAndContactModel>();

            PrepareEmegencyDetails(titleList, emergencyDetails);
            PrepareBasicInfoDetails(titleList, basicInfoDetails);

            return titleList;
        }

        /// <summary>
        /// Copies each entry into a new DemographicDto, so the caller's objects are left unchanged
        /// while "Insufficient Rights" entries lose their Type. Null or empty input still produces
        /// the header with an empty child list.
        /// </summary>
        private void PrepareBasicInfoDetails(List<DemoStudentAndContactModel> titleList, List<StudentDemoBasicInfo> basicInfoDetails)
        {
            titleList.Add(new DemoStudentAndContactModel()
            {
                FieldName = "Basic Info",
                FieldValue = "Basic Info"
            });

            List<DemoStudentAndContactModel> childItem = new List<DemoStudentAndContactModel>();

            if (basicInfoDetails != null && basicInfoDetails.Any())
            {
                List<DemographicDto> basicInfos = new List<DemographicDto>();
                foreach (StudentDemoBasicInfo basicInfo in basicInfoDetails)
                {
                    DemographicDto demoInfo = new DemographicDto()
                    {
                        Id = basicInfo.Id,
                        Name = basicInfo.Name,
                        Type = basicInfo.Type,
                        Value = basicInfo.Value
                    };
                    if (string.Equals(basicInfo.Value, "Insufficient Rights", StringComparison.OrdinalIgnoreCase))
                    {
                        demoInfo.Type = "";
                    }
                    basicInfos.Add(demoInfo);
                }

                childItem = GroupAddressFields(basicInfos, childItem, false);
            }

            List<DemoStudentAndContactModel> basicInfoList = childItem.OrderBy(q => Convert.ToInt32(q.FieldId)).ToList();
            // Index 1 is the header added above only if the emergency header already sits at index
            // 0, as ProcessStudentDemo arranges.
            titleList[1].ChildItem = basicInfoList;
        }

        /// <summary>
        /// Adds the header first at index 0, then one child per contact with the relationship as
        /// the name and the full name as the value, in the input order.
        /// </summary>
        private void PrepareEmegencyDetails(List<DemoStudentAndContactModel> titleList, List<StudentDemoEmergencyInfo> emergencyDetails)
        {
            titleList.Add(new DemoStudentAndContactModel()
            {
                FieldName = "Emergency Contacts",
                FieldValue = "Emergency Contacts"
            });

            List<DemoStudentAndContactModel> childItem = new List<DemoStudentAndContactModel>();
            foreach (StudentDemoEmergencyInfo emergency in emergencyDetails)
            {
                DemoStudentAndContactModel emergencyInfo = new DemoStudentAndContactModel()
                {
                    FieldId = emergency.Contact.Id.ToString() ?? "",
                    FieldName = emergency.Relationship,
                    FieldValue = emergency.Contact.GetFullName()
                };

                childItem.Add(emergencyInfo);
            }

            titleList[0].ChildItem = childItem;
        }

        /// <summary>
        /// Sorting newest first before GroupBy matters: GroupBy keeps groups in order of first
        /// appearance and items in their original order, so each month's records stay newest first.
        /// The key pairs Month with Year so the same month in different years stays separate.
        /// </summary>
        public StudentAttendanceDetails ProcessStudentAttendance(AttendanceResponse attendance)
        {
            var groupedDates = attendance.AttendanceDetails.OrderByDescending(x => x.AttendanceDate).ToList().GroupBy(x => new
            {
                x.AttendanceDate.Month,
                x.AttendanceDate.Year
            }).ToDictionary(g => g.Key, g => g.ToList());

            StudentAttendanceDetails studentAttendanceDetails = new StudentAttendanceDetails
            {
                AttendanceSummary = attendance.AttendanceSummary
            };
            List<AttendanceSection> attendanceSections = new List<AttendanceSection>();
            foreach (var result in groupedDates)
            {
                AttendanceSection attendanceSection = new AttendanceSection
                {
                    MonthYear = GetMonth(result.Key.Month) + " " + result.Key.Year.ToString(),
                    AttendanceDetails = result.Value
                };
                attendanceSections.Add(attendanceSection);
            }
            studentAttendanceDetails.AttendanceSection = attendanceSections;
            return studentAttendanceDetails;
        }

        /// <summary>
        /// Returns null for any number outside 1 to 12.
        /// </summary>
        private string GetMonth(int month)
        {
            string monthString = null;
            switch (month)
            {
                case 1:
                    monthString = "JANUARY";
                    break;
                case 2:
                    monthString = "FEBRUARY";
                    break;
                case 3:
                    monthString = "MARCH";
                    break;
                case 4:
                    monthString = "APRIL";
                    break;
                case 5:
                    monthString = "MAY";
                    break;
                case 6:
                    monthString = "JUNE";
                    break;
                case 7:
                    monthString = "JULY";
                    break;
                case 8:
                    monthString = "AUGUST";
                    break;
                case 9:
                    monthString = "SEPTEMBER";
                    break;
                case 10:
                    monthString = "OCTOBER";
                    break;
                case 11:
                    monthString = "NOVEMBER";
                    break;
                case 12:
                    monthString = "DECEMBER";
                    break;
            }
            return monthString;
        }

        /// <summary>
        /// Same pattern as the attendance grouping but keyed on year alone; incidents inside each
        /// year keep newest-first order.
        /// </summary>
        public List<EvveVik.Entity.Discipline.IncidentsSubmitted> GroupSubmittalByYear(List<EvveVik.Entity.Discipline.SubmitedIncident> submitedIncidents)
        {
            var groupedSubmittal = submitedIncidents.OrderByDescending(x => x.IncidentDate).ToList().GroupBy(x => new
            {
                x.IncidentDate.Year
            }).ToDictionary(g => g.Key, g => g.ToList());

            var incidentsSubmitted = new List<Entity.Discipline.IncidentsSubmitted>();

            foreach (var result in groupedSubmittal)
            {
                EvveVik.Entity.Discipline.IncidentsSubmitted submittedIncident = new EvveVik.Entity.Discipline.IncidentsSubmitted
                {
                    Year = result.Key.Year.ToString(),
                    Incidents = result.Value
                };
                incidentsSubmitted.Add(submittedIncident);
            }

            return incidentsSubmitted;
        }

        /// <summary>
        /// Returns the sorted field list with field 28 marked selected. The flag is set on the same
        /// object held by the input list, so the caller's item changes too.
        /// </summary>
        public List<FieldResponse> GetFieldResponseGroupBy(List<FieldResponse> responses)
        {
            List<FieldResponse> fieldResponses = new List<FieldResponse>();

            List<FieldResponse> sortResponses = GetFieldResponseSort(responses, false);
            FieldResponse lastName = sortResponses.FirstOrDefault(x => x.FieldNo == 28);
            if (lastName != null) { lastName.IsSelected = true; }

            fieldResponses.AddRange(sortResponses);
            return fieldResponses;
        }

        /// <summary>
        /// Prepends a selected "None" entry with FieldNo 0 and drops field 28 from the choices.
        /// SingleOrDefault throws if more than one entry has FieldNo 28.
        /// </summary>
        public List<FieldResponse> GetFieldResponseThenBy(List<FieldResponse> responses)
        {
            List<FieldResponse> fieldResponses = new List<FieldResponse>
            {
                new FieldResponse()
                {
                    DerivedFormat = "",
                    FieldName = "None",
                    FieldNo = 0,
                    FieldType = "TXT",
                    IsSelected = true
                }
            };

            List<FieldResponse> sortResponses = GetFieldResponseSort(responses, false);

            FieldResponse lastName = sortResponses.SingleOrDefault(r => r.FieldNo == 28);
            if (lastName != null) { sortResponses.Remove(lastName); }
            fieldResponses.AddRange(sortResponses);

            return fieldResponses;
        }

        /// <summary>
        /// Prepends a selected "Name / ID" entry with FieldNo 0 ahead of the sorted fields;
        /// includeUniqueID is passed through to decide whether field 305 stays.
        /// </summary>
        public List<FieldResponse> GetFieldForSearch(List<FieldResponse> responses, bool includeUniqueID)
        {
            List<FieldResponse> fieldResponses = new List<FieldResponse>
            {
                new FieldResponse()
                {
                    DerivedFormat = "",
                    FieldName = "Name / ID",
                    FieldNo = 0,
                    FieldType = "TXT",
                    IsSelected = true
                }
            };

            List<FieldResponse> sortResponses = GetFieldResponseSort(responses, includeUniqueID);

            fieldResponses.AddRange(sortResponses);
            return fieldResponses;
        }

        /// <summary>
        /// Removes the deleteId fields, moves the ranked ids to the front in descending SortNumber
        /// order, and appends every other field in input order. Example with includeUniqueID false:
        /// 309 and 305 are dropped and the order starts 312, 313, 301, 302, 303, 306; with true,
        /// 305 stays and lands between 303 and 306 with SortNumber 11.
        /// </summary>
        public List<FieldResponse> GetFieldResponseSort(List<FieldResponse> responses, bool includeUniqueID)
        {
            int[] deleteId;
            int[] ids;
            if (includeUniqueID)
            {
                deleteId = new int[] { 309 };//unique person Id
                ids = new int[] { 312, 313, 301, 302, 303, 305, 306, 21, 22, 23, 24, 25, 26, 27, 28 };
            }
            else
            {
                deleteId = new int[] { 305, 309 };
                ids = new int[] { 312, 313, 301, 302, 303, 306, 21, 22, 23, 24, 25, 26, 27, 28 };
            }

            List<FieldResponse> fieldResponses = new List<FieldResponse>();

            List<FieldResponse> deleteResponses = responses.Where(item => deleteId.Contains(item.FieldNo)).ToList();
            // Except uses set semantics, so entries equal under FieldResponse's equality are also
            // collapsed to one here.
            List<FieldResponse> uniquResponses = responses.Except(deleteResponses).ToList();
            List<FieldResponse> uniqErrorRepose = uniquResponses.Where(item => ids.Contains(item.FieldNo)).ToList();

            UpdateSortNumer(uniqErrorRepose);
            var searchResponses = uniqErrorRepose.OrderByDescending(x => x.SortNumber).ToList();

            fieldResponses.AddRange(searchResponses);

            // Removing the ranked entries from the kept list leaves the unranked ones in their
            // original order.
            List<FieldResponse> otherResponses = uniquResponses.Except(searchResponses).ToList();
            fieldResponses.AddRange(otherResponses);
            return fieldResponses;
        }
        /// <summary>
        /// Writes SortNumber on the passed objects, from 16 for 312 down to 2 for 28; since the
        /// caller sorts descending, higher numbers come first. Other field numbers keep whatever
        /// SortNumber they already had.
        /// </summary>
        private void UpdateSortNumer(List<FieldResponse> responses)
        {
            foreach (FieldResponse response in responses)
            {
                switch (response.FieldNo)
                {
                    case 312:
                        response.SortNumber = 16;
                        break;
                    case 313:
                        response.SortNumber = 15;
                        break;
                    case 301:
                        response.SortNumber = 14;
                        break;
                    case 302:
                        response.SortNumber = 13;
                        break;
                    case 303:
                        response.SortNumber = 12;
                        break;
                    case 305:
                        response.SortNumber = 11;
                        break;
                    case 306:
                        response.SortNumber = 10;
                        break;
                    case 21:
                        response.SortNumber = 9;
                        break;
                    case 22:
                        response.SortNumber = 8;
                        break;
                    case 23:
                        response.SortNumber = 7;
                        break;
                    case 24:
                        response.SortNumber = 6;
                        break;
                    case 25:
                        response.SortNumber = 5;
                        break;
                    case 26:
                        response.SortNumber = 4;
                        break;
                    case 27:
                        response.SortNumber = 3;
                        break;
                    case 28:
                        response.SortNumber = 2;
                        break;
                    case 304:
                        break;
                    case 307:
                        break;
                    case 308:
                        break;
                    case 309:
                        break;
                    case 310:
                        break;
                    case 311:
                        break;
                }
            }
        }
    }
}
