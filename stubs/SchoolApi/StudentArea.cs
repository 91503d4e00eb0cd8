// Stand-in for the school's web API server: students — demographics, contacts, attendance,
// tally, grades, schedules and their display settings (api/Student/..., api/Grade/...).
using System;
using System.Collections.Generic;
using System.Linq;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.Grades;

namespace EvveVik.SchoolApi
{
    public partial class Store
    {
        static readonly string[] DemoFieldNames = { "Street", "City", "State", "ZIP", "Home Phone", "Student E-Mail", "Birth Date", "Gender", "Grade Level", "Home Room", "Language", "Ethnicity", "Bus Route", "Status" };
        static readonly string[] ContactFieldNames = { "Street", "City", "Contact State", "ZIP", "Household Phone", "Mobile", "Office Phone", "Primary E-Mail", "Alternate E-Mail", "Employer" };

        StudentRow Student(int id)
        {
            return data.Students.FirstOrDefault(x => x.Id == id) ?? throw new ApiException(404, "Student not found.");
        }

        /// <summary>Students of a school that the account's app settings show (grade levels, inactive).</summary>
        List<StudentRow> VisibleStudents(string schoolCode, string userGuid, bool anyStatus = false)
        {
            var s = Settings(userGuid, schoolCode);
            School(schoolCode);
            return data.Students.Where(x => string.Equals(x.School, schoolCode, StringComparison.OrdinalIgnoreCase) && s.Grades.Contains(x.Grade)
                    && (anyStatus || s.IncludeInactive || x.Status == "ACTIVE"))
                .OrderBy(x => x.Last).ThenBy(x => x.First).ToList();
        }

        string GradeName(int gradeId)
        {
            return data.Schools.SelectMany(x => x.Grades).FirstOrDefault(x => x.ID == gradeId)?.Name ?? "";
        }

        static StudentBase StudentBaseOf(PersonRow p, string nameFormat)
        {
            return new StudentBase { Id = p.Id, APId = p.APId, Name = FormatName(p, nameFormat), FirstName = p.First, LastName = p.Last, MiddleName = p.Middle, Initials = p.Initials };
        }

        static StudentBase ContactBase(ContactRow c)
        {
            return new StudentBase { Id = c.Id, APId = c.Id.ToString(), Name = c.First + " " + c.Last, FirstName = c.First, LastName = c.Last, Initials = c.First.Substring(0, 1) + c.Last.Substring(0, 1) };
        }

        static string FieldType(string name)
        {
            if (name.Contains("Phone") || name == "Mobile") return "Phone";
            if (name.Contains("E-Mail")) return "Email";
            return "TXT";
        }

        string StudentDemoValue(StudentRow s, string name)
        {
            switch (name)
            {
                case "Street": return s.Street;
                case "City": return s.City;
                case "State": return s.State;
                case "ZIP": return s.Zip;
                case "Home Phone": return s.Phone;
                case "Student E-Mail": return s.Email;
                case "Birth Date": return s.BirthDate;
                case "Gender": return s.Gender;
                case "Grade Level": return GradeName(s.Grade);
                case "Home Room": return s.HomeRoom;
                case "Language": return s.Language;
                case "Ethnicity": return s.Ethnicity;
                case "Bus Route": return s.Bus;
                default: return s.Status;
            }
        }

        static string ContactValue(ContactRow c, StudentRow s, string name)
        {
            switch (name)
            {
                case "Street": return c.Household ? s.Street : "";
                case "City": return c.Household ? s.City : "";
                case "Contact State": return c.Household ? s.State : "";
                case "ZIP": return c.Household ? s.Zip : "";
                case "Household Phone": return c.Phone;
                case "Mobile": return c.Mobile;
                case "Office Phone": return c.Office;
                case "Primary E-Mail": return c.Email;
                case "Alternate E-Mail": return c.AltEmail;
                default: return c.Employer;
            }
        }

