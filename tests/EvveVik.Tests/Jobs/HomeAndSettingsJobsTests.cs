/*
 * Checks school selection, the dashboard, the More tab and the settings screens by running text
 * commands through AppSession and comparing the returned screen text with values computed from the
 * Data records. Expected counts come from the same filters the dashboard is meant to apply, such
 * as the active status, the D value of 0, the school code and the official flag, so a change to
 * those rules in the app shows up here. Server-side changes are made by editing app.ApiData before
 * a reload, and failed requests come from Unreachable or StandIn.Device flags. Those flags are set
 * back in finally blocks.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Com.Telerik.Widget.Chart.Visualization.PieChart;
using EvveVik.SchoolApi;
using Xunit;
using static EvveVik.Tests.Jobs.AppSession;

namespace EvveVik.Tests.Jobs
{
    public class HomeAndSettingsJobsTests
    {
        /// <summary>Takes the user's account in a school out of the running API stand-in, as the district would.</summary>
        static void DropAccount(AppSession app, string email, params string[] schoolCodes) =>
            app.ApiData.Users.First(x => x.Email == email).Schools.RemoveAll(x => schoolCodes.Contains(x.SchoolCode));

        /// <summary>Today's active students of a school in data.json, as the dashboard counts them.</summary>
        static StudentRow[] Students(string school, bool includeInactive = false) =>
            Data.Students.Where(x => x.School == school && (includeInactive || x.Status == "ACTIVE")).ToArray();

        [Fact]
        public async Task J11_PickAuthenticatedSchool_OpensHomeWithBottomNavigation()
        {
            await using var app = await AppSession.Start();

            // SignIn without arguments returns the school list screen.
            var list = app.SignIn();
            // Authenticated schools first; the one needing its own password is marked.
            Assert.Equal(new[] { "Riverside High School", "Lakeview Middle School", "Oak Valley Academy" },
                Regex.Matches(list, "tv_schoolselection_school_name \\[TextView\\] \"(.*)\"").Select(x => x.Groups[1].Value));
            // Exactly one school, the one needing its own password, carries the exclamation mark.
            Assert.Single(Regex.Matches(list, "ll_exclamationLayout"));
            // Row 2 is Lakeview Middle School, going by the order asserted above.
            var screen = app.Run("tap tv_schoolselection_school_name 2", "tap tv_Skip");

            Assert.Equal("Lakeview Middle School", Text(screen, "school_name"));
            Assert.Contains("menu_dashboard [ItemView] \"Dashboard\" checked", screen);
            Assert.Contains("menu_more [ItemView] \"More\"", screen);
            // The header count must equal Lakeview's active students.
            Assert.Equal(Students("LMS").Length.ToString(), Text(screen, "tSt_studentCount"));
        }

        [Fact]
        public async Task J12_SignInToSchoolWithItsOwnPassword_AuthorizesAndOpensIt()
        {
            await using var app = await AppSession.Start();
            app.SignIn();

            // PickSchool on the unauthorized school returns its password dialog instead of the
            // dashboard.
            var dialog = app.PickSchool("Oak Valley Academy");
            Assert.Contains("Welcome to Oak Valley Academy", Text(dialog, "tv_alertPopup_Prompt"));
            var screen = app.Run("type et_popup_pass Oakvalley2!", "tap tv_login", "tap tv_Skip");

            Assert.Equal("Oak Valley Academy", Text(screen, "school_name"));
            Assert.Equal(Students("OVA").Length.ToString(), Text(screen, "tSt_studentCount"));
            // The list now holds the school as authorized.
            Assert.DoesNotContain("ll_exclamationLayout", app.Run("tap ll_schoolname"));
        }

        [Fact]
        public async Task J12_EmptyOrWrongPassword_ShowsTheMessageInTheDialog()
        {
            await using var app = await AppSession.Start();
            app.SignIn();
            app.PickSchool("Oak Valley Academy");

            Assert.Equal("Password cannot be empty", Text(app.Run("tap tv_login"), "tv_error_message"));
            Assert.Equal("Invalid password for Oak Valley Academy.", Text(app.Run("type et_popup_pass Wrong1!", "tap tv_login"), "tv_error_message"));
            // After both errors the dialog is still open.
            Assert.Contains("[AlertDialog]", app.Screen);
        }

        [Fact]
        public async Task J13_ReloadSchoolList_DropsSchoolNoLongerListed()
        {
            await using var app = await StartOnDashboard();
            var list = app.Run("tap ll_schoolname");
            Assert.Contains("\"Lakeview Middle School\"", list);

            // The current school, Riverside High School, stays in the account, so the reload drops
            // only Lakeview Middle School.
            DropAccount(app, AppSession.Email, "LMS");
            var screen = app.Run("tap img_reload");

            Assert.DoesNotContain("\"Lakeview Middle School\"", screen);
            Assert.Contains("\"Riverside High School\"", screen);
            // Losing a school that is not open shows no alert.
            Assert.DoesNotContain("[AlertDialog]", screen);
        }

        [Fact]
        public async Task J13_ReloadWithoutTheCurrentSchool_ShowsNoAccessAlert()
        {
            await using var app = await StartOnDashboard();
            app.Run("tap ll_schoolname");

            // Here the school in use is removed.
            DropAccount(app, AppSession.Email, "RHS");
            var screen = app.Run("tap img_reload");

            Assert.Contains("You do not have access to this school.", screen);
            Assert.DoesNotContain("\"Riverside High School\"", screen);
        }

        [Fact]
        public async Task J13_ReloadWithNoSchoolLeft_AlertsAndReturnsToSignIn()
        {
            await using var app = await StartOnDashboard();
            app.Run("tap ll_schoolname");

            // With every school removed, the account has no school left.
            DropAccount(app, AppSession.Email, "RHS", "LMS", "OVA");
            Assert.Contains("No current school is set for your account.", app.Run("tap img_reload"));

            // The multiline anchors require a line that reads exactly LoginActivity, so the
            // positive button must lead back to sign-in.
            Assert.Matches("(?m)^LoginActivity$", app.Run("button positive"));
        }

        [Fact]
        public async Task J14_TapSchoolNameInHeader_SwitchesSchool()
        {
            await using var app = await StartOnDashboard();
            app.Run("menu menu_more");

            var list = app.Run("tap ll_schoolname");
            // The school list hides the bottom navigation.
            Assert.False(Shows(list, "BottomNavigation"));
            var screen = app.PickSchool("Lakeview Middle School");

            Assert.Equal("Lakeview Middle School", Text(screen, "school_name"));
            // Switching school keeps the More tab selected and does not return to the dashboard.
            Assert.Contains("menu_more [ItemView] \"More\" checked", screen);
            Assert.True(Shows(screen, "txt_Username"));
        }

        [Fact]
        public async Task J15_SwitchTabsAndGoBack_ReturnsToDashboardThenOffersLogout()
        {
            await using var app = await StartOnDashboard();

            // The tally opens inside the dashboard tab, so Dashboard stays checked.
            var tally = app.Run("tap llstudentTally");
            Assert.True(Shows(tally, "rvStudentTally"));
            Assert.Contains("menu_dashboard [ItemView] \"Dashboard\" checked", tally);
            // Back from the tally returns to the dashboard.
            Assert.False(Shows(app.Run("back"), "rvStudentTally"));
            Assert.True(Shows(app.Run("menu menu_searchstudent"), "searchBtn"));
            Assert.True(Shows(app.Run("menu menu_notification"), "btnCompare"));
            var more = app.Run("menu menu_more");
            Assert.Contains("menu_more [ItemView] \"More\" checked", more);

            // Back from More returns to the dashboard rather than to the previously visited tab.
            var dashboard = app.Run("back");
            Assert.Contains("menu_dashboard [ItemView] \"Dashboard\" checked", dashboard);
            Assert.True(Shows(dashboard, "tSt_studentCount"));
            // Back on the dashboard asks to log out instead of leaving.
            Assert.Contains("Are you sure you want to log out?", app.Run("back"));
        }

        [Fact]
        public async Task J16_OpenDashboard_ShowsTodaysCountsTallyAndIncidents()
        {
            await using var app = await StartOnDashboard();
            var screen = app.Screen;

            var students = Students("RHS");
            // Today's entries are those with a D of 0, taken only from active RHS students.
            var today = students.SelectMany(x => x.Attendance.Where(a => a.D == 0)).ToList();
            foreach (var (id, type) in new[] { ("ab_absentCount", "Absent"), ("ab_tardyCount", "Tardy"), ("ab_dismissalCount", "Dismissal"), ("ab_otherCount", "Other") })
                Assert.Equal(today.Count(a => a.Type == type).ToString(), Text(screen, id));
            Assert.Equal(students.Length.ToString(), Text(screen, "tSt_studentCount"));
            // The gender order Male, Female, Other lines up with the male, female and other view
            // ids through Zip.
            var genders = new[] { "Male", "Female", "Other" }.Select(g => students.Count(x => x.Gender == g)).ToArray();
            foreach (var (gender, n) in new[] { "male", "female", "other" }.Zip(genders))
            {
                Assert.Equal(n.ToString(), Text(screen, "tSt_" + gender + "Count"));
                // The percentage is rounded to one decimal and printed with a point whatever the
                // machine's culture: 1 of 3 students gives 33.3%, and 7 of 20 gives 35%.
                Assert.Equal(Math.Round(n * 100.0 / students.Length, 1).ToString(CultureInfo.InvariantCulture) + "%", Text(screen, "tSt_" + gender + "Percentage"));
            }
            // The tally's pie chart has a slice per gender.
            Assert.Contains(StandIn.Screen.VisibleViews(StandIn.Device.TopActivity).OfType<RadPieChartView>(),
                chart => chart.Series[0].DataPoints.Select(p => p.Value).SequenceEqual(genders.Select(n => (double)n)));
            var ids = students.Select(x => x.Id).ToHashSet();
            var incidents = Data.Incidents.Where(i => i.Official && i.D == 0 && i.School == "RHS").ToList();
            // Each official RHS incident of D 0 counts only its students who are active RHS
            // students, so an incident with three students, one of them inactive, adds 2.
            Assert.Equal(incidents.Sum(i => i.StudentIds.Count(ids.Contains)).ToString(), Text(screen, "tv_incidentsCount"));
            // One incident-name row is expected for each distinct first infraction.
            Assert.Equal(incidents.Select(i => i.Infractions[0]).Distinct().Count(), Regex.Matches(screen, "textView_incidentName").Count);
        }

        [Fact]
        public async Task J16_UserWithoutAttendanceOrDisciplineRights_SeesNoRightsTexts()
        {
            await using var app = await AppSession.Start();
            app.SignIn("sam.patel@riverside.example", "Admin4!");
            app.Run("type edt_code " + app.LastCode("sam.patel@riverside.example"), "tap btn_verify");
            app.PickSchool("Lakeview Middle School");
            // This user at Lakeview lacks attendance and incident rights.
            var screen = app.Run("tap tv_Skip");

            Assert.Equal("You do not have access to attendance.", Text(screen, "attendance_no_rights_tv"));
            Assert.Equal("You do not have access to incidents.", Text(screen, "incident_no_rights_tv"));
            // The counters are hidden, not shown as zero.
            Assert.False(Shows(screen, "ab_absentCount"));
            Assert.False(Shows(screen, "tv_incidentsCount"));
        }

        [Fact]
        public async Task J17_RefreshFailsThenRetry_LoadsTheDashboardAgain()
        {
            await using var app = await StartOnDashboard();

            // The failed refresh replaces the dashboard with the retry button.
            var failed = app.Unreachable("refresh swipeRefreshLayout");
            Assert.True(Shows(failed, "btn_retry"));
            Assert.False(Shows(failed, "tSt_studentCount"));

            var screen = app.Run("tap btn_retry");
            Assert.False(Shows(screen, "btn_retry"));
            Assert.Equal(Students("RHS").Length.ToString(), Text(screen, "tSt_studentCount"));
            // A normal refresh after the retry keeps the same count.
            Assert.Equal(Students("RHS").Length.ToString(), Text(app.Run("refresh swipeRefreshLayout"), "tSt_studentCount"));

            // The flag is set back in finally, so a failed assertion does not leave the device
            // offline.
            StandIn.Device.NetworkConnected = false;
            try
            {
                Assert.True(Shows(app.Run("refresh swipeRefreshLayout"), "btn_retry"));
            }
            finally
            {
                StandIn.Device.NetworkConnected = true;
            }
            // Once the network is back, retry loads the dashboard again.
            Assert.Equal(Students("RHS").Length.ToString(), Text(app.Run("tap btn_retry"), "tSt_studentCount"));
        }

        [Fact]
        public async Task J77_OpenMoreTab_ShowsUserNameEmailAndVersion()
        {
            await using var app = await StartOnDashboard();

            var screen = app.Run("menu menu_more");

            // The shown name is the RHS user name of the first user in Data, and the e-mail is the
            // session's.
            Assert.Equal(Data.Users[0].Schools.First(x => x.SchoolCode == "RHS").ApUserName, Text(screen, "txt_Username"));
            Assert.Equal(AppSession.Email, Text(screen, "txt_useremailid"));
            Assert.StartsWith("Version", Text(screen, "txtVersion"));
        }

        [Fact]
        public async Task J78_TapAboutUs_LoadsTheSchoolsPage()
        {
            await using var app = await StartOnDashboard();

            var screen = app.Run("menu menu_more", "tap rl_AboutUs");

            Assert.StartsWith("WebviewActivity", screen);
            // The web view's content must equal the about page in Data.
            Assert.Equal(Data.Common.Pages["about"], Text(screen, "webview"));
        }

        [Fact]
        public async Task J79_TapPrivacyPolicy_LoadsTheSchoolsPage()
        {
            await using var app = await StartOnDashboard();

            var screen = app.Run("menu menu_more", "tap rl_Privacy");

            Assert.StartsWith("WebviewActivity", screen);
            Assert.Equal(Data.Common.Pages["privacy"], Text(screen, "webview"));
        }

        [Fact]
        public async Task J80_OpenAppSettings_ShowsTheSavedSettings()
        {
            await using var app = await StartOnDashboard();

            var screen = app.Run("menu menu_more", "tap rl_settings");

            Assert.StartsWith("SettingsActivity", screen);
            Assert.Equal("Riverside High School", Text(screen, "txtSchoolName"));
            // The total is the number of grades RHS has in Data.
            Assert.Equal("Total " + Data.Schools.First(x => x.Code == "RHS").Grades.Count, Text(screen, "txtTotalGrade"));
            Assert.Equal("Last Name, First Name", Text(screen, "txtNameFormat"));
            Assert.Equal("User Name and Password", Text(screen, "txtLoginType"));
            // The newline right after the view type means the switch is unchecked by default.
            Assert.Contains("switchInActive [SwitchCompat]\n", screen);
        }

        [Fact]
        public async Task J80_SettingsFailToLoad_RetryLoadsThem()
        {
            await using var app = await StartOnDashboard();
            app.Run("menu menu_more");

            var failed = app.Unreachable("tap rl_settings");
            Assert.True(Shows(failed, "txtRetry"));
            Assert.False(Shows(failed, "txtTotalGrade"));

            var screen = app.Run("tap txtRetry");
            Assert.False(Shows(screen, "txtRetry"));
            Assert.Equal("Total " + Data.Schools.First(x => x.Code == "RHS").Grades.Count, Text(screen, "txtTotalGrade"));
        }

        [Fact]
        public async Task J81_DeselectAGradeLevel_SavedAndDashboardCountsTheOthers()
        {
            await using var app = await StartOnDashboard();
            app.Run("menu menu_more", "tap rl_settings", "tap llSettingsGradelevel");
            Assert.Equal("All Grades Selected", Text(app.Screen, "txtSelected"));

            // From all four grades, deselecting Grade 9 leaves 3.
            Assert.Equal("3 Grades Selected", Text(app.Run("tap txtGradeLevelName " + app.ItemNumber("txtGradeLevelName", "Grade 9")), "txtSelected"));

            // The settings screen shows the saved total, so the change has been stored.
            Assert.Equal("Total 3", Text(app.Run("back"), "txtTotalGrade"));
            var dashboard = app.Run("tap llSettingsDashboard", "menu menu_dashboard");
            // The dashboard then counts only students outside grade code 109, the grade deselected
            // above.
            Assert.Equal(Students("RHS").Count(x => x.Grade != 109).ToString(), Text(dashboard, "tSt_studentCount"));
        }

        [Fact]
        public async Task J81_DeselectTheLastGrade_AsksToSelectOneAndKeepsIt()
        {
            await using var app = await StartOnDashboard();
            app.Run("menu menu_more", "tap rl_settings", "tap llSettingsGradelevel");

            // Starting from all four grades, the taps go 4 to 3 to 2 to 1, and the fourth tap,
            // which would leave none, is refused.
            var screen = app.Run("tap txtGradeLevelName 1", "tap txtGradeLevelName 2", "tap txtGradeLevelName 3", "tap txtGradeLevelName 4");

            Assert.Contains("Please select at least one grade level.", screen);
            Assert.Equal("1 Grades Selected", Text(screen, "txtSelected"));
        }

        [Fact]
        public async Task J81_SaveFails_TheChangeIsRevertedAndRetryOffered()
        {
            await using var app = await StartOnDashboard();
            app.Run("menu menu_more", "tap rl_settings", "tap llSettingsGradelevel", "tap txtGradeLevelName 1");

            // A tap that selects the last grade is undone as that tap.
            var last = app.Unreachable("tap txtGradeLevelName 1");
            // The tap would bring the grades back to 4, but the failed save shows the 3 from
            // before.
            Assert.Equal("3 Grades Selected", Text(last, "txtSelected"));
            Assert.Contains("Unable to update the grade levels. Please try again.", last);

            // The negative button closes the failure alert. Deselecting grade 2 would give 2, but
            // the failure restores 3.
            var single = app.Unreachable("button negative", "tap txtGradeLevelName 2");
            Assert.Equal("3 Grades Selected", Text(single, "txtSelected"));
            Assert.Contains("Unable to update the grade levels. Please try again.", single);

            // Select all fails the same way and also stays at 3.
            var all = app.Unreachable("button negative", "tap btnSelectAll");
            Assert.Equal("3 Grades Selected", Text(all, "txtSelected"));
            Assert.Contains("Unable to update the grade levels. Please try again.", all);
        }

        [Fact]
        public async Task J82_ChooseNameFormat_SavedAndUsedForNamesInLists()
        {
            await using var app = await StartOnDashboard();
            app.Run("menu menu_more", "tap rl_settings", "tap llSettingsNameFormat");

            // The format row is found by its label, not by its position.
            app.Run("tap txtName " + app.ItemNumber("txtName", "First Name Last Name"));

            Assert.Equal("First Name Last Name", Text(app.Run("back"), "txtNameFormat"));
            var students = app.Run("tap llSettingsDashboard", "menu menu_dashboard", "tap ll_incident");
            // The first student of today's first official RHS incident must now show as first
            // name, space, last name.
            var first = Data.Students.First(x => x.Id == Data.Incidents.First(i => i.Official && i.D == 0 && i.School == "RHS").StudentIds[0]);
            Assert.True(students.Contains("\"" + first.First + " " + first.Last + "\""), students);
        }

        [Fact]
        public async Task J83_IncludeInactiveStudents_SavedAndCounted()
        {
            await using var app = await StartOnDashboard();
            app.Run("menu menu_more", "tap rl_settings");

            app.Run("check switchInActive");

            // Leaving settings and opening them again shows the switch still checked, so the
            // choice was saved.
            Assert.Contains("switchInActive [SwitchCompat] checked", app.Run("tap llSettingsDashboard", "tap rl_settings"));
            var dashboard = app.Run("tap llSettingsDashboard", "menu menu_dashboard");
            // The dashboard count now includes students of every status.
            Assert.Equal(Students("RHS", includeInactive: true).Length.ToString(), Text(dashboard, "tSt_studentCount"));
        }

        [Fact]
        public async Task J84_ChooseFingerprintLogin_TurnsItOnWithAlert()
        {
            await using var app = await StartOnDashboard();
            app.Run("menu menu_more", "tap rl_settings", "tap llSettingsLogin");

            var screen = app.Run("tap rl_fingerprint");

            Assert.Contains("rb_fingerprint [RadioButton] \"Fingerprint\" checked", screen);
            Assert.Contains("Fingerprint login is now enabled.", screen);
            // The fingerprint choice shows as Easy Login on the settings screen.
            Assert.Equal("Easy Login", Text(app.Run("button positive", "back"), "txtLoginType"));
            // Choosing the app password checks its button again.
            Assert.Contains("rb_app_pwd [RadioButton] \"App password\" checked", app.Run("tap llSettingsLogin", "tap rl_app_pwd"));
        }

        [Fact]
        public async Task J84_NoFingerEnrolled_OffersTheSecuritySettings()
        {
            await using var app = await StartOnDashboard();
            app.Run("menu menu_more", "tap rl_settings", "tap llSettingsLogin");
            // With no finger enrolled, the flag is set back in finally so other tests see an
            // enrolled finger.
            StandIn.Device.FingerEnrolled = false;
            try
            {
                // The dialog's positive button is labelled Settings.
                Assert.Contains("button positive \"Settings\"", app.Run("tap rl_fingerprint"));

                // The positive button opens the security settings screen.
                Assert.Contains("android.settings.SECURITY_SETTINGS", app.Run("button positive"));
            }
            finally
            {
                StandIn.Device.FingerEnrolled = true;
            }
        }
    }
}
