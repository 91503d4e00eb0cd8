// Stand-in for the school's web API server: school and district notifications — permissions,
// delivery settings, recipient lists, favorites/history/drafts and sending (api/Notify/...,
// api/DistNotify/...).
using System;
using System.Collections.Generic;
using System.Linq;
using EvveVik.Entity;
using EvveVik.Entity.Common;

namespace EvveVik.SchoolApi
{
    public partial class Store
    {
        /// <summary>Ids of the notifications that went out (the history tab).</summary>
        readonly HashSet<string> sent = new HashSet<string>();

        NotificationDetails SeedNotification(NotificationRow row)
        {
            var school = School(row.School);
            var when = Day(row.D).AddHours(9);
            var grades = school.Grades.Where(g => (row.Recipients ?? "").Contains("Grade " + g.Name + ",") || (row.Recipients ?? "").EndsWith("Grade " + g.Name)).Select(g => g.ID).ToList();
            var n = new NotificationDetails
            {
                NotificationId = row.Id, NotificationName = row.Name, SchoolCode = school.Code, SchoolID = school.SchoolId.ToString(), YearID = school.YearId.ToString(),
                CreatedBy = row.CreatedBy, EvveVikUserName = FindUser(row.CreatedBy)?.Name, IsDraft = row.Kind.Contains("D"), IsFavorite = row.Kind.Contains("F"),
                CreatedDate = when, SendAt = when, RecipientsDescription = row.Recipients, IsDistrictNotify = row.District,
                NotificationRecipientsAllDto = new List<NotificationRecipientsAllDto>
                {
                    new NotificationRecipientsAllDto
                    {
                        SchoolCode = school.Code, SchoolID = school.SchoolId.ToString(), YearID = school.YearId.ToString(), GradeLevelIDs = string.Join(",", grades),
                        AllGradeLevels = row.Recipients == "All Students", AllStaff = row.Recipients == "All Staff"
                    }
                }
            };
            if (row.Kind.Contains("H"))
            {
                sent.Add(row.Id);
            }
            if (row.Recipients != "All Staff")
            {
                n.NotificationRecipientsStudentContactDto = new List<NotificationRecipientsStudentContactDto>
                {
                    new NotificationRecipientsStudentContactDto { SendToStudents = true, SendToContacts = true, Household = true, NonHousehold = true, OnlyToPrimary = false, Relationships = "" }
                };
            }
            if (row.Text != null)
            {
                n.NotificationDetailsTextDto = new NotificationDetailsTextDto { NotificationId = row.Id, TextMessage = row.Text, IsEnabled = true };
            }
            if (row.Subject != null)
            {
                n.NotificationDetailsEmailDto = new NotificationDetailsEmailDto
                {
                    NotificationId = row.Id, EmailSubject = row.Subject, EmailBody = row.Text, DisplayName = school.Name,
                    FromAddress = "noreply@" + school.Code.ToLowerInvariant() + ".example", IsEnabled = true, AttachmentDto = new List<AttachmentDto>()
                };
            }
            if (row.Voice != null)
            {
                n.NotificationDetailsVoiceDto = new NotificationDetailsVoiceDto { NotificationId = row.Id, MessageType = "REC", VoiceMessage = row.Voice, IsEnabled = true, NoOfRedials = "1" };
            }
            return n;
        }

        public List<GradeLevelResponse> GetGradeLevels(string schoolCode)
        {
            return School(schoolCode).Grades.Select(g => new GradeLevelResponse { ID = g.ID, Name = g.Name }).ToList();
        }

        public List<GradeLevelResponse> GetGradeListForSummary(string schoolCode, string gradeIds)
        {
            var ids = Ids(gradeIds);
            return GetGradeLevels(schoolCode).Where(g => ids.Contains(g.ID)).ToList();
        }

