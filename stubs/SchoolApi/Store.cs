// Stand-in for the school's web API server: the school database and sign-in service state.
// Loads data.json once and keeps every change (settings, incidents, notifications) in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EvveVik.Entity;
using Newtonsoft.Json;

namespace EvveVik.SchoolApi
{
    /// <summary>An answer other than 200: the status code and the ServerErrorResponse text.</summary>
    public class ApiException : Exception
    {
        public int Status { get; }

        public ApiException(int status, string message) : base(message)
        {
            Status = status;
        }
    }

    /// <summary>A token the sign-in service issued at login.</summary>
    public class IssuedToken
    {
        public UserRow User { get; set; }
        public string Device { get; set; }
        public DateTime ExpiresOn { get; set; }
    }

    /// <summary>The saved choices of one school account (UserGuid).</summary>
    public class UserSettings
    {
        public string NameFormat { get; set; } = "LastNameFirst";
        public bool IncludeInactive { get; set; }
        public HashSet<int> Grades { get; set; }
        public AttendanceSettingsResponse StudentAttendance { get; set; } = new AttendanceSettingsResponse { DateRangeName = "AcademicYear" };
        public AttendanceSettingsResponse StaffAttendance { get; set; } = new AttendanceSettingsResponse { DateRangeName = "AcademicYear" };
        public AttendanceSettingsResponse Discipline { get; set; } = new AttendanceSettingsResponse { DateRangeName = "Last12Months" };
        public MarkingPeriodSelection Grading { get; set; } = new MarkingPeriodSelection { Grade1Selection = 1, Grade2Selection = 2, CommentSelection = new List<int> { 6 }, CourseOrder = 3 };
        public ScheduleSettingSelectionDto StudentSchedule { get; set; } = new ScheduleSettingSelectionDto { SelectedRotations = new List<int> { 1, 2 }, CourseLengthId = 2 };
        public ScheduleSettingSelectionDto StaffSchedule { get; set; } = new ScheduleSettingSelectionDto { SelectedRotations = new List<int> { 1 }, CourseLengthId = 2 };
        public List<StudentDemoFieldResponse> DemoFields { get; set; }
        public List<StudentDemoFieldResponse> ContactFields { get; set; }
        public List<StudentDemoFieldResponse> Relationships { get; set; }
        public List<StudentDemoFieldResponse> StaffDemoFields { get; set; }
    }

    public partial class Store
    {
        readonly object sync = new object();
        readonly SchoolData data;
        readonly Dictionary<string, IssuedToken> tokens = new Dictionary<string, IssuedToken>();
        readonly Dictionary<string, UserSettings> settings = new Dictionary<string, UserSettings>();
        /// <summary>RS4 accounts a user signed in to, per device, remembered for fingerprint sign-in.</summary>
        readonly Dictionary<string, HashSet<string>> signedIn = new Dictionary<string, HashSet<string>>();
        readonly List<NotificationDetails> notifications = new List<NotificationDetails>();
        readonly Random random = new Random();
        int lineId = 70000;

        public Store(string path)
        {
            data = JsonConvert.DeserializeObject<SchoolData>(File.ReadAllText(path));
            nextIncidentId = Math.Max(nextIncidentId, data.Incidents.Select(x => x.Id).DefaultIfEmpty(0).Max());
            foreach (var i in data.Incidents)
            {
                i.InfractionLines = i.Infractions.Select(x => new IncidentLine { Id = ++lineId, ListId = x }).ToList();
                i.PlaceLines = i.Places.Select(x => new IncidentLine { Id = ++lineId, ListId = x }).ToList();
                i.ActionLines = i.Actions.Select(x => new IncidentLine { Id = ++lineId, ListId = x.Id, D = x.D }).ToList();
                i.TeacherLines = i.Teachers.Select(x => new IncidentLine { Id = ++lineId, ListId = x }).ToList();
            }
            foreach (var row in data.Notifications)
            {
                notifications.Add(SeedNotification(row));
            }
        }

        /// <summary>Runs one request's work under the store's lock.</summary>
        public T Run<T>(Func<T> work)
        {
            lock (sync)
            {
                return work();
            }
        }

        static DateTime Today => DateTime.Today;

        static DateTime Day(int offset) => Today.AddDays(offset);

        /// <summary>Dates go out as local times, as the app reads them with ToLocalTime.</summary>
        static DateTime Local(DateTime d) => DateTime.SpecifyKind(d.Date, DateTimeKind.Local);

