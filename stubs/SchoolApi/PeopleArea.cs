// Stand-in for the school's web API server: staff demographics, attendance and schedule
// settings, the search fields, search and photos (api/Staff/..., api/Search/...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EvveVik.Entity;
using EvveVik.Entity.Common;

namespace EvveVik.SchoolApi
{
    public partial class Store
    {
        static readonly string[] StaffFieldNames = { "Street", "City", "State", "ZIP", "Home Phone", "Mobile", "School E-Mail", "Position", "Department", "Birth Date", "Gender", "Status" };

        static readonly List<FieldResponse> StudentFields = new List<FieldResponse>
        {
            Field(21, "Home Room"), Field(22, "Bus Route"), Field(23, "Language"), Field(24, "Ethnicity"), Field(25, "City"), Field(26, "Middle Name"),
            Field(27, "First Name"), Field(28, "Last Name"), Field(301, "Student ID"), Field(302, "Gender"), Field(303, "Birth Date", "DAT"),
            Field(305, "Home Phone"), Field(306, "E-Mail"), Field(309, "Unique Person ID"), Field(312, "Grade Level"), Field(313, "Status")
        };

        static readonly List<FieldResponse> StaffFields = new List<FieldResponse>
        {
            Field(25, "City"), Field(27, "First Name"), Field(28, "Last Name"), Field(301, "Staff ID"), Field(302, "Gender"), Field(303, "Birth Date", "DAT"),
            Field(306, "E-Mail"), Field(313, "Status"), Field(320, "Position"), Field(321, "Department")
        };

        static FieldResponse Field(int no, string name, string type = "TXT")
        {
            return new FieldResponse { FieldNo = no, FieldName = name, FieldType = type, DerivedFormat = type == "DAT" ? "MM/dd/yyyy" : "" };
        }

        StaffRow StaffMember(int id)
        {
            return data.Staff.FirstOrDefault(x => x.Id == id) ?? throw new ApiException(404, "Staff member not found.");
        }

        List<StaffRow> SchoolStaff(string schoolCode)
        {
            School(schoolCode);
            return data.Staff.Where(x => string.Equals(x.School, schoolCode, StringComparison.OrdinalIgnoreCase)).OrderBy(x => x.Last).ThenBy(x => x.First).ToList();
        }

        string StudentFieldValue(StudentRow s, int fieldNo)
        {
            switch (fieldNo)
            {
                case 21: return s.HomeRoom;
                case 22: return s.Bus;
                case 23: return s.Language;
                case 24: return s.Ethnicity;
                case 25: return s.City;
                case 26: return s.Middle;
                case 27: return s.First;
                case 28: return s.Last;
                case 301: return s.APId;
                case 302: return s.Gender;
                case 303: return s.BirthDate;
                case 305: return s.Phone;
                case 306: return s.Email;
                case 309: return "P" + s.Id;
                case 312: return GradeName(s.Grade);
                case 313: return s.Status;
                default: return "";
            }
        }

        static string StaffFieldValue(StaffRow s, int fieldNo)
        {
            switch (fieldNo)
            {
                case 25: return s.City;
                case 27: return s.First;
                case 28: return s.Last;
                case 301: return s.APId;
                case 302: return s.Gender;
                case 303: return s.BirthDate;
                case 306: return s.Email;
                case 313: return s.Status;
                case 320: return s.Position;
                case 321: return s.Department;
                default: return "";
            }
        }

        string StaffDemoValue(StaffRow s, string name)
        {
            switch (name)
            {
                case "Street": return s.Street;
                case "City": return s.City;
                case "State": return s.State;
                case "ZIP": return s.Zip;
                case "Home Phone": return s.Phone;
                case "Mobile": return s.Mobile;
                case "School E-Mail": return s.Email;
                case "Position": return s.Position;
                case "Department": return s.Department;
                case "Birth Date": return s.BirthDate;
                case "Gender": return s.Gender;
                default: return s.Status;
            }
        }

        public StaffDemographicResponse GetStaffDemographics(string schoolCode, string userGuid, int staffId)
        {
            var s = StaffMember(staffId);
            return new StaffDemographicResponse
            {
                Name = new StaffBase { StaffId = s.Id, FullName = s.FullName, StaffName = FormatName(s, Settings(userGuid, schoolCode).NameFormat), Initials = s.Initials },
                Demographics = Settings(userGuid, schoolCode).StaffDemoFields.Where(f => f.IsSelected)
                    .Select(f => new DemographicDto { Id = f.FieldId, Name = f.FieldName, Type = FieldType(f.FieldName), Value = StaffDemoValue(s, f.FieldName) ?? "" }).ToList()
            };
        }

        public AttendanceResponse GetStaffAttendace(string schoolCode, string userGuid, int id)
        {
            return PersonAttendance(StaffMember(id), Settings(userGuid, schoolCode).StaffAttendance, 0);
        }