        List<ContactRow> ShownContacts(StudentRow s, UserSettings settings)
        {
            var shown = new HashSet<string>(settings.Relationships.Where(x => x.IsSelected).Select(x => x.FieldName), StringComparer.OrdinalIgnoreCase);
            return s.Contacts.Where(c => shown.Contains(c.Relationship)).ToList();
        }

        public StudentDemoBasicInfoResponse GetStudentDemoBasicInfo(string schoolCode, string userGuid, int studentId)
        {
            var s = Student(studentId);
            var settings = Settings(userGuid, schoolCode);
            return new StudentDemoBasicInfoResponse
            {
                Name = StudentBaseOf(s, settings.NameFormat),
                EmergencyContacts = ShownContacts(s, settings).Where(c => c.Emergency)
                    .Select(c => new StudentDemoEmergencyInfo { Contact = ContactBase(c), Relationship = c.Relationship }).ToList(),
                Demographics = settings.DemoFields.Where(f => f.IsSelected)
                    .Select(f => new StudentDemoBasicInfo { Id = f.FieldId, Name = f.FieldName, Type = FieldType(f.FieldName), Value = StudentDemoValue(s, f.FieldName) ?? "" }).ToList()
            };
        }

        public StudentEmergency GetStudentEmergencyInfo(int studentId, int contactId)
        {
            var c = Student(studentId).Contacts.FirstOrDefault(x => x.Id == contactId) ?? throw new ApiException(404, "Contact not found.");
            var b = ContactBase(c);
            return new StudentEmergency
            {
                Id = b.Id, APId = b.APId, Name = b.Name, FirstName = b.FirstName, LastName = b.LastName, Initials = b.Initials,
                Relationship = c.Relationship, HomePhone = c.Phone, Mobile = c.Mobile, OfficePhone = c.Office, HomeEmail = c.Email, OfficeEmail = c.AltEmail
            };
        }

        public StudentContactDemographicResponse GetStudentContactDemographic(string schoolCode, string userGuid, int studentId)
        {
            var s = Student(studentId);
            var settings = Settings(userGuid, schoolCode);
            return new StudentContactDemographicResponse
            {
                Student = StudentBaseOf(s, settings.NameFormat),
                Contacts = ShownContacts(s, settings).Select(c => new ContactsDto
                {
                    Contact = ContactBase(c),
                    Relationship = c.Relationship,
                    demographics = settings.ContactFields.Where(f => f.IsSelected)
                        .Select(f => new DemographicDto { Id = f.FieldId + 2, Name = f.FieldName, Type = FieldType(f.FieldName), Value = ContactValue(c, s, f.FieldName) ?? "" })
                        .Where(d => d.Value != "").ToList()
                }).ToList()
            };
        }

        public List<StudentDemoFieldResponse> GetFieldSettings(string userGuid, string schoolCode, string kind)
        {
            var s = Settings(userGuid, schoolCode);
            return kind == "demo" ? s.DemoFields : kind == "contact" ? s.ContactFields : kind == "relationship" ? s.Relationships : s.StaffDemoFields;
        }

        public string UpdateFieldSettings(string userGuid, string schoolCode, string kind, List<StudentDemoFieldResponse> fields)
        {
            var list = GetFieldSettings(userGuid, schoolCode, kind);
            var sent = fields ?? new List<StudentDemoFieldResponse>();
            bool Selected(StudentDemoFieldResponse own) => sent.FirstOrDefault(x => x.FieldId == own.FieldId)?.IsSelected ?? own.IsSelected;
            if (!list.Any(Selected))
            {
                throw new ApiException(400, "Select at least one field.");
            }
            foreach (var own in list)
            {
                own.IsSelected = Selected(own);
            }
            return "Settings saved.";
        }

