using System;
using System.Threading.Tasks;
using Xunit;

namespace EvveVik.Tests.Jobs
{
    /// <summary>
    /// Daily attendance, daily incidents and the student tally of Riverside High School, whose nine
    /// active students (data.json) have today: absent 2001, 2005, 2009 (grade 9); tardy 2002, 2006;
    /// dismissal 2003, 2007; other 2004, 2008; yesterday six absences in grades 9, 10, 11 and 12.
    /// </summary>
    public class DailyJobsTests
    {
        /// <summary>
        /// The "date" step takes yyyy-MM-dd. The date comes from the local clock, so the test
        /// data's "yesterday" moves with the run date.
        /// </summary>
        static string Yesterday => DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");

        /// <summary>What the screen opened over the dashboard shows (the fragment container and what is on top of it).</summary>
        static string Opened(string screen) => screen.Substring(screen.IndexOf("\n  container [", StringComparison.Ordinal));

        [Fact]
        public async Task J18_OpenDailyAttendanceAndPickTardy_ShowsTypeCountsAndGradeRows()
        {
            await using var app = await AppSession.StartOnDashboard();

            var screen = Opened(app.Run("tap ll_attendance"));
            // Loaded counts show one decimal place ("3.0"), while the counts shown when there is
            // no data or the load fails are a plain "0".
            Assert.Contains("absentCount [TextView] \"3.0\"", screen);
            Assert.Contains("tardyCount [TextView] \"2.0\"", screen);
            Assert.Contains("dismissCount [TextView] \"2.0\"", screen);
            Assert.Contains("otherCount [TextView] \"2.0\"", screen);
            Assert.Contains("tvListType [TextView] \"Absences List\"", screen);
            Assert.Contains("txt_gradeItemField [TextView] \"9\"", screen);
            // All three absences today are in grade 9, so there is a single grade row with 3.0.
            Assert.Contains("txt_StudentCount [TextView] \"3.0\"", screen);

            screen = Opened(app.Run("tap tardy"));
            Assert.Contains("tvListType [TextView] \"Tardy List\"", screen);
            // Today's two tardy students are in grade 10, so the tardy list has one grade-10 row
            // with 2.0.
            Assert.Contains("txt_gradeItemField [TextView] \"10\"", screen);
            Assert.Contains("txt_StudentCount [TextView] \"2.0\"", screen);
        }

        [Fact]
        public async Task J18_TypeWithNoneThatDay_ShowsNoDataAndZeroCounts()
        {
            await using var app = await AppSession.StartOnDashboard();
            app.Run("tap ll_attendance", "tap tardy", "tap calendar_holder");

            var screen = Opened(app.Run("date " + Yesterday));

            Assert.Contains("llNoData [LinearLayout]", screen);
            // When the chosen type has no rows, every count shows 0, even the absences, of which
            // yesterday has six.
            Assert.Contains("absentCount [TextView] \"0\"", screen);
            Assert.DoesNotContain("rvStuList", screen);
        }

        [Fact]
        public async Task J18_AttendanceFailsToLoad_ShowsRetryPanelAndZeroCounts_RetryLoadsTheTab()
        {
            await using var app = await AppSession.StartOnDashboard();

            // With the API unreachable, both taps still switch tabs, so the retry that follows
            // reloads the tardy tab rather than absences.
            var screen = Opened(app.Unreachable("tap ll_attendance", "tap tardy"));

            Assert.Contains("llReTry [LinearLayout]", screen);
            Assert.Contains("absentCount [TextView] \"0\"", screen);
            Assert.DoesNotContain("llMain", screen);

            screen = Opened(app.Run("tap llReTry"));
            Assert.Contains("tvListType [TextView] \"Tardy List\"", screen);
            Assert.DoesNotContain("llReTry", screen);
        }