        // ---- Search --------------------------------------------------------------------------

        public List<FieldResponse> GetAddressField(string schoolCode, string type, string excludeFields)
        {
            School(schoolCode);
            var excluded = Ids(excludeFields);
            return (IsStaff(type) ? StaffFields : StudentFields).Where(f => !excluded.Contains(f.FieldNo)).Select(f => f.Clone()).ToList();
        }

        static bool IsStaff(string type) => string.Equals(type, "staff", StringComparison.OrdinalIgnoreCase);

        static bool Matches(string value, string text, bool beginsWith)
        {
            value = value ?? "";
            return beginsWith ? value.StartsWith(text, StringComparison.OrdinalIgnoreCase) : value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>Searches by name or id, and by one "F{n}=value" criterion (grade ids, status, a date or text).</summary>
        List<StudentResultResponse> Search(string schoolCode, string userGuid, string type, string nameOrId, string criteria, bool beginsWith)
        {
            var format = Settings(userGuid, schoolCode).NameFormat;
            var staff = IsStaff(type);
            int fieldNo = 0;
            string value = null;
            var c = (criteria ?? "").Trim();
            if (c.StartsWith("F", StringComparison.OrdinalIgnoreCase) && c.Contains("="))
            {
                int.TryParse(c.Substring(1, c.IndexOf('=') - 1), out fieldNo);
                value = c.Substring(c.IndexOf('=') + 1).Trim();
            }
            var people = staff ? SchoolStaff(schoolCode).Cast<PersonRow>().ToList()
                : VisibleStudents(schoolCode, userGuid, fieldNo == 313).Cast<PersonRow>().ToList();
            string FieldOf(PersonRow p, int no) => staff ? StaffFieldValue((StaffRow)p, no) : StudentFieldValue((StudentRow)p, no);
            var text = (nameOrId ?? "").Trim();
            if (text != "")
            {
                people = people.Where(p => Matches(p.First, text, beginsWith) || Matches(p.Last, text, beginsWith) || Matches(p.FullName, text, beginsWith)
                    || Matches(p.Last + ", " + p.First, text, beginsWith) || Matches(p.APId, text, beginsWith) || p.Id.ToString() == text).ToList();
            }
            if (fieldNo != 0)
            {
                var fields = staff ? StaffFields : StudentFields;
                var field = fields.FirstOrDefault(f => f.FieldNo == fieldNo) ?? throw new ApiException(400, "Unknown search field F" + fieldNo + ".");
                if (fieldNo == 312 && !staff)
                {
                    var grades = Ids(value);
                    people = people.Where(p => grades.Contains(((StudentRow)p).Grade)).ToList();
                }
                else if (field.FieldType == "DAT")
                {
                    var day = ParseDate(value);
                    people = people.Where(p => DateTime.TryParse(FieldOf(p, fieldNo), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) && d.Date == day).ToList();
                }
                else if (fieldNo == 313)
                {
                    people = people.Where(p => string.Equals(FieldOf(p, fieldNo), value, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else
                {
                    people = people.Where(p => Matches(FieldOf(p, fieldNo), value, beginsWith)).ToList();
                }
            }
            return people.Select(p => new StudentResultResponse
            {
                Id = p.Id, APId = p.APId, Name = FormatName(p, format), FirstName = p.First, LastName = p.Last, MiddleName = p.Middle, Initials = p.Initials,
                FieldValue = fieldNo == 0 ? "" : fieldNo == 312 && !staff ? "Grade " + FieldOf(p, fieldNo) : FieldOf(p, fieldNo)
            }).ToList();
        }

        public List<StudentResultResponse> SearchStudentOrStaff(string schoolCode, string userGuid, string type, string nameOrId, string criteria, bool isBeginsWith)
        {
            return Search(schoolCode, userGuid, type, nameOrId, criteria, isBeginsWith);
        }

        public QuickSearchResponse QuickSearchStudentOrStaff(string schoolCode, string userGuid, string type, string nameOrId, int pageNumber, int pageSize, bool isBeginsWith)
        {
            var all = Search(schoolCode, userGuid, type, nameOrId, "", isBeginsWith);
            return new QuickSearchResponse { TotalCount = all.Count, SearchList = Page(all, Math.Max(0, pageNumber - 1), pageSize) };
        }

        /// <summary>Page N (from 0) of size S; size 0 means everything.</summary>
        static List<T> Page<T>(List<T> rows, int pageIndex, int pageSize)
        {
            return pageSize <= 0 ? rows : rows.Skip(Math.Max(0, pageIndex) * pageSize).Take(pageSize).ToList();
        }

        public List<StudentPhotoResponse> GetStudentOrStaffPhoto(string type, string ids)
        {
            return Ids(ids).Select(id => new StudentPhotoResponse { Id = id, Image = Convert.ToBase64String(Placeholder.Png(id, IsStaff(type))) }).ToList();
        }
    }
}
