using System;
using System.Collections.Generic;
using System.Linq;
using EvveVik.Core;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.Discipline;
using Xunit;

namespace EvveVik.Tests
{
    public class CoreRulesTests
    {
        static NotifySettingsResponse Setting(string message, string recipient, string to, string send) =>
            new NotifySettingsResponse { MessageType = message, RecipientType = recipient, NotificationTo = to, SendNotification = send };

        static DemographicDto Demo(int id, string name, string value, string type = "TXT") =>
            new DemographicDto { Id = id, Name = name, Value = value, Type = type };

        static FieldResponse Field(int no) => new FieldResponse { FieldNo = no, FieldName = "F" + no };

        static List<DemoStudentAndContactModel> Staff(params DemographicDto[] demos) =>
            new StudentBL().ProcessStaffDemoResponse(demos.ToList());

        [Fact]
        public void NotifySettings_KeepOnlyTheSchoolsRows_AndReportSuccess()
        {
            var table = new List<NotifySettingsTable>
            {
                new NotifySettingsTable { SchoolCode = "A", ID = 1, MessageType = "Text", RecipientType = "Staff", NotificationTo = "Mobile", SendNotification = "Y" },
                new NotifySettingsTable { SchoolCode = "B", ID = 2, MessageType = "Voice" }
            };

            var result = new NotifyBL().GetNotifySettings(table, "A");

            Assert.True(result.IsResponseSuccess);
            var row = Assert.Single(result.Response);
            Assert.Equal((1, "Text", "Staff", "Mobile", "Y"), (row.ID, row.MessageType, row.RecipientType, row.NotificationTo, row.SendNotification));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void NotifySettings_WithNoTableOrNoRowsForTheSchool_AreNotASuccess(bool tableHasOtherSchool)
        {
            // A null table and a table with no rows for the school both fail, and Response is then
            // null rather than empty.
            var table = tableHasOtherSchool ? new List<NotifySettingsTable> { new NotifySettingsTable { SchoolCode = "B" } } : null;

            var result = new NotifyBL().GetNotifySettings(table, "A");

            Assert.False(result.IsResponseSuccess);
            Assert.Null(result.Response);
        }

        /// <summary>
        /// In the spec flags below, "Y" reads as true and "N" as false.
        /// </summary>
        static List<NotifySettingsResponse> AllSettings() => new List<NotifySettingsResponse>
        {
            Setting("E-Mail", "Student", "Student E-Mail", "Y"), Setting("E-Mail", "Contact", "Alternate E-Mail", "N"),
            Setting("E-Mail", "Contact", "Primary E-Mail", "Y"), Setting("E-Mail", "Staff", "Personal E-Mail", "N"),
            Setting("E-Mail", "Staff", "School E-Mail", "Y"),
            Setting("Voice", "Student", "Mobile", "N"), Setting("Voice", "Student", "Household Phone", "Y"),
            Setting("Voice", "Contact", "Household Phone", "N"), Setting("Voice", "Contact", "Office Phone", "Y"),
            Setting("Voice", "Contact", "Mobile", "N"), Setting("Voice", "Staff", "Mobile", "Y"), Setting("Voice", "Staff", "Home Phone", "N"),
            Setting("Text", "Student", "Mobile", "Y"), Setting("Text", "Contact", "Mobile", "N"), Setting("Text", "Staff", "Mobile", "N")
        };

        [Fact]
        public void RecipientSpec_ForEmail_ReadsOnlyTheEmailRows()
        {
            var dto = new NotifyBL().GetFilteredRecipientSpec(AllSettings(), "email");

            var e = dto.RecipientEmailSpecDto;
            Assert.Equal((true, false, true, false, true), (e.StudentEmail, e.ContactAlternateEmail, e.ContactPrimaryEmail, e.StaffPersonalEmail, e.StaffSchoolEmail));
            Assert.Null(dto.RecipientVoiceSpecDto);
            Assert.Null(dto.RecipientTextSpecDto);
        }

        [Fact]
        public void RecipientSpec_ForVoice_ReadsOnlyTheVoiceRows()
        {
            var dto = new NotifyBL().GetFilteredRecipientSpec(AllSettings(), "voice");

            var v = dto.RecipientVoiceSpecDto;
            Assert.Equal((false, true, false, true, false, true, false),
                (v.StudentMobile, v.StudentHouseholdPhone, v.ContactHouseholdPhone, v.ContactOfficePhone, v.ContactMobile, v.StaffMobile, v.StaffHomePhone));
            Assert.Null(dto.RecipientEmailSpecDto);
            Assert.Null(dto.RecipientTextSpecDto);
        }

        [Fact]
        public void RecipientSpec_ForText_ReadsOnlyTheTextRows_AndUnknownTypesGiveNothing()
        {
            var bl = new NotifyBL();
            var dto = bl.GetFilteredRecipientSpec(AllSettings(), "text");

            var t = dto.RecipientTextSpecDto;
            Assert.Equal((true, false, false), (t.StudentMobile, t.ContactMobile, t.StaffMobile));
            Assert.Null(dto.RecipientEmailSpecDto);
            Assert.Null(dto.RecipientVoiceSpecDto);
            // The type is matched case-sensitively, so "Email" is unknown and the whole result is
            // null.
            Assert.Null(bl.GetFilteredRecipientSpec(AllSettings(), "Email"));
        }

        [Fact]
        public void Relationships_PutFatherThenMotherFirst_AndSortTheRestByName()
        {
            // Father and mother are matched after trimming and ignoring case, but the names come
            // back untouched.
            var list = new[] { "Uncle", " MOTHER ", "Aunt", "father", "Grandma" }.Select(n => new RelationshipResponse { Name = n }).ToList();

            var sorted = new NotifyBL().SortRelationshipOrder(list);

            Assert.Equal(new[] { "father", " MOTHER ", "Aunt", "Grandma", "Uncle" }, sorted.Select(r => r.Name));
        }

        [Fact]
        public void DistrictSchools_NeedAllThreeFlags_StartUnselected_AndTakeTheStoredLogin()
        {
            DistrictSchoolResponse School(string code, bool notify, bool enabled, bool send) =>
                new DistrictSchoolResponse { SchoolCode = code, SchoolName = "S" + code, ApNotify = notify, ApNotifyEnabled = enabled, SendNotifications = send };
            // Only A and E have all three flags set, and the result follows the district list's
            // order.
            var district = new List<DistrictSchoolResponse>
            {
                School("A", true, true, true), School("B", false, true, true), School("C", true, false, true),
                School("D", true, true, false), School("E", true, true, true)
            };
            // Logins are matched by school code. A school with no stored login gets a null RS4Guid
            // and is not authenticated.
            var logins = new List<EvveVikUserSchoolDto> { new EvveVikUserSchoolDto { SchoolCode = "A", RS4Guid = "r1", IsAuthenticated = true } };

            var result = new DistrictNotifyBL().GetSchoolsForDistrictNotify(district, logins);

            Assert.Equal(new[] { "A", "E" }, result.Select(s => s.SchoolCode));
            Assert.All(result, s => Assert.False(s.IsSelected));
            Assert.Equal(("r1", true), (result[0].RS4Guid, result[0].IsAuthenticated));
            Assert.Equal(((string)null, false), (result[1].RS4Guid, result[1].IsAuthenticated));
        }

        [Fact]
        public void Contacts_ListNameAndRelationshipFirst_ThenFieldsByIdWithTheAddressMergedUsingContactState()
        {
            var response = new StudentContactDemographicResponse
            {
                Contacts = new List<ContactsDto>
                {
                    new ContactsDto
                    {
                        // Full Name is the first and last names joined by a space. The
                        // demographics then follow by Id, not by input order.
                        Contact = new StudentBase { FirstName = "Ann", LastName = "Lee" }, Relationship = "Mother",
                        demographics = new List<DemographicDto>
                        {
                            Demo(9, "Mobile", "555"), Demo(5, "City", "Springfield"), Demo(6, "Contact State", "IL"),
                            Demo(4, "Street", "Main St"), Demo(3, "Email", "a@b.c"), Demo(8, "State", "XX"), Demo(7, "Zip", "62701")
                        }
                    }
                }
            };

            var contact = Assert.Single(new StudentBL().GetStdContacts(response));

            Assert.Equal(("", ""), (contact.FieldName, contact.FieldValue));
            Assert.Equal(new[] { "Full Name", "Relationship", "Email", "Address", "State", "Mobile" }, contact.ChildItem.Select(c => c.FieldName));
            Assert.Equal(new[] { "Ann Lee", "Mother" }, contact.ChildItem.Take(2).Select(c => c.FieldValue));
            var address = contact.ChildItem.Single(c => c.FieldName == "Address");
            // The address takes Street's id 4, puts the street on its first line and "City, State
            // Zip" on its second.
            Assert.Equal(("4", "Main St\nSpringfield, IL 62701", "Address"), (address.FieldId, address.FieldValue, address.FieldType));
        }

        [Fact]
        public void StaffDemo_ClearsTheTypeOfHiddenFields_MergesTheAddressUsingState_AndSortsById()
        {
            // On the staff path, Type is cleared on the caller's own object; the student path
            // below leaves it alone.
            var hidden = Demo(10, "SSN", "insufficient rights", "SSN");

            var rows = Staff(hidden, Demo(2, "Phone", "555", "PHONE"), Demo(7, "Zip", "62701"), Demo(6, "State", "IL"));

            Assert.Equal(new[] { "Phone", "Address", "SSN" }, rows.Select(r => r.FieldName));
            Assert.Equal("", hidden.Type);
            Assert.Equal(("", "PHONE"), (rows[2].FieldType, rows[0].FieldType));
            // This address is built from State and Zip alone and takes State's id 6, so it sorts
            // between Phone (2) and SSN (10).
            Assert.Equal(("6", "IL 62701"), (rows[1].FieldId, rows[1].FieldValue));
        }

        [Fact]
        public void StaffDemo_WithNoFields_IsEmpty()
        {
            // A null list gives an empty result, the same as no fields.
            Assert.Empty(new StudentBL().ProcessStaffDemoResponse(null));
            Assert.Empty(Staff());
        }

        [Theory]
        [InlineData("Apt 4", "", "Main St", "", "", "", "Apt 4, Main St")]
        [InlineData("", "Floor 2", "", "Springfield", "", "62701", "Floor 2\nSpringfield 62701")]
        [InlineData("", "", "", "", "", "90001", "90001")]
        public void Address_JoinsOnlyTheNonEmptyParts(string line1, string line2, string street, string city, string state, string zip, string expected)
        {
            var rows = Staff(Demo(1, "Line 1", line1), Demo(2, "Line 2", line2), Demo(3, "Street", street),
                Demo(4, "City", city), Demo(5, "State", state), Demo(6, "Zip", zip));

            var address = Assert.Single(rows);
            Assert.Equal(("1", expected), (address.FieldId, address.FieldValue));
        }

        [Fact]
        public void Address_WithOnlyEmptyParts_GivesNoAddressRow()
        {
            // Null counts as empty, so a Street and City without text give no Address row at all.
            Assert.Equal(new[] { "Phone" }, Staff(Demo(1, "Street", null), Demo(2, "City", ""), Demo(3, "Phone", "555")).Select(r => r.FieldName));
        }

        [Fact]
        public void StudentDemo_HasEmergencyContactsThenSortedBasicInfo_WithoutChangingTheCallersItems()
        {
            // Type stays "SSN" on this object, as checked below, while the output row's type is
            // "".
            var hidden = new StudentDemoBasicInfo { Id = 8, Name = "SSN", Type = "SSN", Value = "Insufficient Rights" };
            var response = new StudentDemoBasicInfoResponse
            {
                EmergencyContacts = new List<StudentDemoEmergencyInfo>
                {
                    new StudentDemoEmergencyInfo { Contact = new StudentBase { Id = 7, Name = "Bob Roe" }, Relationship = "Uncle" }
                },
                Demographics = new List<StudentDemoBasicInfo>
                {
                    hidden, new StudentDemoBasicInfo { Id = 3, Name = "City", Value = "Springfield" },
                    new StudentDemoBasicInfo { Id = 1, Name = "Gender", Type = "TXT", Value = "F" }
                }
            };

            // Each emergency item uses the contact's Id, the relationship as its name and the
            // contact's name as its value.
            var titles = new StudentBL().ProcessStudentDemo(response);

            Assert.Equal(new[] { "Emergency Contacts", "Basic Info" }, titles.Select(t => t.FieldName));
            var emergency = Assert.Single(titles[0].ChildItem);
            Assert.Equal(("7", "Uncle", "Bob Roe"), (emergency.FieldId, emergency.FieldName, emergency.FieldValue));
            // City alone still yields an Address row, placed by City's id 3.
            Assert.Equal(new[] { "Gender", "Address", "SSN" }, titles[1].ChildItem.Select(c => c.FieldName));
            Assert.Equal("", titles[1].ChildItem[2].FieldType);
            Assert.Equal("SSN", hidden.Type);
        }

        [Fact]
        public void Attendance_IsSectionedByMonthAndYear_NewestFirst()
        {
            AttendanceDetails Day(int y, int m, int d) => new AttendanceDetails { AttendanceDate = new DateTime(y, m, d) };
            var summary = new AttendanceSummary();
            var attendance = new AttendanceResponse
            {
                AttendanceSummary = summary,
                AttendanceDetails = new List<AttendanceDetails> { Day(2023, 3, 9), Day(2024, 3, 2), Day(2024, 1, 15), Day(2024, 3, 20) }
            };

            var result = new StudentBL().ProcessStudentAttendance(attendance);

            // The summary object is handed through as the same instance.
            Assert.Same(summary, result.AttendanceSummary);
            // Sections are upper-case month and year, newest first, and days within a section are
            // also newest first.
            Assert.Equal(new[] { "MARCH 2024", "JANUARY 2024", "MARCH 2023" }, result.AttendanceSection.Select(s => s.MonthYear));
            Assert.Equal(new[] { 20, 2 }, result.AttendanceSection[0].AttendanceDetails.Select(d => d.AttendanceDate.Day));
        }

        [Fact]
        public void Submittals_AreGroupedByYear_NewestFirst()
        {
            SubmitedIncident Incident(int id, int y, int m) => new SubmitedIncident { IncidentId = id, IncidentDate = new DateTime(y, m, 1) };

            var years = new StudentBL().GroupSubmittalByYear(new List<SubmitedIncident> { Incident(1, 2022, 5), Incident(2, 2023, 1), Incident(3, 2023, 9) });

            // Years come out as strings, newest first, and incidents within a year are newest
            // first.
            Assert.Equal(new[] { "2023", "2022" }, years.Select(y => y.Year));
            Assert.Equal(new[] { 3, 2 }, years[0].Incidents.Select(i => i.IncidentId));
        }

        [Theory]
        [InlineData(false, new[] { 312, 301, 306, 21, 28, 500, 304 })]
        [InlineData(true, new[] { 312, 301, 305, 306, 21, 28, 500, 304 })]
        public void FieldSort_DropsPersonIds_PutsRankedFieldsFirst_AndKeepsTheRestInInputOrder(bool includeUniqueID, int[] expected)
        {
            // 309 never appears in the result, and 305 appears only with includeUniqueID. 312,
            // 301, 305, 306, 21, 28 and 500 lead in that order, and 304 follows them.
            var fields = new[] { 500, 28, 309, 21, 305, 304, 306, 301, 312 }.Select(Field).ToList();

            var sorted = new StudentBL().GetFieldResponseSort(fields, includeUniqueID);

            Assert.Equal(expected, sorted.Select(f => f.FieldNo));
        }

        [Fact]
        public void FieldLists_ForGroupByThenByAndSearch_HandleLastNameAndTheirFirstEntry()
        {
            var bl = new StudentBL();
            List<FieldResponse> Input() => new[] { 500, 28, 305, 21 }.Select(Field).ToList();

            var groupBy = bl.GetFieldResponseGroupBy(Input());
            var thenBy = bl.GetFieldResponseThenBy(Input());
            var search = bl.GetFieldForSearch(Input(), true);

            // 305 is dropped, and the second entry, 28, starts selected.
            Assert.Equal(new[] { 21, 28, 500 }, groupBy.Select(f => f.FieldNo));
            Assert.Equal(new[] { false, true, false }, groupBy.Select(f => f.IsSelected));
            // ThenBy leads with a selected "None" row and leaves out 28 as well as 305.
            Assert.Equal(new[] { "None", "F21", "F500" }, thenBy.Select(f => f.FieldName));
            Assert.True(thenBy[0].IsSelected);
            // Search leads with a selected "Name / ID" row and keeps 305 because includeUniqueID
            // is true.
            Assert.Equal(new[] { "Name / ID", "F305", "F21", "F28", "F500" }, search.Select(f => f.FieldName));
            Assert.True(search[0].IsSelected);
        }
    }
}
