using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Widget;
using Xunit;

namespace EvveVik.Tests.Jobs
{
    /// <summary>The student profile (J29–J44): opened from a name search for Isaac Diaz (#12001, RHS).</summary>
    public class StudentJobsTests
    {
        /// <summary>Opens the dashboard of the school, searches the name and taps the first result.</summary>
        static string OpenStudent(AppSession app, string name = "Diaz")
        {
            // OpenSchool comes first, so the search always runs on the school that call opens. The
            // returned text is the screen after the first result is tapped.
            app.OpenSchool();
            // lblName without a number taps the first result, so the name must match the wanted
            // student first.
            return app.Run("tap tv_Skip", "menu menu_searchstudent", "type edtFilterValue " + name, "tap searchBtn", "tap lblName");
        }

        /// <summary>The texts shown under that id, in screen order.</summary>
        static List<string> Texts(string screen, string id) => screen.Split('\n').Select(l => l.TrimStart())
            .Where(l => l.StartsWith(id + " [")).Select(l => l.Contains('"') ? l.Substring(l.IndexOf('"') + 1, l.IndexOf('"', l.IndexOf('"') + 1) - l.IndexOf('"') - 1) : "").ToList();

        /// <summary>The titles of the tabs under that tab layout.</summary>
        static List<string> Tabs(string screen, string id)
        {
            var lines = screen.Split('\n').ToList();
            // FindIndex gives -1 when the layout is absent, and lines[-1] then throws instead of
            // returning an empty list.
            var at = lines.FindIndex(l => l.TrimStart().StartsWith(id + " [TabLayout]"));
            // Only the indent is measured; any line indented deeper than the layout belongs to it,
            // whatever view it is.
            var indent = lines[at].Length - lines[at].TrimStart().Length;
            // The first line at the same or a shallower indent ends the tabs. With no quote,
            // IndexOf gives -1, so the whole line is kept. Trailing '*' and spaces are dropped, so
            // only the title is compared.
            return lines.Skip(at + 1).TakeWhile(l => l.Length - l.TrimStart().Length > indent)
                .Select(l => l.Substring(l.IndexOf('"') + 1).TrimEnd('"').TrimEnd(' ', '*')).ToList();
        }

        /// <summary>
        /// Reads the live view on the top activity, so call it only after the step that shows it. A
        /// view of another type throws InvalidCastException.
        /// </summary>
        static ImageView Image(string id) => (ImageView)StandIn.Screen.Find(StandIn.Device.TopActivity, id);

        [Fact]
        public async Task J29_OpenAStudentFromSearch_ShowsNameIdPhotoAndTabs()
        {
            // await using ends the session even when an assertion fails.
            await using var app = await AppSession.Start();

            var screen = OpenStudent(app);

            Assert.Contains("profile_Name [TextView] \"Isaac Diaz\"", screen);
            Assert.Contains("profile_APId [TextView] \"#12001\"", screen);
            Assert.NotNull(Image("profile_Img").ImageBitmap);
            // Two tab layouts: "tabs" switches the profile sections, "sliding_tabs" the
            // Student/Contacts pages.
            Assert.Equal(new[] { "Demographics", "Attendance", "Grades", "Schedule", "Discipline" }, Tabs(screen, "tabs"));
            Assert.Equal(new[] { "Student", "Contacts" }, Tabs(screen, "sliding_tabs"));
            // Tab numbers count from 1: 2 is Attendance, 3 Grades, 4 Schedule, matching the titles
            // above.
            Assert.Contains("edit [ImageView]", app.Run("tab tabs 2"));
            Assert.Contains("llGradesAverage", app.Run("tab tabs 3"));
            Assert.Contains("llRotation", app.Run("tab tabs 4"));
            // Back returns to the search results, which still hold the single match.
            Assert.Contains("searchResultCount [TextView] \"1 students found\"", app.Run("tap llBack"));
        }

        [Fact]
        public async Task J30_TapThePhoto_ShowsItFullSizeUntilClosed()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);

            var screen = app.Run("tap profile_Img");