        public DemoSettingsCountResponse GetDemoSettingsCount(string schoolCode, string userGuid)
        {
            var s = Settings(userGuid, schoolCode);
            return new DemoSettingsCountResponse
            {
                StudentDemographicSetting = new StudentDemographicSetting { DemographicFields = s.DemoFields.Count, SelectedDemographicFields = s.DemoFields.Count(x => x.IsSelected) },
                ContactDemographicSetting = new ContactDemographicSetting { ContactFields = s.ContactFields.Count, SelectedContactFields = s.ContactFields.Count(x => x.IsSelected) },
                RelationshipSetting = new RelationshipSetting { Relationships = s.Relationships.Count, SelectedRelationships = s.Relationships.Count(x => x.IsSelected) }
            };
        }

        // ---- Date-range settings (student/staff attendance, discipline) ---------------------

        public AttendanceSettingsResponse GetRangeSetting(string userGuid, string schoolCode, string kind)
        {
            var s = Settings(userGuid, schoolCode);
            var r = kind == "student" ? s.StudentAttendance : kind == "staff" ? s.StaffAttendance : s.Discipline;
            var (from, to) = Range(r);
            return new AttendanceSettingsResponse { DateRangeName = r.DateRangeName, DateRangeFrom = from, DateRangeTo = to, IsViewEntryWithdrawalStatusSelected = r.IsViewEntryWithdrawalStatusSelected };
        }

        public string UpdateRangeSetting(string userGuid, string schoolCode, string kind, AttendanceSettingsResponse request)
        {
            if (request == null || string.IsNullOrEmpty(request.DateRangeName))
            {
                throw new ApiException(400, "A date range is required.");
            }
            if (request.DateRangeName == "PickRange" && request.DateRangeFrom > request.DateRangeTo)
            {
                throw new ApiException(400, "The start date must not be after the end date.");
            }
            var s = Settings(userGuid, schoolCode);
            var copy = new AttendanceSettingsResponse { DateRangeName = request.DateRangeName, DateRangeFrom = request.DateRangeFrom, DateRangeTo = request.DateRangeTo, IsViewEntryWithdrawalStatusSelected = request.IsViewEntryWithdrawalStatusSelected };
            if (kind == "student") s.StudentAttendance = copy;
            else if (kind == "staff") s.StaffAttendance = copy;
            else s.Discipline = copy;
            return "Settings saved.";
        }

        static (DateTime, DateTime) Range(AttendanceSettingsResponse r)
        {
            var today = Today;
            switch (r.DateRangeName)
            {
                case "CurrentMonth": return (today.AddDays(1 - today.Day), today);
                case "Last2Months": return (today.AddMonths(-2), today);
                case "Last3Months": return (today.AddMonths(-3), today);
                case "Last6Months": return (today.AddMonths(-6), today);
                case "Last12Months": return (today.AddMonths(-12), today);
                case "PickRange": return (Local(r.DateRangeFrom ?? today.AddMonths(-1)), Local(r.DateRangeTo ?? today));
                default: return (Local(new DateTime(today.Month >= 8 ? today.Year : today.Year - 1, 8, 1)), today);
            }
        }

        // ---- Attendance ----------------------------------------------------------------------

        /// <summary>Maps the type names the app sends (Absences, Tardy, Dismissals, Other, …) to data.json's.</summary>
        static string MarkType(string attype)
        {
            var t = (attype ?? "").Trim().ToLowerInvariant();
            if (t.StartsWith("abs")) return "Absent";
            if (t.StartsWith("tard")) return "Tardy";
            if (t.StartsWith("dism")) return "Dismissal";
            if (t.StartsWith("oth")) return "Other";
            throw new ApiException(400, "Unknown attendance type: " + attype);
        }

