// Stand-in for the school's web API server: the sign-in service and the school database the
// app's service proxies call. One route per proxy method, api/{Area}/{Method}; answers come
// from data.json and the request. Listens on http://127.0.0.1:2001 unless --urls says otherwise;
// --data PATH reads another data file.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using EvveVik.Entity;
using EvveVik.Entity.Discipline;
using EvveVik.Entity.Grades;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace EvveVik.SchoolApi
{
    public static class SchoolApiHost
    {
        public static void Main(string[] args)
        {
            var app = Build(args);
            app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("School API listening on " + string.Join(", ", app.Urls)));
            app.Run();
        }

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:2001");
            }
            var store = new Store(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
            var app = builder.Build();
            void Map(string area, string method, Func<Call, object> handler, bool hasBody = false) => Call.Map(app, store, area, method, handler, hasBody);

            // Account
            Map("Account", "Login", c => store.Login(c.Body<LoginRequest>(), c.TokenUser), true);
            Map("Account", "ValidateBiometricUser", c => store.ValidateBiometricUser(c.S("username"), c.S("deviceName"), c.TokenUser));
            Map("Account", "CheckForBeta", c => store.CheckForBeta(c.TokenUser));
            Map("Account", "GetCode", c => store.GetCode(c.S("username"), c.S("userGuid"), c.TokenUser));
            Map("Account", "ResendCode", c => store.ResendCode(c.S("username"), c.S("userGuid"), c.S("twoFactorId"), c.TokenUser));
            Map("Account", "VerifyCode", c => store.VerifyCode(c.S("userGuid"), c.S("twoFactorId"), c.S("code")));
            Map("Account", "ReloadSchoolList", c => store.ReloadSchoolList(c.S("username"), c.User));
            Map("Account", "GetSchoolInfo", c => store.GetSchoolInfo(c.S("schoolCode")));
            Map("Account", "GetPrivacyURL", c => store.GetPrivacyURL(c.S("key"), c.S("schoolCode")));
            Map("Account", "GetModuleRights", c => store.GetModuleRights(c.S("schoolCode"), c.S("userGuid"), c.User));
            Map("Account", "GetUserAppSettingDetails", c => store.GetUserAppSettingDetails(c.S("schoolCode"), c.S("userGuid")));
            Map("Account", "UpdateUserAppSettings", c => store.UpdateUserAppSettings(c.Body<UserAppSettingDetails>(), c.S("userGuid"), c.S("loggedInSchoolCode")), true);
            Map("Account", "GetUserDashboardDetails", c => store.GetUserDashboardDetails(c.S("date"), c.S("schoolCode"), c.S("userGuid")));
            Map("Account", "GetDashboardIncidentDetails", c => store.GetDashboardIncidentDetails(c.S("date"), c.S("schoolCode"), c.S("userGuid")));

            // Student
            Map("Student", "GetStudentDemoBasicInfo", c => store.GetStudentDemoBasicInfo(c.S("schoolCode"), c.S("userGuid"), c.I("studentId")));
            Map("Student", "GetStudentEmergencyInfo", c => store.GetStudentEmergencyInfo(c.I("studentId"), c.I("contactId")));
            Map("Student", "GetDemoFieldSettings", c => store.GetFieldSettings(c.S("userGuid"), c.S("schoolCode"), "demo"));
            Map("Student", "GetContactFieldSettings", c => store.GetFieldSettings(c.S("userGuid"), c.S("schoolCode"), "contact"));
            Map("Student", "GetContactRelationshipSettings", c => store.GetFieldSettings(c.S("userGuid"), c.S("schoolCode"), "relationship"));
            Map("Student", "UpdateDemoFieldSettings", c => store.UpdateFieldSettings(c.S("userGuid"), c.S("schoolCode"), "demo", c.Body<List<StudentDemoFieldResponse>>()), true);
            Map("Student", "UpdateContactFieldSettings", c => store.UpdateFieldSettings(c.S("userGuid"), c.S("schoolCode"), "contact", c.Body<List<StudentDemoFieldResponse>>()), true);
            Map("Student", "UpdateContactRelationshipSettings", c => store.UpdateFieldSettings(c.S("userGuid"), c.S("schoolCode"), "relationship", c.Body<List<StudentDemoFieldResponse>>()), true);
            Map("Student", "GetStudentContactDemographic", c => store.GetStudentContactDemographic(c.S("schoolCode"), c.S("userGuid"), c.I("studentId")));
            Map("Student", "GetDemoSettingsCount", c => store.GetDemoSettingsCount(c.S("schoolCode"), c.S("userGuid")));
            Map("Student", "GetStudentAttendaceSetting", c => store.GetRangeSetting(c.S("userGuid"), c.S("schoolCode"), "student"));
            Map("Student", "UpdateStudentAttendaceSetting", c => store.UpdateRangeSetting(c.S("userGuid"), c.S("schoolCode"), "student", c.Body<AttendanceSettingsResponse>()), true);
            Map("Student", "GetDisciplineSetting", c => store.GetRangeSetting(c.S("userGuid"), c.S("schoolCode"), "discipline"));
            Map("Student", "UpdateDisciplineSetting", c => store.UpdateRangeSetting(c.S("userGuid"), c.S("schoolCode"), "discipline", c.Body<AttendanceSettingsResponse>()), true);
            Map("Student", "GetStudentAttendace", c => store.GetStudentAttendace(c.S("schoolCode"), c.S("userGuid"), c.I("studentId")));
            Map("Student", "GetDashboardStudentAttendace", c => store.GetDashboardStudentAttendace(c.S("schoolCode"), c.S("userGuid"), c.S("date"), c.S("attype")));
            Map("Student", "GetDashboardStudentListByAttendaceType", c => store.GetDashboardStudentListByAttendaceType(c.S("schoolCode"), c.S("userGuid"), c.S("date"), c.S("attype"), c.I("apGradeLevelId")));
            Map("Student", "GetStudentTally", c => store.GetStudentTally(c.S("schoolCode"), c.S("userGuid"), c.I("groupBy"), c.I("thenBy")));
            Map("Student", "GetStudentListByIds", c => store.GetStudentListByIds(c.S("schoolCode"), c.Body<StudentListByIds>()), true);
            Map("Student", "GetStudentGradeSetting", c => store.GetStudentGradeSetting(c.S("schoolCode"), c.S("userGuid")));
            Map("Student", "UpdateStudentGradeSetting", c => store.UpdateStudentGradeSetting(c.S("schoolCode"), c.S("userGuid"), c.Body<MarkingPeriodSelection>()), true);
            Map("Student", "GetStudentScheduleSetting", c => store.GetScheduleSetting(c.S("schoolCode"), c.S("userGuid"), true));
            Map("Student", "UpdateStudentScheduleSetting", c => store.UpdateScheduleSetting(c.S("schoolCode"), c.S("userGuid"), true, c.Body<ScheduleSettingSelectionDto>()), true);
            Map("Student", "GetStudentSchedule", c => store.GetStudentSchedule(c.S("schoolCode"), c.S("userGuid"), c.I("rotationId"), c.I("id"), c.S("type")));
            Map("Student", "GetInfractions", c => store.GetInfractions());
            Map("Student", "GetPlaces", c => store.GetPlaces());
            Map("Student", "GetActions", c => store.GetActions());
            Map("Student", "AddNewIncident", c => store.AddNewIncident(c.S("schoolCode"), c.Body<AddNewIncidentRequest>(), c.User), true);
            Map("Student", "UpdateNewIncident", c => store.UpdateNewIncident(c.Body<AddNewIncidentRequest>()), true);
            Map("Student", "GetSubmittal", c => store.GetSubmittal(c.S("schoolCode"), c.I("studentId")));
            Map("Student", "GetDisciplineHistory", c => store.GetDisciplineHistory(c.S("schoolCode"), c.S("userGuid"), c.I("studentId")));
            Map("Student", "GetIncidentDetail", c => store.GetIncidentDetail(c.I("incidentId")));
            Map("Student", "RemoveIncident", c => store.RemoveIncident(c.I("incidentId")));
            Map("Student", "SubmitIncident", c => store.SubmitIncident(c.I("incidentId")));

            // Grade
            Map("Grade", "GetStudentGPA", c => store.GetStudentGPA(c.I("studentId")));
            Map("Grade", "GetGrades", c => store.GetGrades(c.S("schoolCode"), c.S("userGuid"), c.I("studentId")));
            Map("Grade", "GetCourseGrades", c => store.GetCourseGrades(c.I("studentId"), c.I("sectionId")));
            Map("Grade", "GetMPDetails", c => store.GetMPDetails(c.I("studentId"), c.I("sectionId"), c.I("mpId")));

            // Staff
            Map("Staff", "GetStaffDemoSettings", c => store.GetFieldSettings(c.S("userGuid"), c.S("schoolCode"), "staff"));
            Map("Staff", "UpdateStaffDemoSettings", c => store.UpdateFieldSettings(c.S("userGuid"), c.S("schoolCode"), "staff", c.Body<List<StudentDemoFieldResponse>>()), true);
            Map("Staff", "GetStaffDemographics", c => store.GetStaffDemographics(c.S("schoolCode"), c.S("userGuid"), c.I("staffId")));
            Map("Staff", "GetStaffAttendace", c => store.GetStaffAttendace(c.S("schoolCode"), c.S("userGuid"), c.I("id")));
            Map("Staff", "GetStaffAttendanceSetting", c => store.GetRangeSetting(c.S("userGuid"), c.S("schoolCode"), "staff"));
            Map("Staff", "UpdateStaffAttendanceSetting", c => store.UpdateRangeSetting(c.S("userGuid"), c.S("schoolCode"), "staff", c.Body<AttendanceSettingsResponse>()), true);
            Map("Staff", "GetStaffScheduleSetting", c => store.GetScheduleSetting(c.S("schoolCode"), c.S("userGuid"), false));
            Map("Staff", "UpdateStaffScheduleSetting", c => store.UpdateScheduleSetting(c.S("schoolCode"), c.S("userGuid"), false, c.Body<ScheduleSettingSelectionDto>()), true);

            // Search
            Map("Search", "GetAddressField", c => store.GetAddressField(c.S("schoolCode"), c.S("type"), c.S("excludeFields")));
            Map("Search", "GetStudentOrStaffPhoto", c => store.GetStudentOrStaffPhoto(c.S("type"), c.S("ids")));
            Map("Search", "SearchStudentOrStaff", c => store.SearchStudentOrStaff(c.S("schoolCode"), c.S("userGuid"), c.S("type"), c.S("nameOrId"), c.S("criteria"), c.B("isBeginsWith")));
            Map("Search", "QuickSearchStudentOrStaff", c => store.QuickSearchStudentOrStaff(c.S("schoolCode"), c.S("userGuid"), c.S("type"), c.S("nameOrId"), c.I("pageNumber"), c.I("pageSize"), c.B("isBeginsWith")));

            // Notify
            Map("Notify", "GetNotifyPermission", c => store.GetNotifyPermission(c.S("schoolCode"), c.S("userEmail"), c.User));
            Map("Notify", "GetGradeLevels", c => store.GetGradeLevels(c.S("schoolCode")));
            Map("Notify", "GetGradeListForSummary", c => store.GetGradeListForSummary(c.S("schoolCode"), c.S("gradeIds")));
            Map("Notify", "GetNotificationList", c => store.GetNotificationList(c.S("type"), c.S("schoolCode"), false, c.User));
            Map("Notify", "GetNotificationDetail", c => store.GetNotificationDetail(c.S("notificationID")));
            Map("Notify", "GetNotifySettings", c => store.GetNotifySettings(c.S("schoolCode")));
            Map("Notify", "GetRecordingList", c => store.GetRecordingList(c.S("schoolCode")));
            Map("Notify", "GetRelationship", c => store.GetRelationship());
            Map("Notify", "GetStaffList", c => store.GetStaffList(c.I("pageIndex"), c.I("pageSize"), c.S("schoolCode"), c.S("userGuid")));
            Map("Notify", "GetStaffListForSummary", c => store.GetStaffListForSummary(c.S("schoolCode"), c.S("staffIds")));
            Map("Notify", "GetStudentByGrades", c => store.GetStudentByGrades(c.I("gradeLevelID"), c.I("pageIndex"), c.I("pageSize"), c.S("schoolCode"), c.S("userGuid")));
            Map("Notify", "GetStudentListForSummary", c => store.GetStudentListForSummary(c.S("schoolCode"), c.S("studentIds")));
            Map("Notify", "SendAPNotification", c => store.SendAPNotification(c.Body<NotificationDetails>(), c.User), true);
            Map("Notify", "SendDraftAsNotification", c => store.SendDraftAsNotification(c.Body<NotificationDetails>(), c.User), true);

            // DistNotify
            Map("DistNotify", "GetBaseSchool", c => store.GetBaseSchool(c.S("schoolCode"), c.S("districtCode"), c.S("userEmail"), c.User));
            Map("DistNotify", "GetDistrictSchools", c => store.GetDistrictSchools(c.Body<DistrictSchoolRequest>(), c.S("loggedInSchoolCode"), c.User), true);
            Map("DistNotify", "GetDistrictGradeLevels", c => store.GetDistrictGradeLevels(c.Body<List<DistrictGradeLvlRequest>>()), true);
            Map("DistNotify", "GetDistrictRelationship", c => store.GetRelationship(), true);
            Map("DistNotify", "GetDistrictNotificationList", c => store.GetNotificationList(c.S("type"), c.S("baseSchoolCode"), true, c.User));
            Map("DistNotify", "GetDistrictNotifySettings", c => store.GetNotifySettings(c.S("baseSchoolCode")));

            // Photo URLs the app builds: one generated placeholder per id.
            app.MapGet("api/Image", (HttpContext context) =>
            {
                var id = (context.Request.Query["ids"].FirstOrDefault() ?? "").Split(',').Select(x => int.TryParse(x, out var n) ? n : 0).FirstOrDefault();
                var staff = string.Equals(context.Request.Headers["Type"].FirstOrDefault() ?? context.Request.Query["type"].FirstOrDefault(), "staff", StringComparison.OrdinalIgnoreCase);
                return Results.Bytes(Placeholder.Png(id, staff), "image/png");
            });
            return app;
        }
    }
}
