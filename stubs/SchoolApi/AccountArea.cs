// Stand-in for the school's web API server: sign-in, two-factor codes, school info, dashboard
// and the user's app settings (api/Account/...).
using System;
using System.Collections.Generic;
using System.Linq;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.TwoAF;

namespace EvveVik.SchoolApi
{
    public partial class Store
    {
        class TwoFactorCode
        {
            public string UserGuid;
            public string Code;
            public DateTime IssuedAt;
            public int Attempts;
        }

        readonly Dictionary<string, TwoFactorCode> codes = new Dictionary<string, TwoFactorCode>();
        static readonly TimeSpan CodeLifetime = TimeSpan.FromMinutes(10);
        const int MaxAttempts = 3;

        public List<EvveVikUserSchoolDto> Login(LoginRequest request, string tokenUser)
        {
            var user = FindUser(request?.UserName);
            if (user == null || !string.Equals(tokenUser, request.UserName, StringComparison.OrdinalIgnoreCase))
            {
                throw new ApiException(400, SharedConstants.InvalidUserOrPsw);
            }
            var password = Cipher.Decrypt(request.Password ?? "");
            var device = request.DeviceName ?? "";
            var remembered = SignedIn(user, device);
            if (string.IsNullOrEmpty(request.SchoolCode) && string.IsNullOrEmpty(request.RS4Guid))
            {
                if (password != user.Password)
                {
                    throw new ApiException(400, SharedConstants.InvalidUserOrPsw);
                }
                foreach (var account in user.Schools.Where(x => x.Password == password))
                {
                    remembered.Add(account.RS4Guid);
                }
                return user.Schools.Select(x => SchoolDto(user, x, x.Password == password, device)).ToList();
            }
            // Sign-in to one RS4 account: every school sharing its RS4Guid opens with it.
            var rs4 = !string.IsNullOrEmpty(request.RS4Guid) ? request.RS4Guid
                : user.Schools.FirstOrDefault(x => string.Equals(x.SchoolCode, request.SchoolCode, StringComparison.OrdinalIgnoreCase))?.RS4Guid;
            var accounts = user.Schools.Where(x => x.RS4Guid == rs4).ToList();
            if (accounts.Count == 0)
            {
                throw new ApiException(400, "You have no account in this school.");
            }
            if (accounts[0].Password != password)
            {
                throw new ApiException(400, "Invalid password for " + School(accounts[0].SchoolCode).Name + ".");
            }
            remembered.Add(rs4);
            return accounts.Select(x => SchoolDto(user, x, true, device)).ToList();
        }

        public List<EvveVikUserSchoolDto> ValidateBiometricUser(string username, string deviceName, string tokenUser)
        {
            var user = FindUser(username);
            if (user == null || !string.Equals(tokenUser, username, StringComparison.OrdinalIgnoreCase))
            {
                throw new ApiException(401, "Authorization has been denied for this request.");
            }
            var remembered = SignedIn(user, deviceName ?? "");
            return user.Schools.Select(x => SchoolDto(user, x, remembered.Contains(x.RS4Guid), deviceName)).ToList();
        }

        public List<EvveVikUserSchoolDto> ReloadSchoolList(string username, UserRow caller)
        {
            var user = FindUser(username) ?? caller;
            var remembered = new HashSet<string>(signedIn.Where(x => x.Key.StartsWith(user.Email.ToLowerInvariant() + "|")).SelectMany(x => x.Value)
                .Concat(user.Schools.Where(x => x.Password == user.Password).Select(x => x.RS4Guid)));
            return user.Schools.Select(x => SchoolDto(user, x, remembered.Contains(x.RS4Guid), null)).ToList();
        }

        public BetaStatusResponse CheckForBeta(string tokenUser)
        {
            var user = FindUser(tokenUser);
            // Unknown e-mail addresses pass here; the sign-in itself then refuses them.
            if (user == null || user.Enrolled)
            {
                return new BetaStatusResponse { Status = true, Message = "" };
            }
            return new BetaStatusResponse { Status = false, Message = "Your account is not enrolled for the EvveVik app. Please contact your school administrator." };
        }