        AttendanceResponse PersonAttendance(PersonRow p, AttendanceSettingsResponse setting, int entryDays)
        {
            var (from, to) = Range(setting);
            var marks = p.Attendance.Where(a => Day(a.D) >= from && Day(a.D) <= to).ToList();
            var details = marks.GroupBy(a => a.D).Select(g =>
            {
                var first = g.First();
                var second = g.Skip(1).FirstOrDefault();
                return new AttendanceDetails
                {
                    AttendanceDate = Day(g.Key),
                    AttendanceCodeDescription1 = first.Code, AttendanceTime1 = first.Time ?? "", RegisterCodeType1 = first.Type,
                    AttendanceCodeDescription2 = second?.Code, AttendanceTime2 = second?.Time, RegisterCodeType2 = second?.Type,
                    AttendanceComments = string.Join(" ", g.Select(x => x.Comment).Where(x => !string.IsNullOrEmpty(x)))
                };
            }).ToList();
            if (setting.IsViewEntryWithdrawalStatusSelected && entryDays != 0 && Day(entryDays) >= from && Day(entryDays) <= to)
            {
                details.Add(new AttendanceDetails { AttendanceDate = Day(entryDays), AttendanceCodeDescription1 = "Entry", RegisterCodeType1 = "Unknown", AttendanceTime1 = "", AttendanceComments = "Entered school" });
            }
            return new AttendanceResponse
            {
                AttendanceSummary = new AttendanceSummary
                {
                    Id = p.Id, Apid = p.APId, Name = p.FullName, Initials = p.Initials, FromDate = from, ToDate = to,
                    AbsencesCount = marks.Count(a => a.Type == "Absent"), TardyCount = marks.Count(a => a.Type == "Tardy"),
                    DismissalsCount = marks.Count(a => a.Type == "Dismissal"), OtherCount = marks.Count(a => a.Type == "Other")
                },
                AttendanceDetails = details.OrderByDescending(x => x.AttendanceDate).ToList()
            };
        }

        public AttendanceResponse GetStudentAttendace(string schoolCode, string userGuid, int studentId)
        {
            var s = Student(studentId);
            return PersonAttendance(s, Settings(userGuid, schoolCode).StudentAttendance, s.EntryDays);
        }

        public DashboardAttendanceResponse GetDashboardStudentAttendace(string schoolCode, string userGuid, string date, string attype)
        {
            var type = MarkType(attype);
            var offset = DayOffset(date);
            var students = VisibleStudents(schoolCode, userGuid);
            var marks = students.SelectMany(s => s.Attendance.Where(a => a.D == offset).Select(a => (s, a))).ToList();
            return new DashboardAttendanceResponse
            {
                Date = ParseDate(date),
                RegisterCodeForDetails = attype,
                Counts = new AttendanceCountDto
                {
                    AbsencesCount = marks.Count(x => x.a.Type == "Absent"), TardyCount = marks.Count(x => x.a.Type == "Tardy"),
                    DismissalsCount = marks.Count(x => x.a.Type == "Dismissal"), OtherCount = marks.Count(x => x.a.Type == "Other")
                },
                Details = School(schoolCode).Grades.Select(g => new DashboardAttendanceDetailsDto
                {
                    ApGradeLevelId = g.ID, GradeLevelName = g.Name, AttCount = marks.Count(x => x.a.Type == type && x.s.Grade == g.ID)
                }).Where(x => x.AttCount > 0).ToList()
            };
        }

        public List<DailyAttendanceStudent> GetDashboardStudentListByAttendaceType(string schoolCode, string userGuid, string date, string attype, int apGradeLevelId)
        {
            var type = MarkType(attype);
            var offset = DayOffset(date);
            var format = Settings(userGuid, schoolCode).NameFormat;
            return VisibleStudents(schoolCode, userGuid).Where(s => s.Grade == apGradeLevelId)
                .SelectMany(s => s.Attendance.Where(a => a.D == offset && a.Type == type).Take(1).Select(a =>
                {
                    var b = StudentBaseOf(s, format);
                    return new DailyAttendanceStudent { Id = b.Id, APId = b.APId, Name = b.Name, FirstName = b.FirstName, LastName = b.LastName, MiddleName = b.MiddleName, Initials = b.Initials, Attendance = a.Code };
                })).ToList();
        }

        // ---- Tally and lists -----------------------------------------------------------------