        [Fact]
        public async Task J19_StepMonthsAndPickYesterday_ReloadsAttendanceForThatDay()
        {
            await using var app = await AppSession.StartOnDashboard();
            app.Run("tap ll_attendance", "tap calendar_holder");
            // Today's month is kept before stepping so the header can be checked after going back
            // and forward.
            var month = DateTime.Today.ToString("MMM yyyy");

            Assert.Contains("tvDateHeader [TextView] \"" + DateTime.Today.AddMonths(-1).ToString("MMM yyyy") + "\"", app.Run("tap ivLeftArrow"));
            Assert.Contains("tvDateHeader [TextView] \"" + month + "\"", app.Run("tap ivRightArrow"));
            var screen = Opened(app.Run("date " + Yesterday));

            var day = DateTime.Today.AddDays(-1);
            Assert.Contains("date [TextView] \"" + day.ToString("dd") + "\"", screen);
            Assert.Contains("day [TextView] \"" + day.ToString("dddd") + "\"", screen);
            Assert.DoesNotContain("calendarDisplay", screen);
            // Yesterday's six absences span grades 9 to 12, so each of the four grades gets a row.
            Assert.Contains("absentCount [TextView] \"6.0\"", screen);
            foreach (var grade in new[] { "9", "10", "11", "12" })
                Assert.Contains("txt_gradeItemField [TextView] \"" + grade + "\"", screen);

            screen = Opened(app.Run("tap calendar_holder", "tap tvTodayDate"));
            Assert.Contains("date [TextView] \"" + DateTime.Today.ToString("dd") + "\"", screen);
            Assert.Contains("absentCount [TextView] \"3.0\"", screen);

            screen = app.Run("tap calendar_holder", "tap tvDateHeader");
            Assert.DoesNotContain("crash:", screen);
            // Tapping the month header closes the calendar without picking a day.
            Assert.DoesNotContain("calendarDisplay", Opened(screen));

            // Stepping months and closing the calendar does not change the chosen day, so
            // switching tabs still shows today.
            screen = Opened(app.Run("tap calendar_holder", "tap ivLeftArrow", "tap tvDateHeader", "tap tardy", "tap absent"));
            Assert.Contains("date [TextView] \"" + DateTime.Today.ToString("dd") + "\"", screen);
            Assert.Contains("absentCount [TextView] \"3.0\"", screen);
        }

        [Fact]
        public async Task J20_TapGradeThenStudent_ListsThatTypeInTheGradeAndOpensProfile()
        {
            await using var app = await AppSession.StartOnDashboard();
            app.Run("tap ll_attendance");

            var screen = Opened(app.Run("tap txt_gradeItemField 1"));
            Assert.Contains("txtScreenTitle [TextView] \"Absence Details for 9\"", screen);
            // The details title and total take the type and count of the tab the grade was tapped
            // from.
            Assert.Contains("tvTotalWorkdays [TextView] \"3.0 Absences on " + DateTime.Today.ToString("MMM dd") + "\"", screen);
            Assert.Contains("lblName [TextView] \"Isaac Diaz\"", screen);
            Assert.Contains("lblId [TextView] \"#12005 | Absent Excused\"", screen);
            Assert.Contains("lblName [TextView] \"Sofia Turner\"", screen);

            screen = Opened(app.Run("tap lblName " + app.ItemNumber("lblName", "Sofia Turner")));
            Assert.Contains("profile_Name [TextView] \"Sofia Turner\"", screen);
            Assert.Contains("profile_APId [TextView] \"#12009\"", screen);
        }

        [Fact]
        public async Task J20_GradeOfTheDismissalTab_CountsDismissals()
        {
            await using var app = await AppSession.StartOnDashboard();
            app.Run("tap ll_attendance", "tap dismiss");

            var screen = Opened(app.Run("tap txt_gradeItemField 1"));

            // Opened from the dismissal tab, the same grade row counts dismissals instead of
            // absences.
            Assert.Contains("tvTotalWorkdays [TextView] \"2.0 Dismissals on " + DateTime.Today.ToString("MMM dd") + "\"", screen);
            Assert.Contains("lblId [TextView] \"#12007 | Early Dismissal\"", screen);
        }

        [Fact]
        public async Task J21_OpenDailyIncidentsAndAStudent_ShowsTheDaysIncidentsAndProfile()
        {
            await using var app = await AppSession.StartOnDashboard();

            // Today: incidents 9001 (2001, 2002) and 9009 (2007) are Tardiness, 9005 (2004) Cell Phone.
            var screen = Opened(app.Run("tap ll_incident"));
            // The count is 4 although there are three incidents: 9001 counts once for each of its
            // two students, and 9009 and 9005 count one each.
            Assert.Contains("txt_incident_count [TextView] \"4\"", screen);
            Assert.Contains("textView_infraction [TextView] \"Tardiness\"", screen);
            Assert.Contains("textView_infraction [TextView] \"Cell Phone\"", screen);
            Assert.Contains("lblName [TextView] \"Zoe Miller\"", screen);

            screen = Opened(app.Run("tap lblName " + app.ItemNumber("lblName", "Emma Ortiz")));
            Assert.Contains("profile_Name [TextView] \"Emma Ortiz\"", screen);
        }