        /// <summary>Reads the date part of "yyyy-MM-dd", "yyyy-MM-dd hh:mm:ss:000", "MMM d, yyyy" or ISO text; a UTC text ("...Z") gives its local day.</summary>
        static DateTime ParseDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return Today;
            }
            if (text.EndsWith("Z") && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var moment))
            {
                return Local(moment);
            }
            if (text.Length >= 10 && DateTime.TryParseExact(text.Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day))
            {
                return Local(day);
            }
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var any))
            {
                return Local(any);
            }
            throw new ApiException(400, "Invalid date: " + text);
        }

        static int DayOffset(string text) => (int)(ParseDate(text) - Today).TotalDays;

        /// <summary>Reads "1,2,3" into ids, ignoring blanks.</summary>
        static List<int> Ids(string text)
        {
            return (text ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => int.TryParse(x, out var id) ? id : -1).Where(x => x >= 0).ToList();
        }

        SchoolRow School(string code)
        {
            return data.Schools.FirstOrDefault(x => string.Equals(x.Code, code, StringComparison.OrdinalIgnoreCase))
                ?? throw new ApiException(404, "School not found.");
        }

        UserRow FindUser(string email)
        {
            return data.Users.FirstOrDefault(x => string.Equals(x.Email, (email ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The school account with that UserGuid; the signed-in user's accounts come first.</summary>
        UserSchoolRow Account(string userGuid, UserRow user = null)
        {
            var own = user?.Schools.FirstOrDefault(x => string.Equals(x.UserGuid, userGuid, StringComparison.OrdinalIgnoreCase));
            return own ?? data.Users.SelectMany(x => x.Schools).FirstOrDefault(x => string.Equals(x.UserGuid, userGuid, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The settings of a school account, made from the defaults on first use.</summary>
        UserSettings Settings(string userGuid, string schoolCode = null)
        {
            var key = userGuid ?? "";
            if (!settings.TryGetValue(key, out var s))
            {
                var code = Account(userGuid)?.SchoolCode ?? schoolCode;
                var school = data.Schools.FirstOrDefault(x => string.Equals(x.Code, code, StringComparison.OrdinalIgnoreCase));
                s = new UserSettings
                {
                    Grades = new HashSet<int>(school?.Grades.Select(x => x.ID) ?? Enumerable.Empty<int>()),
                    DemoFields = DemoFieldNames.Select((n, i) => new StudentDemoFieldResponse { FieldId = i + 1, FieldName = n, IsSelected = i < 10 }).ToList(),
                    ContactFields = ContactFieldNames.Select((n, i) => new StudentDemoFieldResponse { FieldId = i + 1, FieldName = n, IsSelected = i < 9 }).ToList(),
                    Relationships = data.Common.Relationships.Select(r => new StudentDemoFieldResponse { FieldId = r.ID, FieldName = r.Name, IsSelected = true }).ToList(),
                    StaffDemoFields = StaffFieldNames.Select((n, i) => new StudentDemoFieldResponse { FieldId = i + 1, FieldName = n, IsSelected = i < 9 }).ToList()
                };
                settings[key] = s;
            }
            return s;
        }

        // ---- Tokens -------------------------------------------------------------------------

        /// <summary>Checks a login-family bearer token; returns the user name it names.</summary>
        public string CheckLoginToken(string bearer)
        {
            return Cipher.ReadLoginToken(bearer) ?? throw new ApiException(401, "Authorization has been denied for this request.");
        }

        /// <summary>Checks a session bearer token; returns its user.</summary>
        public UserRow CheckSessionToken(string bearer)
        {
            var authToken = Cipher.ReadSessionToken(bearer);
            lock (sync)
            {
                if (authToken != null && tokens.TryGetValue(authToken, out var issued))
                {
                    if (issued.ExpiresOn > DateTime.Now)
                    {
                        return issued.User;
                    }
                    tokens.Remove(authToken);
                    throw new ApiException(401, "Your session has expired. Please sign in again.");
                }
            }
            throw new ApiException(401, "Authorization has been denied for this request.");
        }

        EvveVikUserSchoolDto SchoolDto(UserRow user, UserSchoolRow account, bool authenticated, string device)
        {
            var school = School(account.SchoolCode);
            var dto = new EvveVikUserSchoolDto
            {
                UserGuid = account.UserGuid,
                SchoolCode = school.Code,
                SchoolName = school.Name,
                ApUserName = account.ApUserName,
                IsAuthenticated = authenticated,
                RS4Guid = account.RS4Guid,
                DistrictCode = school.DistrictCode ?? "",
                IsTwoFactorEnabled = user.TwoFactor
            };
            if (authenticated)
            {
                dto.AuthToken = Guid.NewGuid().ToString("N") + random.Next(100000, 999999);
                dto.ExpiresOn = DateTime.Now.AddHours(12);
                tokens[dto.AuthToken] = new IssuedToken { User = user, Device = device, ExpiresOn = dto.ExpiresOn.Value };
            }
            return dto;
        }

        HashSet<string> SignedIn(UserRow user, string device)
        {
            var key = user.Email.ToLowerInvariant() + "|" + device;
            if (!signedIn.TryGetValue(key, out var set))
            {
                set = new HashSet<string>(user.Schools.Where(x => x.Password == user.Password).Select(x => x.RS4Guid));
                signedIn[key] = set;
            }
            return set;
        }

        /// <summary>Name as the user's app setting orders it.</summary>
        static string FormatName(PersonRow p, string format)
        {
            var middle = string.IsNullOrEmpty(p.Middle) ? "" : " " + p.Middle;
            switch (format)
            {
                case "LastNameFirstFullName": return p.Last + ", " + p.First + middle;
                case "FirstNameFirstFullName": return p.First + middle + " " + p.Last;
                case "FirstNameFirst": return p.First + " " + p.Last;
                default: return p.Last + ", " + p.First;
            }
        }
    }
}