        public StudentTallyResponse GetStudentTally(string schoolCode, string userGuid, int groupBy, int thenBy)
        {
            var students = VisibleStudents(schoolCode, userGuid);
            List<StudentTallyGroup> Group(IEnumerable<StudentRow> rows, int field, int next)
            {
                return rows.GroupBy(s => Blank(StudentFieldValue(s, field))).OrderBy(g => int.TryParse(g.Key, out var n) ? n.ToString("D9") : g.Key).Select(g => new StudentTallyGroup
                {
                    Name = g.Key,
                    Count = g.Count(),
                    StudentIds = string.Join(",", g.Select(s => s.Id)),
                    StudentTallyDetails = next == 0 ? new List<StudentTallyGroup>() : Group(g, next, 0)
                }).ToList();
            }
            return new StudentTallyResponse { Total = students.Count, StudentTallyGroup = Group(students, groupBy, thenBy) };
        }

        static string Blank(string value) => string.IsNullOrWhiteSpace(value) ? "(Blank)" : value;

        public List<StudentBase> GetStudentListByIds(string schoolCode, StudentListByIds request)
        {
            var format = Settings(request?.UserGuid, schoolCode).NameFormat;
            return Ids(request?.Ids?.IdList).Select(id => data.Students.FirstOrDefault(s => s.Id == id)).Where(s => s != null)
                .Select(s => StudentBaseOf(s, format)).OrderBy(s => s.LastName).ThenBy(s => s.FirstName).ToList();
        }

        // ---- Grades --------------------------------------------------------------------------

        public GradeSettingResponse GetStudentGradeSetting(string schoolCode, string userGuid)
        {
            var sel = Settings(userGuid, schoolCode).Grading;
            return new GradeSettingResponse
            {
                MarkingPeriodSelection = new MarkingPeriodSelection { Grade1Selection = sel.Grade1Selection, Grade2Selection = sel.Grade2Selection, CommentSelection = sel.CommentSelection.ToList(), CourseOrder = sel.CourseOrder },
                MarkingPeriods = data.Common.MarkingPeriods
            };
        }

        public string UpdateStudentGradeSetting(string schoolCode, string userGuid, MarkingPeriodSelection request)
        {
            if (request == null)
            {
                throw new ApiException(400, "No settings were sent.");
            }
            Settings(userGuid, schoolCode).Grading = new MarkingPeriodSelection
            {
                Grade1Selection = request.Grade1Selection, Grade2Selection = request.Grade2Selection,
                CommentSelection = request.CommentSelection ?? new List<int>(), CourseOrder = request.CourseOrder == 0 ? 3 : request.CourseOrder
            };
            return "Settings saved.";
        }

        GradeMarkingPeroid Mp(int apMarkingPeriodId) => data.Common.MarkingPeriods.FirstOrDefault(x => x.ApMarkingPeriodId == apMarkingPeriodId);

        static string Mark(StudentRow s, int sectionId, int mp)
        {
            return s.Marks.TryGetValue(sectionId.ToString(), out var marks) && mp >= 1 && mp <= marks.Count ? marks[mp - 1] : "";
        }

        List<Comment> Comments(StudentRow s, int sectionId, IEnumerable<int> mps)
        {
            s.Comments.TryGetValue(sectionId.ToString(), out var byMp);
            return mps.Select(mp => (mp, text: byMp != null && byMp.TryGetValue(mp.ToString(), out var t) ? t : null))
                .Where(x => x.text != null).Select(x => new Comment { Name = Mp(x.mp)?.Char3 ?? x.mp.ToString(), Value = x.text }).ToList();
        }

        SectionRow Section(int id) => data.Sections.FirstOrDefault(x => x.Id == id) ?? throw new ApiException(404, "Section not found.");

        string StaffName(int id) => data.Staff.FirstOrDefault(x => x.Id == id)?.FullName ?? "";