        public List<StudentByGradeResponse> GetStudentByGrades(int gradeLevelID, int pageIndex, int pageSize, string schoolCode, string userGuid)
        {
            var format = Settings(userGuid, schoolCode).NameFormat;
            var rows = VisibleStudents(schoolCode, userGuid).Where(s => s.Grade == gradeLevelID)
                .Select(s => new StudentListItem { StudentId = s.Id, FirstName = s.First, LastName = s.Last, FullName = FormatName(s, format) }).ToList();
            return new List<StudentByGradeResponse>
            {
                new StudentByGradeResponse
                {
                    TotalCount = rows.Count,
                    StudentDetails = rows,
                    StudentListItems = Page(rows, pageIndex, pageSize).Select(s => new StudentListItem
                    {
                        StudentId = s.StudentId, FirstName = s.FirstName, LastName = s.LastName, FullName = s.FullName, Photo = Placeholder.Png(s.StudentId, false)
                    }).ToList()
                }
            };
        }

        public List<StaffResponse> GetStaffList(int pageIndex, int pageSize, string schoolCode, string userGuid)
        {
            var format = Settings(userGuid, schoolCode).NameFormat;
            var rows = SchoolStaff(schoolCode).Where(s => s.Status == "ACTIVE").ToList();
            StaffWithPhoto Item(StaffRow s, bool photo) => new StaffWithPhoto
            {
                StaffId = s.Id, FullName = FormatName(s, format), StaffName = s.FullName, Initials = s.Initials, ApId = s.APId, Photo = photo ? Placeholder.Png(s.Id, true) : null
            };
            return new List<StaffResponse>
            {
                new StaffResponse
                {
                    TotalCount = rows.Count,
                    StaffDetails = rows.Select(s => Item(s, false)).ToList(),
                    StaffListItems = Page(rows, pageIndex, pageSize).Select(s => Item(s, true)).ToList()
                }
            };
        }

        public NotifyPermissionResponse GetNotifyPermission(string schoolCode, string userEmail, UserRow caller)
        {
            var school = School(schoolCode);
            var user = FindUser(userEmail) ?? caller;
            var account = user.Schools.FirstOrDefault(x => x.SchoolCode == school.Code);
            var allowed = account != null && account.Notify;
            return new NotifyPermissionResponse
            {
                APNotify = school.APNotify && allowed,
                APNotifyEnabled = school.APNotifyEnabled && allowed,
                SendNotifications = school.SendNotifications && allowed,
                CallerId = school.CallerId ?? "",
                IntSchool = false
            };
        }

        public List<NotifySettingsResponse> GetNotifySettings(string schoolCode)
        {
            School(schoolCode);
            return data.Common.NotifySettings.Select(r => new NotifySettingsResponse
            {
                ID = Convert.ToInt32(r[0]), RecipientType = r[1].ToString(), MessageType = r[2].ToString(), NotificationTo = r[3].ToString(), SendNotification = r[4].ToString()
            }).ToList();
        }

        public List<RelationshipResponse> GetRelationship() => data.Common.Relationships.Select(r => new RelationshipResponse { ID = r.ID, Name = r.Name }).ToList();

        public List<RecordingResponse> GetRecordingList(string schoolCode)
        {
            return School(schoolCode).Recordings ?? data.Common.Recordings;
        }

        /// <summary>The favorites, history or drafts of the caller in one school; type is the tab's name.</summary>
        public List<NotificationResponse> GetNotificationList(string type, string schoolCode, bool district, UserRow caller)
        {
            var t = (type ?? "").Trim().ToLowerInvariant();
            Func<NotificationDetails, bool> kind = t.StartsWith("fav") || t.StartsWith("sav") ? n => n.IsFavorite
                : t.StartsWith("draft") ? n => n.IsDraft
                : (Func<NotificationDetails, bool>)(n => sent.Contains(n.NotificationId));
            return notifications.Where(n => string.Equals(n.SchoolCode, schoolCode, StringComparison.OrdinalIgnoreCase) && n.IsDistrictNotify == district
                    && string.Equals(n.CreatedBy, caller.Email, StringComparison.OrdinalIgnoreCase) && kind(n))
                .OrderByDescending(n => n.CreatedDate)
                .Select(n => new NotificationResponse
                {
                    ID = n.NotificationId,
                    Name = string.IsNullOrEmpty(n.NotificationName) ? Summary(n) : n.NotificationName,
                    Description = string.IsNullOrEmpty(n.RecipientsDescription) ? Summary(n) : n.RecipientsDescription,
                    CreatedDate = n.CreatedDate
                }).ToList();
        }