        [Fact]
        public async Task J21_DayWithoutIncidents_ShowsNoData()
        {
            await using var app = await AppSession.StartOnDashboard();
            app.Run("tap ll_incident", "tap calendar_holder");

            var screen = Opened(app.Run("date " + Yesterday));

            Assert.Contains("llNoData [LinearLayout]", screen);
            Assert.DoesNotContain("textView_infraction", screen);
        }

        [Fact]
        public async Task J21_IncidentsFailToLoad_RetryLoadsThem()
        {
            await using var app = await AppSession.StartOnDashboard();

            // This screen spells the panel llRetry and retries from txt_retry, unlike llReTry on
            // attendance.
            Assert.Contains("llRetry [LinearLayout]", Opened(app.Unreachable("tap ll_incident")));
            var screen = Opened(app.Run("tap txt_retry"));

            Assert.DoesNotContain("llRetry", screen);
            Assert.Contains("txt_incident_count [TextView] \"4\"", screen);
        }

        [Fact]
        public async Task J22_GroupByGradeThenByGender_ShowsTotalsPerGroupAndSubGroup()
        {
            await using var app = await AppSession.StartOnDashboard();

            var screen = Opened(app.Run("tap llstudentTally"));
            // The tally counts all nine active students.
            Assert.Contains("textTotal [TextView] \"9\"", screen);
            Assert.Contains("TxtChildTitle [TextView] \"Baker\"", screen);

            app.Run("tap llGroupBy");
            screen = Opened(app.Run("tap name " + app.ItemNumber("name", "Grade Level")));
            Assert.Contains("txtGroupByValue [TextView] \"Grade Level\"", screen);
            // The expected text includes the newline and 12 spaces of the dump, so title and count
            // must stay adjacent siblings at this depth of the layout.
            Assert.Contains("TxtChildTitle [TextView] \"9\"\n            TxtChildCount [TextView] \"3\"", screen);
            Assert.Contains("TxtChildTitle [TextView] \"12\"\n            TxtChildCount [TextView] \"2\"", screen);

            app.Run("tap llThenBy");
            screen = Opened(app.Run("tap name " + app.ItemNumber("name", "Gender")));
            Assert.Contains("txtThenByValue [TextView] \"Gender\"", screen);
            Assert.Contains("lblGrp [TextView] \"9\"\n            lblCount [TextView] \"3\"", screen);
            // Then By splits each grade by gender. Here the grade header is lblGrp and the
            // sub-groups are lblName rows.
            Assert.Contains("lblName [TextView] \"Other\"\n            lblCount [TextView] \"1\"", screen);
        }

        [Fact]
        public async Task J22_ThenByBeforeGroupBy_AlertsToChooseGroupByFirst()
        {
            await using var app = await AppSession.StartOnDashboard();
            app.Run("tap llstudentTally");

            var screen = app.Run("tap llThenBy");

            // Then By needs a Group By, so choosing it first only raises the alert.
            Assert.Contains("[AlertDialog] \"Alert\"\n  \"Please choose a Group By field first.\"", screen);
        }

        [Fact]
        public async Task J23_TapTallyRowThenStudent_ListsThoseStudentsAndOpensProfile()
        {
            await using var app = await AppSession.StartOnDashboard();
            app.Run("tap llstudentTally", "tap llGroupBy");
            app.Run("tap name " + app.ItemNumber("name", "Grade Level"));

            var screen = Opened(app.Run("tap TxtChildTitle " + app.ItemNumber("TxtChildTitle", "9")));
            // Tally lists count whole students, with no ".0" as in the attendance counts.
            Assert.Contains("tvTotalWorkdays [TextView] \"3 student(s)\"", screen);
            Assert.Contains("lblName [TextView] \"Ethan Zimmer\"", screen);

            screen = Opened(app.Run("tap lblName " + app.ItemNumber("lblName", "Ethan Zimmer")));
            Assert.Contains("profile_Name [TextView] \"Ethan Zimmer\"", screen);
            Assert.Contains("profile_APId [TextView] \"#12005\"", screen);
        }

        [Fact]
        public async Task J23_TapSubGroupRow_ListsItsStudents()
        {
            await using var app = await AppSession.StartOnDashboard();
            app.Run("tap llstudentTally", "tap llGroupBy");
            app.Run("tap name " + app.ItemNumber("name", "Grade Level"), "tap llThenBy");
            app.Run("tap name " + app.ItemNumber("name", "Gender"));

            // The first sub-group of grade 9 is its one female student, 2009.
            var screen = Opened(app.Run("tap lblName 1"));

            Assert.Contains("tvTotalWorkdays [TextView] \"1 student(s)\"", screen);
            Assert.Contains("lblName [TextView] \"Sofia Turner\"", screen);
        }
    }
}