        public List<StudentGrade> GetGrades(string schoolCode, string userGuid, int studentId)
        {
            var s = Student(studentId);
            var sel = Settings(userGuid, schoolCode).Grading;
            var grades = s.Sections.Select(Section).Select(sec => new StudentGrade
            {
                SectionId = sec.Id, SectionName = sec.Name, Course = sec.Course, TeacherName = StaffName(sec.Teacher),
                MPGrades = new[] { sel.Grade1Selection, sel.Grade2Selection }.Where(mp => Mp(mp) != null)
                    .Select(mp => new MPGrade { Id = mp, Name = Mp(mp).Char3, Grade = Mark(s, sec.Id, mp), IsSelected = true }).ToList(),
                Comments = Comments(s, sec.Id, sel.CommentSelection ?? new List<int>())
            });
            switch (sel.CourseOrder)
            {
                case 1: return grades.OrderBy(x => x.SectionName).ToList();
                case 2: return grades.OrderByDescending(x => x.SectionName).ToList();
                case 4: return grades.OrderByDescending(x => x.Course).ToList();
                default: return grades.OrderBy(x => x.Course).ToList();
            }
        }

        public CourseGrade GetCourseGrades(int studentId, int sectionId)
        {
            var s = Student(studentId);
            var sec = Section(sectionId);
            return new CourseGrade
            {
                CourseNarrative = sec.Course + " with " + StaffName(sec.Teacher) + ", period " + sec.Period + ", room " + sec.Room + ".",
                MpGrades = data.Common.MarkingPeriods.Where(x => x.Type == "GRADE")
                    .Select(mp => new MPGrade { Id = mp.ApMarkingPeriodId, Name = mp.Char3, Grade = Mark(s, sectionId, mp.ApMarkingPeriodId) }).ToList(),
                SectionAttendance = s.Attendance.GroupBy(a => a.Code).Select(g => new SectionAttendance { AttendanceCodeDescription = g.Key, Count = g.Count() }).ToList(),
                Comments = Comments(s, sectionId, data.Common.MarkingPeriods.Where(x => x.Type == "COMMENT").Select(x => x.ApMarkingPeriodId))
            };
        }

        public MPDetailResponse GetMPDetails(int studentId, int sectionId, int mpId)
        {
            var s = Student(studentId);
            var sec = Section(sectionId);
            var levels = new[] { "Exceeds", "Meets", "Approaching", "Meets" };
            var mark = Mark(s, sectionId, mpId);
            return new MPDetailResponse
            {
                MpId = mpId,
                SkillGrades = string.IsNullOrEmpty(mark) ? new List<SkillGrade>()
                    : data.Common.Skills.Select((k, i) => new SkillGrade { Description = k, Grade = levels[(studentId + sectionId + mpId + i) % levels.Length] }).ToList(),
                Narratives = string.IsNullOrEmpty(mark) ? "" : s.First + " earned " + mark + " in " + sec.Course + " for " + (Mp(mpId)?.Char25 ?? "this marking period") + "."
            };
        }

        static double Points(string mark)
        {
            if (string.IsNullOrEmpty(mark)) return -1;
            var basePoints = "ABCDF".IndexOf(mark[0]) switch { 0 => 4.0, 1 => 3.0, 2 => 2.0, 3 => 1.0, _ => 0.0 };
            return basePoints + (mark.EndsWith("+") ? 0.3 : mark.EndsWith("-") ? -0.3 : 0);
        }

        public StudentGpaResponse GetStudentGPA(int studentId)
        {
            var s = Student(studentId);
            double qp = 0, aqp = 0, weight = 0;
            foreach (var sec in s.Sections.Select(Section))
            {
                var marks = Enumerable.Range(1, 4).Select(mp => Points(Mark(s, sec.Id, mp))).Where(p => p >= 0).ToList();
                if (marks.Count == 0) continue;
                var credits = sec.Length == 1 ? 0.5 : 1.0;
                var avg = marks.Average();
                qp += avg * credits;
                aqp += (avg + (sec.Honors ? 1.0 : 0)) * credits;
                weight += credits;
            }
            return new StudentGpaResponse
            {
                SimpleQualityPoints = Math.Round(qp, 2), AdjustedQualityPoints = Math.Round(aqp, 2), SimpleWeight = weight, AdjustedWeight = weight,
                SimpleGpa = weight == 0 ? 0 : Math.Round(qp / weight, 2), AdjustedGpa = weight == 0 ? 0 : Math.Round(aqp / weight, 2), Credits = weight
            };
        }