        public TwoAFCodeRequest GetCode(string username, string userGuid, string tokenUser)
        {
            if (FindUser(username) == null || !string.Equals(username, tokenUser, StringComparison.OrdinalIgnoreCase))
            {
                throw new ApiException(401, "Authorization has been denied for this request.");
            }
            return NewCode(Guid.NewGuid().ToString(), username, userGuid);
        }

        public TwoAFCodeRequest ResendCode(string username, string userGuid, string twoFactorId, string tokenUser)
        {
            if (string.IsNullOrEmpty(twoFactorId) || !codes.ContainsKey(twoFactorId))
            {
                return GetCode(username, userGuid, tokenUser);
            }
            return NewCode(twoFactorId, username, userGuid);
        }

        TwoAFCodeRequest NewCode(string id, string username, string userGuid)
        {
            var code = new TwoFactorCode { UserGuid = userGuid, Code = random.Next(0, 1000000).ToString("D6"), IssuedAt = DateTime.Now };
            codes[id] = code;
            // The user would read this code from the e-mail the service sends.
            Console.WriteLine("code for " + username + ": " + code.Code);
            return new TwoAFCodeRequest { TwoFactorId = id, TimeStamp = code.IssuedAt };
        }

        public VerifyCodeResponse VerifyCode(string userGuid, string twoFactorId, string code)
        {
            var result = new VerifyCodeResponse { TwoFactorId = twoFactorId };
            if (twoFactorId == null || !codes.TryGetValue(twoFactorId, out var issued) || !string.Equals(issued.UserGuid, userGuid, StringComparison.OrdinalIgnoreCase))
            {
                result.Message = "This code is not valid. Please request a new code.";
                return result;
            }
            if (DateTime.Now - issued.IssuedAt > CodeLifetime)
            {
                codes.Remove(twoFactorId);
                result.TimeExpired = true;
                result.Message = "The code has expired. Please sign in again.";
                return result;
            }
            if (issued.Code != (code ?? "").Trim())
            {
                issued.Attempts++;
                if (issued.Attempts >= MaxAttempts)
                {
                    codes.Remove(twoFactorId);
                    result.AttemptsExceeded = true;
                    result.Message = "Too many wrong attempts. Please sign in again.";
                }
                else
                {
                    result.Message = "The code you entered is incorrect. " + (MaxAttempts - issued.Attempts) + " attempt(s) left.";
                }
                return result;
            }
            codes.Remove(twoFactorId);
            result.Status = true;
            result.IsValidCode = true;
            result.Message = "The code is verified.";
            return result;
        }

        public SchoolInfoResponse GetSchoolInfo(string schoolCode)
        {
            var school = School(schoolCode);
            return new SchoolInfoResponse { SchoolID = school.SchoolId, YearID = school.YearId };
        }

        public PrivacyResponse GetPrivacyURL(string key, string schoolCode)
        {
            var pages = data.Common.Pages;
            var name = pages.Keys.FirstOrDefault(x => string.Equals(x, key, StringComparison.OrdinalIgnoreCase))
                ?? throw new ApiException(404, "No page for " + key + ".");
            return new PrivacyResponse { ID = pages.Keys.ToList().IndexOf(name) + 1, SettingKey = name, SettingValue = pages[name] };
        }

        public ModuleRights GetModuleRights(string schoolCode, string userGuid, UserRow user)
        {
            var account = Account(userGuid, user);
            if (account == null || !string.Equals(account.SchoolCode, schoolCode, StringComparison.OrdinalIgnoreCase))
            {
                throw new ApiException(404, "No rights found for this user in the school.");
            }
            return account.Rights;
        }

        public UserAppSettingDetails GetUserAppSettingDetails(string schoolCode, string userGuid)
        {
            var s = Settings(userGuid, schoolCode);
            return new UserAppSettingDetails
            {
                NameFormat = s.NameFormat,
                IncludeInactive = s.IncludeInactive,
                GradeLevels = School(schoolCode).Grades.Select(g => new GradeLevel { Id = g.ID, Name = g.Name, IsSelected = s.Grades.Contains(g.ID) }).ToList()
            };
        }