            Assert.Contains("image_close [TextView]", screen);
            Assert.NotNull(Image("image").ImageBitmap);
            // The close view must be gone once the full-size image is closed.
            Assert.DoesNotContain("image_close", app.Run("tap image_close"));
        }

        [Fact]
        public async Task J31_OpenDemographics_ShowsTheChosenStudentFields()
        {
            await using var app = await AppSession.Start();

            var screen = OpenStudent(app);

            Assert.Equal(new[] { "Address", "Home Phone", "Student E-Mail", "Birth Date", "Gender", "Grade Level", "Home Room" }, Texts(screen, "nameTxt"));
            // "\\n" is a backslash and an n in the dumped text, not a line break, so the address
            // stays one Texts entry.
            Assert.Equal(new[] { "801 Oak Ct\\nRiverside, CA 92501", "9515602001", "isaac.diaz@students.rhs.example", "2010-01-01", "Male", "9", "H10" }, Texts(screen, "valueTxt"));
            // A refresh must reload the same values, in the same order.
            Assert.Equal(Texts(screen, "valueTxt"), Texts(app.Run("refresh swiperefresh"), "valueTxt"));
        }

        [Fact]
        public async Task J31_NoDatabaseOrAttendanceRights_ShowsTheNoRightsViews()
        {
            await using var app = await AppSession.Start();
            // A different user whose school lacks the rights; the verification code is read back
            // from the session.
            app.SignIn("sam.patel@riverside.example", "Admin4!");
            app.Run("type edt_code " + app.LastCode("sam.patel@riverside.example"), "tap btn_verify");
            app.PickSchool("Lakeview Middle School");

            // OpenStudent is not used because it would call OpenSchool first, and this session has
            // already picked its school.
            var screen = app.Run("tap tv_Skip", "menu menu_searchstudent", "type edtFilterValue Reyes", "tap searchBtn", "tap lblName");

            Assert.Contains("profile_Name [TextView] \"Caleb Reyes\"", screen);
            // Without database rights the contact list is replaced by the no-rights view.
            Assert.Contains("ll_noRightsView", screen);
            Assert.DoesNotContain("el_studentContactList", screen);
            screen = app.Run("tab tabs 2");
            Assert.Contains("permissionLayout", screen);
            Assert.DoesNotContain("absences_count", screen);
        }

        [Fact]
        public async Task J31_RefreshWithoutNetwork_ShowsNoData()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            string screen;
            // The finally restores the network even when Run throws. Otherwise later steps on the
            // shared device stay offline.
            try
            {
                StandIn.Device.NetworkConnected = false;
                screen = app.Run("refresh swiperefresh");
            }
            finally
            {
                StandIn.Device.NetworkConnected = true;
            }

            Assert.Contains("ll_nodataview", screen);
        }

        [Fact]
        public async Task J32_OpenContacts_ShowsEachContactWithItsFields()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);

            var screen = app.Run("tab sliding_tabs 2");

            var values = Texts(screen, "tv_value");
            // Thirteen values: the mother has an address, two phones and one e-mail (6); the
            // father has three phones and two e-mails (7).
            Assert.Equal(new[] { "Olivia Diaz", "Mother", "801 Oak Ct\\nRiverside, CA 92501", "9515575001", "9515585001", "olivia.diaz1@mail.example",
                "Lucas Diaz", "Father", "9515575002", "9515585002", "9515595002", "lucas.diaz2@mail.example", "lucas2@work.example" }, values);
            Assert.Contains("Office Phone", Texts(screen, "tv_name"));
        }

        [Fact]
        public async Task J33_TapTheRowIcons_HandsTheValueToMapSmsDialerAndMail()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);

            // The trailing number picks the nth view with that id, not the nth row.
            Assert.Contains("intent: android.intent.action.VIEW geo:0,0?q=801 Oak Ct", app.Run("tap im_icon_2 1"));
            Assert.Contains("intent: android.intent.action.VIEW smsto:9515602001", app.Run("tap im_icon_1 1"));
            Assert.Contains("intent: android.intent.action.DIAL tel:9515602001", app.Run("tap im_icon_2 2"));
            Assert.Contains("intent: android.intent.action.SEND {android.intent.extra.EMAIL=[isaac.diaz@students.rhs.example]}", app.Run("tap im_icon_2 3"));
            app.Run("tab sliding_tabs 2");
            Assert.Contains("intent: android.intent.action.DIAL tel:9515575001", app.Run("tap ic_demo 2"));
            Assert.Contains("intent: android.intent.action.VIEW smsto:9515575001", app.Run("tap ic_message 1"));
            Assert.Contains("intent: android.intent.action.SEND {android.intent.extra.EMAIL=[olivia.diaz1@mail.example]}", app.Run("tap ic_demo 4"));
        }

        [Fact]
        public async Task J34_UntickAStudentFieldAndAContactField_TheyLeaveDemographicsAndContacts()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);

            var screen = app.Run("tap noTabVisibility");
            Assert.Equal(new[] { "Student Demographic Fields", "Contact Relationships", "Contact Fields" }, Texts(screen, "text_field_1"));
            Assert.Equal(new[] { "10 Selected", "All Selected", "9 Selected" }, Texts(screen, "selectedValue"));
            screen = app.Run("tap text_field_1 1");
            Assert.Equal("Student Demographic Fields", Texts(screen, "statustextview")[0]);
            // ItemNumber finds the row by its text, so the test does not depend on the list order.
            screen = app.Run("tap textView_name " + app.ItemNumber("textView_name", "Home Phone"));
            Assert.Equal("9 Selected", Texts(screen, "textCount")[0]);
            screen = app.Run("back", "tap text_field_1 3");
            Assert.Equal("Contact Fields", Texts(screen, "statustextview")[0]);
            app.Run("tap textView_name " + app.ItemNumber("textView_name", "Office Phone"));
            screen = app.Run("back");
            // One field unticked in each list: 10 becomes 9 and 9 becomes 8. Relationships stay
            // "All Selected".
            Assert.Equal(new[] { "9 Selected", "All Selected", "8 Selected" }, Texts(screen, "selectedValue"));

            screen = app.Run("back");
            Assert.DoesNotContain("Home Phone", Texts(screen, "nameTxt"));
            Assert.Contains("Student E-Mail", Texts(screen, "nameTxt"));
            screen = app.Run("tab sliding_tabs 2");
            Assert.DoesNotContain("Office Phone", Texts(screen, "tv_name"));
            Assert.Contains("Mobile", Texts(screen, "tv_name"));
        }

        [Fact]
        public async Task J34_KeepOnlyOneRelationship_ContactsShowNoneAndTheLastCannotBeUnticked()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            var screen = app.Run("tap noTabVisibility", "tap text_field_1 2");
            var names = Texts(screen, "textView_name");
            // Every relationship but Aunt is unticked, leaving exactly one.
            foreach (var name in names.Where(n => n != "Aunt"))
                app.Run("tap textView_name " + app.ItemNumber("textView_name", name));

            // Unticking the last one is refused, so the count stays at 1.
            screen = app.Run("tap textView_name " + app.ItemNumber("textView_name", "Aunt"));

            // Substring from the dialog so the message must come from it. With no dialog, IndexOf
            // is -1 and Substring throws.
            Assert.Contains("\"Please select at least one field.\"", screen.Substring(screen.IndexOf("[AlertDialog]")));
            Assert.Equal("1 Selected", Texts(screen, "textCount")[0]);
            screen = app.Run("button positive", "back", "back", "tab sliding_tabs 2");
            // The student's only contacts are a mother and a father, so keeping only Aunt leaves
            // nothing to show.
            Assert.Contains("ll_nodataview", screen);
            Assert.Empty(Texts(screen, "tv_value"));
        }

        [Fact]
        public async Task J35_OpenAttendance_ShowsTheYearsCountsAndHistory()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);

            var screen = app.Run("tab tabs 2");

            var today = DateTime.Today;
            // The year starts on 1 August. For example, on 10 March 2025 it starts 1 August 2024;
            // on 20 September 2025 it starts 1 August 2025.
            var from = new DateTime(today.Month >= 8 ? today.Year : today.Year - 1, 8, 1);
            // Attendance records sit at these day offsets from today. Only those on or after the
            // year start count. For example, on 20 August, -26 and -47 fall before 1 August,
            // leaving 0, -1 and -4.
            var shown = new[] { 0, -1, -4, -26, -47 }.Where(d => today.AddDays(d) >= from).ToList();
            Assert.Contains($"history_date [TextView] \"From {from:MMM dd, yyyy} to {today:MMM dd, yyyy}\"", screen);
            // -4 is the tardy and -47 the "other" record; all the rest are absences. Counts are
            // shown with ".0".
            Assert.Equal(shown.Count(d => d != -4 && d != -47) + ".0", Texts(screen, "absences_count")[0]);
            Assert.Equal(shown.Count(d => d == -4) + ".0", Texts(screen, "tardies_count")[0]);
            Assert.Equal(shown.Count(d => d == -47) + ".0", Texts(screen, "others_count")[0]);
            Assert.Equal(shown.Count, Texts(screen, "txt_title_first").Count);
            // Today's record is listed first.
            Assert.Equal("Absent Excused", Texts(screen, "txt_title_first")[0]);
            Assert.Contains("txt_attComments [TextView] \"Parent called\"", screen);
        }

        [Fact]
        public async Task J36_ChooseLastThreeMonths_AttendanceShowsThatRange()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            app.Run("tab tabs 2", "tap edit", "tap ll_item1");
            Assert.Equal(new[] { "Current Year", "Current Month", "Last 2 Months", "Last 3 Months", "Pick a Range" }, Texts(app.Screen, "txt_fieldname"));

            // Item 4 is "Last 3 Months" in the list asserted above.
            app.Run("tap txt_fieldname 4");
            var screen = app.Run("back");
            Assert.Contains("tv_DateRange_val [TextView] \"Last 3 Months\"", screen);
            screen = app.Run("back");

            var today = DateTime.Today;
            Assert.Contains($"history_date [TextView] \"From {today.AddMonths(-3):MMM dd, yyyy} to {today:MMM dd, yyyy}\"", screen);
            // Only the last three months count, with no Entry rows while the entry switch is off.
            Assert.Equal(new[] { "3.0", "1.0", "0.0", "1.0" }, new[] { "absences_count", "tardies_count", "dismissals_count", "others_count" }.Select(id => Texts(screen, id)[0]));
            Assert.DoesNotContain("Entry", Texts(screen, "txt_title_first"));
        }

        [Fact]
        public async Task J36_PickARangeAndShowEntryStatus_AttendanceShowsBoth()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            var today = DateTime.Today;
            var from = today.AddDays(-120);

            // The range ends two days ago, so the records at 0 and -1 drop out. Of the seeded
            // offsets, -4, -26 and -47 remain: one tardy, one absence, one other.
            app.Run("tab tabs 2", "tap edit", "tap ll_item1", "tap txt_fieldname 5", "tap txtFromDate", $"date {from:yyyy-MM-dd}", "tap txtToDate", $"date {today.AddDays(-2):yyyy-MM-dd}");
            var screen = app.Run("back");
            Assert.Contains($"tv_DateRange_val [TextView] \"{from:MMM dd, yyyy} - {today.AddDays(-2):MMM dd, yyyy}\"", screen);
            // Turning the switch on adds the Entry row to the history below.
            Assert.Contains("sw_entry [Switch] checked", app.Run("check sw_entry"));
            screen = app.Run("back");

            Assert.Contains($"history_date [TextView] \"From {from:MMM dd, yyyy} to {today.AddDays(-2):MMM dd, yyyy}\"", screen);
            Assert.Equal(new[] { "1.0", "1.0", "0.0", "1.0" }, new[] { "absences_count", "tardies_count", "dismissals_count", "others_count" }.Select(id => Texts(screen, id)[0]));
            Assert.Equal(new[] { "Tardy Excused", "Absent Excused", "School Activity", "Entry" }, Texts(screen, "txt_title_first"));
        }

        [Fact]
        public async Task J36_SaveFailsWhenTheServerIsGone_TheSwitchReverts()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            app.Run("tab tabs 2", "tap edit");
            // The newline right after "[Switch]" means no "checked" marker, so the failed save
            // left the switch off.
            var screen = app.Unreachable("check sw_entry");

            Assert.Contains("sw_entry [Switch]\n", screen);
            Assert.Contains("[AlertDialog]", screen);

            // Reopening the editor while the server is unreachable must not leave it in a state
            // that crashes the next toggle.
            app.Run("tap txtNo", "back");
            app.Unreachable("tap edit");
            screen = app.Run("tap txtNo", "check sw_entry");
            Assert.DoesNotContain("crash:", screen);
            Assert.Contains("sw_entry [Switch]\n", screen);
        }

        [Fact]
        public async Task J37_OpenGrades_ShowsEachCourseWithItsTwoMarkingPeriods()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);

            var screen = app.Run("tab tabs 3");

            Assert.Equal(new[] { "Algebra I", "Biology", "English 9", "Honors Chemistry", "Spanish II", "World History" }, Texts(screen, "txtSubjectName"));
            Assert.Equal(new[] { "A", "A", "C", "B+", "B", "A-" }, Texts(screen, "firstgradeid"));
            Assert.Equal(new[] { "A", "A-", "A", "B", "B-", "B+" }, Texts(screen, "secondgradeid"));
            Assert.All(Texts(screen, "firstmp"), mp => Assert.Equal("Q1", mp));
            Assert.Contains("txtComment [TextView] \"C1 Works well with others.\"", screen);
        }

        [Fact]
        public async Task J37_StudentWithNoCourses_GradesAndScheduleShowNoData()
        {
            await using var app = await AppSession.Start();
            app.SignIn();
            app.PickSchool("Oak Valley Academy");
            // This school asks for its own password before the dashboard.
            app.Run("type et_popup_pass Oakvalley2!", "tap tv_login", "tap tv_Skip", "menu menu_searchstudent", "type edtFilterValue Hughes", "tap searchBtn", "tap lblName");

            var screen = app.Run("tab tabs 3");

            Assert.Contains("profile_Name [TextView] \"Chloe Hughes\"", screen);
            Assert.Contains("llNoData", screen);
            Assert.Empty(Texts(screen, "txtSubjectName"));
            screen = app.Run("tab tabs 4");
            Assert.Contains("llNodata", screen);
            // With no courses there are no day tabs.
            Assert.DoesNotContain("tabLayout [TabLayout]", screen);
        }

        [Fact]
        public async Task J38_TapGpaOverview_ShowsAdjustedAndSimpleGpa()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            app.Run("tab tabs 3");

            var screen = app.Run("tap llGradesAverage");

            var dialog = screen.Substring(screen.IndexOf("[AlertDialog]"));
            Assert.Equal(new[] { "Adjusted Quality Points", "Adjusted Weight", "Adjusted GPA", "Simple Quality Points", "Simple Weight", "Simple GPA" }, Texts(dialog, "txtMPName").Take(6));
            // Each GPA is its points over the weight: 11.34 / 3.50 = 3.24 and 10.84 / 3.50 =
            // 3.097, shown as 3.10.
            Assert.Equal(new[] { "11.34", "3.50", "3.24", "10.84", "3.50", "3.10" }, Texts(dialog, "txtMPValue").Take(6));
            // Cancel closes the dialog, so no marking-period names remain.
            Assert.DoesNotContain("txtMPName", app.Run("tap txt_cancle"));
        }

        [Fact]
        public async Task J39_TapACourse_ShowsItsMarkingPeriodsAttendanceAndComments()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            app.Run("tab tabs 3");

            var screen = app.Run("tap txtSubjectName " + app.ItemNumber("txtSubjectName", "English 9"));

            Assert.Contains("tvSection [TextView] \"ENG-101\"", screen);
            Assert.Equal(new[] { "Q1", "Q2", "Q3", "Q4" }, Texts(screen, "term_grade_id_name"));
            Assert.Equal(new[] { "C", "A", "A", "A-" }, Texts(screen, "course_term_grade_id"));
            Assert.Equal(new[] { "Absent Excused", "Absent Unexcused", "Tardy Excused", "School Activity", "C1", "C2" }, Texts(screen, "lblGradesPostvalue"));
            Assert.Equal(new[] { "2", "1", "1", "1", "Works well with others.", "Steady progress this term." }, Texts(screen, "lblGradesValue"));
        }

        [Fact]
        public async Task J40_TapAMarkingPeriod_ShowsItsSkills()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            app.Run("tab tabs 3", "tap txtSubjectName 1");

            var screen = app.Run("tap course_term_grade_id 1");

            Assert.Contains("tvNavigationTitle [TextView] \"Marking Period Grades\"", screen);
            Assert.Equal(new[] { "Q1", "Q2", "Q3", "Q4" }, Texts(screen, "tv_mp_name"));
            Assert.Equal(new[] { "Participation", "Homework", "Effort", "Collaboration" }, Texts(screen, "lblStudentName"));
            // Empty entries are lblCourseName views without quoted text; exactly four must have
            // one.
            Assert.Equal(4, Texts(screen, "lblCourseName").Count(x => x.Length > 0));
        }

        [Fact]
        public async Task J41_ChooseGrade1MpAndCourseOrder_GradesShowThem()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            var screen = app.Run("tab tabs 3", "tap edit");
            Assert.Equal(new[] { "Grade 1 MP", "Grade 2 MP", "Comments", "Course order" }, Texts(screen, "lblTitle"));

            app.Run("tap lblTitle 1");
            // Only Grade 1 MP changes to Q3. Grade 2 MP and Comments keep Q2 and C1.
            app.Run("tap txtName " + app.ItemNumber("txtName", "Q3"), "back", "tap lblTitle 4");
            app.Run("tap txtName " + app.ItemNumber("txtName", "Course Name - Descending"));
            screen = app.Run("back");
            Assert.Equal(new[] { "Q3", "Q2", "C1", "Course Name - Descending" }, Texts(screen, "lblSubTitle"));
            screen = app.Run("back");

            // Descending order reverses the A–Z list from J37.
            Assert.Equal(new[] { "World History", "Spanish II", "Honors Chemistry", "English 9", "Biology", "Algebra I" }, Texts(screen, "txtSubjectName"));
            Assert.All(Texts(screen, "firstmp"), mp => Assert.Equal("Q3", mp));
            Assert.Equal(new[] { "B", "C+", "B-", "A", "B+", "A-" }, Texts(screen, "firstgradeid"));
        }

        [Fact]
        public async Task J41_UntickTheOnlyCommentPeriod_IsRefused()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            app.Run("tab tabs 3", "tap edit", "tap lblTitle 3");

            var screen = app.Run("tap txtName " + app.ItemNumber("txtName", "C1"));

            Assert.Contains("\"Please select at least one marking period.\"", screen.Substring(screen.IndexOf("[AlertDialog]")));
            // After the refusal, C1 is still the chosen comment period.
            Assert.Contains("lblSubTitle [TextView] \"C1\"", app.Run("button positive", "back"));
        }

        [Fact]
        public async Task J42_OpenSchedule_ShowsTheDaysPeriods()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);

            var screen = app.Run("tab tabs 4");

            Assert.Contains("tvSelectedRotation [TextView] \"Rotation 1\"", screen);
            Assert.Equal(new[] { "Mon", "Tue", "Wed", "Thu", "Fri" }, Tabs(screen, "tabLayout"));
            // Day tabs count from 1: Monday has six periods, Tuesday three.
            screen = app.Run("tab tabLayout 1");
            Assert.Equal(new[] { "English 9", "Algebra I", "Biology", "World History", "Honors Chemistry", "Spanish II" }, Texts(screen, "subject"));
            Assert.Equal("Room 100", Texts(screen, "roomNumber")[0]);
            screen = app.Run("tab tabLayout 2");
            Assert.Equal(new[] { "English 9", "Biology", "Honors Chemistry" }, Texts(screen, "subject"));
        }

        [Fact]
        public async Task J43_PickTheABRotationAndDayB_TheScheduleReloads()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            var screen = app.Run("tab tabs 4", "tap llRotation");
            Assert.Equal(new[] { "Weekly", "A/B Days" }, Texts(screen, "txtName"));

            screen = app.Run("tap txtName 2");
            // "USE DEFAULT" comes first, so Day B is item 3.
            Assert.Equal(new[] { "USE DEFAULT", "Day A", "Day B" }, Texts(screen, "txtName"));
            screen = app.Run("tap txtName 3");

            Assert.Contains("tvSelectedRotation [TextView] \"Rotation 2\"", screen);
            Assert.Equal(new[] { "Algebra I", "World History", "Spanish II" }, Texts(screen, "subject"));
        }

        [Fact]
        public async Task J44_KeepOneRotationAndChooseSemester_TheScheduleShowsThem()
        {
            await using var app = await AppSession.Start();
            OpenStudent(app);
            var screen = app.Run("tab tabs 4", "tap ivScheduleList");
            Assert.Equal(new[] { "Academic Rotation", "Section" }, Texts(screen, "lblTitle"));
            Assert.Equal(new[] { "Total 2", "Full Year" }, Texts(screen, "lblSubTitle"));

            app.Run("tap lblTitle 1");
            app.Run("tap txtName " + app.ItemNumber("txtName", "Weekly"));
            // Weekly is already unticked, so unticking A/B Days would leave none and is refused.
            screen = app.Run("tap txtName " + app.ItemNumber("txtName", "A/B Days"));
            Assert.Contains("\"Please select at least one rotation.\"", screen);
            app.Run("button positive", "back", "tap lblTitle 2");
            app.Run("tap txtName " + app.ItemNumber("txtName", "Semester"));
            screen = app.Run("back");
            // One rotation is left, and the section is now Semester.
            Assert.Equal(new[] { "Total 1", "Semester" }, Texts(screen, "lblSubTitle"));
            screen = app.Run("back");

            Assert.Contains("tvSelectedRotation [TextView] \"Rotation 2\"", screen);
            Assert.Equal(new[] { "English 9", "Biology", "Honors Chemistry" }, Texts(app.Run("tab tabLayout 1"), "subject"));
            Assert.Equal(new[] { "Algebra I", "World History" }, Texts(app.Run("tab tabLayout 2"), "subject"));
        }
    }
}