        static string Summary(NotificationDetails n)
        {
            var text = n.NotificationDetailsTextDto?.TextMessage ?? n.NotificationDetailsEmailDto?.EmailSubject ?? n.NotificationDetailsVoiceDto?.VoiceMessage ?? "";
            return text.Length > 60 ? text.Substring(0, 60) : text;
        }

        public List<NotificationDetails> GetNotificationDetail(string notificationID)
        {
            var n = notifications.FirstOrDefault(x => x.NotificationId == notificationID) ?? throw new ApiException(404, "Notification not found.");
            return new List<NotificationDetails> { n };
        }

        static bool HasChannel(NotificationDetails n) => n.NotificationDetailsTextDto != null || n.NotificationDetailsEmailDto != null || n.NotificationDetailsVoiceDto != null;

        /// <summary>A new notification: saved as a draft, or sent (kept in history, and in favorites when asked).</summary>
        public string SendAPNotification(NotificationDetails n, UserRow caller, string keepId = null)
        {
            if (n == null || !HasChannel(n))
            {
                throw new ApiException(400, "Choose at least one way to send the message.");
            }
            n.NotificationId = keepId ?? Guid.NewGuid().ToString();
            n.CreatedBy = caller.Email;
            n.CreatedDate = DateTime.Now;
            n.IsDeleted = false;
            if (!n.IsDraft)
            {
                n.SendAt = DateTime.Now;
                sent.Add(n.NotificationId);
            }
            Unlink(n);
            notifications.Add(n);
            return n.IsDraft ? "Draft saved." : "Notification sent.";
        }

        /// <summary>
        /// A change to a saved one. Without any channel it is a delete: IsDeleted removes a
        /// favorite, otherwise the draft goes. With channels a draft is updated, or sent when
        /// IsDraft is off.
        /// </summary>
        public string SendDraftAsNotification(NotificationDetails request, UserRow caller)
        {
            var n = notifications.FirstOrDefault(x => x.NotificationId == request?.NotificationId);
            if (n == null)
            {
                if (request != null && HasChannel(request))
                {
                    return SendAPNotification(request, caller);
                }
                throw new ApiException(404, "Notification not found.");
            }
            if (!HasChannel(request))
            {
                if (request.IsDeleted && n.IsFavorite)
                {
                    n.IsFavorite = false;
                }
                else
                {
                    n.IsDraft = false;
                }
                if (!n.IsFavorite && !n.IsDraft && !sent.Contains(n.NotificationId))
                {
                    notifications.Remove(n);
                }
                return "Deleted.";
            }
            if (n.IsDraft)
            {
                notifications.Remove(n);
            }
            return SendAPNotification(request, caller, request.IsDraft && n.IsDraft ? n.NotificationId : null);
        }

        /// <summary>Drops the back links from the channels to their parent, which JSON cannot hold twice.</summary>
        static void Unlink(NotificationDetails n)
        {
            if (n.NotificationDetailsEmailDto != null) n.NotificationDetailsEmailDto.NotificationDetailsDto = null;
            if (n.NotificationDetailsTextDto != null) n.NotificationDetailsTextDto.NotificationDetailsDto = null;
            if (n.NotificationDetailsVoiceDto != null) n.NotificationDetailsVoiceDto.NotificationDetailsDto = null;
        }