        // ---- Schedules -----------------------------------------------------------------------

        public ScheduleSettingsResponse GetScheduleSetting(string schoolCode, string userGuid, bool student)
        {
            var s = Settings(userGuid, schoolCode);
            var sel = student ? s.StudentSchedule : s.StaffSchedule;
            return new ScheduleSettingsResponse
            {
                ScheduleRotations = data.Common.Rotations.Select(r => new ScheduleRotationDto
                {
                    Id = r.Id, Name = r.Name, IsSelected = sel.SelectedRotations.Contains(r.Id),
                    ScheduleDays = r.Days.Select(d => new ScheduleRotationDto { Id = d.Id, Name = d.Name }).ToList()
                }).ToList(),
                CourseLengthNames = data.Common.CourseLengths.Select(c => new ScheduleRotationDto { Id = c.Id, Name = c.Name, IsSelected = c.Id == sel.CourseLengthId }).ToList(),
                ScheduleSettingSelection = new ScheduleSettingSelectionDto { SelectedRotations = sel.SelectedRotations.ToList(), CourseLengthId = sel.CourseLengthId }
            };
        }

        public string UpdateScheduleSetting(string schoolCode, string userGuid, bool student, ScheduleSettingSelectionDto request)
        {
            if (request?.SelectedRotations == null || request.SelectedRotations.Count == 0)
            {
                throw new ApiException(400, "Select at least one rotation.");
            }
            var copy = new ScheduleSettingSelectionDto { SelectedRotations = request.SelectedRotations.ToList(), CourseLengthId = request.CourseLengthId };
            if (student) Settings(userGuid, schoolCode).StudentSchedule = copy;
            else Settings(userGuid, schoolCode).StaffSchedule = copy;
            return "Settings saved.";
        }

        public List<StudentSchedule> GetStudentSchedule(string schoolCode, string userGuid, int rotationId, int id, string type)
        {
            var staff = string.Equals(type, "staff", StringComparison.OrdinalIgnoreCase);
            var sel = staff ? Settings(userGuid, schoolCode).StaffSchedule : Settings(userGuid, schoolCode).StudentSchedule;
            var rotation = data.Common.Rotations.FirstOrDefault(r => r.Id == rotationId) ?? data.Common.Rotations[0];
            var sections = (staff ? data.Sections.Where(x => x.Teacher == id) : Student(id).Sections.Select(Section))
                .Where(x => sel.CourseLengthId != 1 || x.Length == 1).ToList();
            if (!staff && Student(id).Sections.Count == 0)
            {
                return new List<StudentSchedule>();
            }
            var today = Today.ToString("ddd", System.Globalization.CultureInfo.InvariantCulture);
            return rotation.Days.Select((d, i) => new StudentSchedule
            {
                Id = d.Id,
                Name = d.Name,
                IsCurrentDay = rotation.Id == 1 ? d.Name == today : i == Today.DayOfYear % rotation.Days.Count,
                SchedulePeriods = sections.Where(x => x.Meets.TryGetValue(rotation.Id.ToString(), out var days) && days.Contains(d.Id)).OrderBy(x => x.Period)
                    .Select(x => new SchedulePeriod { CourseName = x.Course, TeacherName = StaffName(x.Teacher), Room = x.Room, PeriodNumber = x.Period, PeriodTime = x.Time, Block = x.Name }).ToList()
            }).ToList();
        }
    }
}