        public string UpdateUserAppSettings(UserAppSettingDetails details, string userGuid, string schoolCode)
        {
            if (details == null)
            {
                throw new ApiException(400, "No settings were sent.");
            }
            var s = Settings(userGuid, schoolCode);
            if (details.GradeLevels != null)
            {
                if (!details.GradeLevels.Any(x => x.IsSelected))
                {
                    throw new ApiException(400, "Select at least one grade level.");
                }
                s.Grades = new HashSet<int>(details.GradeLevels.Where(x => x.IsSelected).Select(x => x.Id));
            }
            s.NameFormat = string.IsNullOrEmpty(details.NameFormat) ? s.NameFormat : details.NameFormat;
            s.IncludeInactive = details.IncludeInactive;
            return "Settings saved.";
        }

        public DashboardDetailResponse GetUserDashboardDetails(string date, string schoolCode, string userGuid)
        {
            var offset = DayOffset(date);
            var students = VisibleStudents(schoolCode, userGuid);
            var marks = students.SelectMany(s => s.Attendance.Where(a => a.D == offset)).ToList();
            var attendance = new[] { ("ABSENCES", "Absent"), ("TARDY", "Tardy"), ("DISMISSALS", "Dismissal"), ("OTHER", "Other") }
                .Select(t => Item(t.Item1, marks.Count(a => a.Type == t.Item2), marks.Count(a => a.Type == t.Item2))).ToList();
            var total = Math.Max(1, students.Count);
            var tally = new[] { "Male", "Female", "Other" }
                .Select(g => students.Count(s => s.Gender == g))
                .Select((n, i) => Item(new[] { "MALE", "FEMALE", "OTHER" }[i], n, Math.Round(n * 100.0 / total, 1))).ToList();
            var ids = new HashSet<int>(students.Select(s => s.Id));
            var incidents = DayIncidents(schoolCode, offset, ids)
                .GroupBy(x => x.Infraction).Select(g => Item(g.Key, g.Count(), g.Count())).ToList();
            return new DashboardDetailResponse
            {
                Attendance = new Attendance { Title = "Attendance", Details = attendance },
                StudentTally = new StudentTally { Title = "Student Tally", Details = tally },
                Incidents = new Incidents { Title = "Incidents", Details = incidents }
            };
        }

        static DashboardItemDetails Item(string name, int count, double value)
        {
            return new DashboardItemDetails { Name = name, Count = count, CountDecimal = value };
        }

        /// <summary>(infraction name, student) pairs of the official incidents on one day.</summary>
        List<(string Infraction, StudentRow Student)> DayIncidents(string schoolCode, int offset, HashSet<int> studentIds)
        {
            return data.Incidents.Where(i => i.Official && i.D == offset && string.Equals(i.School, schoolCode, StringComparison.OrdinalIgnoreCase))
                .SelectMany(i => i.InfractionLines.Take(1).SelectMany(l => i.StudentIds.Where(studentIds.Contains).Select(s => (InfractionName(l.ListId), Student(s)))))
                .ToList();
        }

        public DashboardIncidentDetailsResponse GetDashboardIncidentDetails(string date, string schoolCode, string userGuid)
        {
            var day = ParseDate(date);
            var ids = new HashSet<int>(VisibleStudents(schoolCode, userGuid).Select(s => s.Id));
            var pairs = DayIncidents(schoolCode, DayOffset(date), ids);
            return new DashboardIncidentDetailsResponse
            {
                Date = day,
                Count = pairs.Count,
                Details = pairs.GroupBy(x => x.Infraction).Select(g => new IncidentDetails
                {
                    Infraction = g.Key,
                    Students = g.Select(x => StudentBaseOf(x.Student, Settings(userGuid).NameFormat)).ToList()
                }).ToList()
            };
        }
    }
}