        public List<StudentListResponse> GetStudentListForSummary(string schoolCode, string studentIds)
        {
            var ids = Ids(studentIds);
            var all = data.Students.Where(s => string.Equals(s.School, schoolCode, StringComparison.OrdinalIgnoreCase)).ToList();
            return all.Where(s => ids.Contains(s.Id)).GroupBy(s => s.Grade).OrderBy(g => g.Key).Select(g => new StudentListResponse
            {
                GradeLevlelId = g.Key,
                GradeLevelName = GradeName(g.Key),
                TotalStudentsInGrade = all.Count(s => s.Grade == g.Key),
                Students = g.Select(s => new Student { StudentId = s.Id, StudentName = s.FullName }).ToList()
            }).ToList();
        }

        public List<StaffListResponse> GetStaffListForSummary(string schoolCode, string staffIds)
        {
            var ids = Ids(staffIds);
            var all = SchoolStaff(schoolCode);
            return new List<StaffListResponse>
            {
                new StaffListResponse
                {
                    TotalCount = all.Count,
                    StaffListItems = all.Where(s => ids.Contains(s.Id)).Select(s => new StaffBase { StaffId = s.Id, FullName = s.FullName, StaffName = s.FullName, Initials = s.Initials }).ToList()
                }
            };
        }

        // ---- District -------------------------------------------------------------------------

        public BaseSchoolResponse GetBaseSchool(string schoolCode, string districtCode, string userEmail, UserRow caller)
        {
            var user = FindUser(userEmail) ?? caller;
            var school = School(schoolCode);
            var permitted = user.DistrictNotify && !string.IsNullOrEmpty(school.DistrictCode)
                && string.Equals(school.DistrictCode, districtCode, StringComparison.OrdinalIgnoreCase) && school.DistrictCode == data.District.Code;
            if (!permitted)
            {
                // The district's base school is named in the app's no-permission text.
                return new BaseSchoolResponse { SchoolCode = "", SchoolName = string.IsNullOrEmpty(school.DistrictCode) ? "" : School(data.District.BaseSchool).Name };
            }
            var baseSchool = School(data.District.BaseSchool);
            return new BaseSchoolResponse
            {
                SchoolCode = baseSchool.Code, SchoolName = baseSchool.Name, SchoolId = baseSchool.SchoolId, YearId = baseSchool.YearId,
                APNotify = baseSchool.APNotify, APNotifyEnabled = baseSchool.APNotifyEnabled, SendNotifications = baseSchool.SendNotifications, CallerId = baseSchool.CallerId ?? "", IntSchool = false
            };
        }

        public List<DistrictSchoolResponse> GetDistrictSchools(DistrictSchoolRequest request, string loggedInSchoolCode, UserRow caller)
        {
            var user = FindUser(request?.UserName) ?? caller;
            var district = School(loggedInSchoolCode).DistrictCode;
            if (string.IsNullOrEmpty(district))
            {
                return new List<DistrictSchoolResponse>();
            }
            var codes = request?.Codes ?? new List<string>();
            // Codes may name the district itself or some of its schools.
            return data.Schools.Where(s => s.DistrictCode == district
                    && (codes.Count == 0 || codes.Contains(s.Code, StringComparer.OrdinalIgnoreCase) || codes.Contains(s.DistrictCode, StringComparer.OrdinalIgnoreCase)))
                .Select(s =>
                {
                    var account = user.Schools.FirstOrDefault(x => x.SchoolCode == s.Code);
                    var allowed = account != null && user.DistrictNotify;
                    return new DistrictSchoolResponse
                    {
                        SchoolCode = s.Code, SchoolName = s.Name, DistrictCode = s.DistrictCode, ApUserName = account?.ApUserName ?? "",
                        ApNotify = s.APNotify && allowed, ApNotifyEnabled = s.APNotifyEnabled && allowed, SendNotifications = s.SendNotifications && allowed
                    };
                }).ToList();
        }

        public List<GradeLevelResponse> GetDistrictGradeLevels(List<DistrictGradeLvlRequest> requests)
        {
            return (requests ?? new List<DistrictGradeLvlRequest>()).SelectMany(r => GetGradeLevels(r.SchoolCode))
                .GroupBy(g => g.Name).Select(g => g.First()).ToList();
        }
    }
}
