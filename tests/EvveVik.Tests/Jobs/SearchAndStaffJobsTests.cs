/*
 * Exercises the Search tab for students and staff, and the tabs of a staff profile, by scripting
 * an AppSession and looking for expected substrings in the screen dump. OpenSearch returns a
 * session on the Search tab. OpenStaff and PickField wrap the command sequences for opening a
 * staff result and for choosing a search field from the relFilter dialog. Expected counts and
 * names are fixed strings that depend on the school data described at the top of the class, so
 * changing that data means changing these assertions. Several tests chain searches with
 * headerBackButton, which returns to the search form with the earlier input still there.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xunit;

namespace EvveVik.Tests.Jobs
{
    public class SearchAndStaffJobsTests
    {
        // Riverside High School in data.json: active students Isaac Diaz (12001), Emma Ortiz (12002, born 2009-06-08),
        // Noah Garcia (12010) the one inactive; grades 9 and 10 hold five active students; staff whose first or last
        // name begins with N are Nolan Diaz and Caleb Nash; Caleb Nash teaches BIO-103 (Mon-Fri) and SPA-106 (Mon, Wed, Fri).

        /// <summary>Signs in, opens Riverside High School, skips the fingerprint offer and opens the Search tab.</summary>
        static async Task<AppSession> OpenSearch()
        {
            var app = await AppSession.StartOnDashboard();
            // This menu command moves the dashboard session to the Search tab, which opens on the
            // Students page.
            app.Run("menu menu_searchstudent");
            return app;
        }

        /// <summary>Searches the staff page for that name with the keyboard's action key and opens the first result.</summary>
        static string OpenStaff(AppSession app, string name) =>
            app.Run("tab search_TabLayout 2", "type edtFilterValue " + name, "enter edtFilterValue", "tap lblName 1");

        /// <summary>Picks the field with that name in the relFilter dialog.</summary>
        static string PickField(AppSession app, string field)
        {
            // relFilter opens the field list, and ItemNumber then finds the row for the requested
            // field so the pick does not depend on the list order.
            app.Run("tap relFilter");
            return app.Run("tap fieldName " + app.ItemNumber("fieldName", field));
        }

        [Fact]
        public async Task J24_SearchStudentsByName_ShowsTheMatchesAndTheirCount()
        {
            await using var app = await OpenSearch();
            // The match includes line breaks and indentation, so it checks that the Students tab
            // comes before the Staff tab inside the same TabLayout.
            Assert.Contains("search_TabLayout [TabLayout]\n        [TextView] \"Students\"\n        [TextView] \"Staff\"", app.Screen);

            // "Di" is matched against the start of a name, so of the students described above only
            // one is found.
            var screen = app.Run("type edtFilterValue Di", "tap searchBtn");

            Assert.Contains("searchResultCount [TextView] \"1 students found\"", screen);
            Assert.Contains("lblName [TextView] \"Isaac Diaz\"", screen);
            Assert.Contains("lblDesc [TextView] \"#12001\"", screen);
        }

        [Fact]
        public async Task J24_SearchWithTheKeyboard_NoMatch_ShowsNoStudentsFound()
        {
            await using var app = await OpenSearch();

            // The keyboard's action key starts the search just as searchBtn does.
            var screen = app.Run("type edtFilterValue Xyz", "enter edtFilterValue");

            Assert.Contains("tv_noresult [TextView] \"No students found\"", screen);
        }

        [Fact]
        public async Task J24_SearchWithAnEmptyField_ShowsPleaseFillAllFields()
        {
            await using var app = await OpenSearch();

            var screen = app.Run("tap searchBtn");

            Assert.Contains("[AlertDialog] \"Missing Fields\"\n  \"Please fill in all the search fields.\"", screen);
            // headerTitle belongs to the results page, so its absence shows that the search did
            // not run.
            Assert.DoesNotContain("headerTitle", screen);
        }

        [Fact]
        public async Task J25_SearchByGradeStatusAndBirthDate_SendsEachCriterion()
        {
            await using var app = await OpenSearch();

            PickField(app, "Grade Level");
            // The first two entries of the grade picker are chosen, and the filter field then
            // shows "2 Selected".
            app.Run("tap relFilterSpinner", "tap schoolName 1", "tap schoolName 2", "tap tv_ok");
            Assert.Contains("txtFilterValue [TextView] \"2 Selected\"", app.Screen);
            var screen = app.Run("tap searchBtn");
            Assert.Contains("searchResultCount [TextView] \"5 students found\"", screen);
            // The count of five and the missing inactive student together show that only active
            // students in the chosen grades came back.
            Assert.DoesNotContain("Noah Garcia", screen);

            app.Run("tap headerBackButton");
            PickField(app, "Status");
            // The status menu's inactive option turns the search around, so now only the inactive
            // student is found.
            screen = app.Run("tap txtFilterValue", "menu inactive", "tap searchBtn");
            Assert.Contains("searchResultCount [TextView] \"1 students found\"", screen);
            Assert.Contains("lblName [TextView] \"Noah Garcia\"", screen);

            app.Run("tap headerBackButton");
            PickField(app, "Grade Level");
            // Counting tv_lbl_title checks that reopening the grade picker after the earlier
            // searches shows exactly one picker title.
            Assert.Equal(1, AppSession.Count(app.Run("tap txtFilterValue"), "tv_lbl_title"));
            app.Run("tap tv_btn_cancel");
            PickField(app, "Birth Date");
            screen = app.Run("tap edtFilterValue", "date 2009-06-08");
            // The field shows the chosen date in the app's display format, while lblFilterValue on
            // the results page shows it as year-month-day.
            Assert.Contains("edtFilterValue [EditText] \"Jun 8, 2009\"", screen);
            screen = app.Run("tap searchBtn");
            Assert.Contains("searchResultCount [TextView] \"1 students found\"", screen);
            Assert.Contains("lblName [TextView] \"Emma Ortiz\"", screen);
            Assert.Contains("lblFilterValue [TextView] \"2009-06-08\"", screen);
        }

        [Fact]
        public async Task J25_SearchByBirthDateOnAFrenchPhone_SendsTheDate()
        {
            await using var app = await OpenSearch();
            // The culture is set for the test's thread and restored in finally, so a failed
            // assertion cannot leave French formatting in place for later tests.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                PickField(app, "Birth Date");
                var screen = app.Run("tap edtFilterValue", "date 2009-06-08", "tap searchBtn");
                // Finding the student under the French culture shows that the date sent to the
                // search does not follow the phone's culture.
                Assert.Contains("searchResultCount [TextView] \"1 students found\"", screen);
                Assert.Contains("lblName [TextView] \"Emma Ortiz\"", screen);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public async Task J25_SearchByGradeLevelWithNoGradeChosen_ShowsPleaseFillAllFields()
        {
            await using var app = await OpenSearch();
            PickField(app, "Grade Level");

            // Choosing Grade Level and picking no grade counts as an empty field, just like an
            // empty text box.
            var screen = app.Run("tap searchBtn");

            Assert.Contains("[AlertDialog] \"Missing Fields\"", screen);
            Assert.DoesNotContain("headerTitle", screen);
        }

        [Fact]
        public async Task J26_SearchStaffByName_ShowsTheStaffMatches()
        {
            await using var app = await OpenSearch();

            // "N" is matched against the start of either the first or the last name, which gives
            // two staff members.
            var screen = app.Run("tab search_TabLayout 2", "type edtFilterValue N", "tap searchBtn");

            Assert.Contains("searchResultCount [TextView] \"2 staff found\"", screen);
            Assert.Contains("lblName [TextView] \"Nolan Diaz\"", screen);
            Assert.Contains("lblName [TextView] \"Caleb Nash\"", screen);
        }

        [Fact]
        public async Task J27_BeginsWithThenContains_GiveDifferentMatches()
        {
            await using var app = await OpenSearch();

            var begins = app.Run("type edtFilterValue az", "tap searchBtn");
            app.Run("tap headerBackButton");
            // llContains switches the match mode and the typed "az" is kept, so the same text
            // finds no student as a prefix but one as a substring.
            var contains = app.Run("tap llContains", "tap searchBtn");

            Assert.Contains("No students found", begins);
            Assert.Contains("searchResultCount [TextView] \"1 students found\"", contains);
            Assert.Contains("lblName [TextView] \"Isaac Diaz\"", contains);
        }

        [Fact]
        public async Task J28_OpenAResultThenBack_ShowsTheProfileThenTheResults()
        {
            await using var app = await OpenSearch();
            app.Run("type edtFilterValue Di", "tap searchBtn");

            var profile = app.Run("tap lblName 1");
            Assert.Contains("profile_Name [TextView] \"Isaac Diaz\"", profile);
            Assert.Contains("profile_APId [TextView] \"#12001\"", profile);

            // llBack leaves the profile and returns to the same result list.
            var results = app.Run("tap llBack");
            Assert.DoesNotContain("profile_Name", results);
            Assert.Contains("searchResultCount [TextView] \"1 students found\"", results);
        }

        [Fact]
        public async Task J52_OpenAStaffProfile_ShowsItsTabsAndDemographics()
        {
            await using var app = await OpenSearch();

            var screen = OpenStaff(app, "Nolan");

            Assert.Contains("profile_Name [TextView] \"Nolan Diaz\"", screen);
            // The profile tabs must appear in this order, and Demographics is the one open at
            // first.
            Assert.Contains("tabs [TabLayout]\n      [TextView] \"Demographics\"\n      [TextView] \"Attendance\"\n      [TextView] \"Schedule\"", screen);
            Assert.Contains("rv_emergencyContact [RecyclerView]", screen);
            Assert.Contains("valueTxt [TextView] \"9515562005\"", screen);
            Assert.Contains("valueTxt [TextView] \"Assistant Principal\"", screen);
        }

        [Fact]
        public async Task J52_StaffProfileWithoutDatabaseRights_ShowsTheNoRightsView()
        {
            // sam.patel has no database rights at Lakeview Middle School; Ava Kim teaches there.
            await using var app = await AppSession.Start();
            const string email = "sam.patel@riverside.example";
            app.SignIn(email, "Admin4!");
            app.Run("type edt_code " + app.LastCode(email), "tap btn_verify");
            app.PickSchool("Lakeview Middle School");
            app.Run("tap tv_Skip", "menu menu_searchstudent");

            // The profile name still shows, but the no-rights view replaces the emergency contacts
            // and the demographic values.
            var screen = OpenStaff(app, "Ava");

            Assert.Contains("profile_Name [TextView] \"Ava Kim\"", screen);
            Assert.Contains("ll_noRightsView", screen);
            Assert.DoesNotContain("rv_emergencyContact", screen);
        }

        [Fact]
        public async Task J53_ChooseAnotherStaffDemographicField_ShowsItOnTheProfile()
        {
            await using var app = await OpenSearch();
            OpenStaff(app, "Nolan");
            // The first load goes through Unreachable and shows btn_retry. Retrying then loads
            // normally and shows 9 chosen demographic fields.
            Assert.True(AppSession.Shows(app.Unreachable("tap noTabVisibility"), "btn_retry"));
            Assert.Contains("lblSubTitle [TextView] \"9\"", app.Run("tap btn_retry"));

            app.Run("tap lblTitle 1");
            var fields = app.Run("tap txtName " + app.ItemNumber("txtName", "Gender"));
            // Adding Gender raises the selection to 10, and the profile then lists Gender with its
            // value.
            Assert.Contains("SelectedCount [TextView] \"10 Demographic Fields\"", fields);
            Assert.Contains("lblSubTitle [TextView] \"10\"", app.Run("back"));

            var profile = app.Run("back");
            Assert.Contains("nameTxt [TextView] \"Gender\"", profile);
            Assert.Contains("valueTxt [TextView] \"Male\"", profile);
        }

        [Fact]
        public async Task J53_SelectAllThenClearEveryField_KeepsTheLastWithAnAlert()
        {
            await using var app = await OpenSearch();
            OpenStaff(app, "Nolan");
            app.Run("tap noTabVisibility", "tap lblTitle 1");

            Assert.Contains("SelectedCount [TextView] \"All Demographic Fields\"", app.Run("tap btnSelectAll"));
            // After Select All, turning off the first 11 of the 12 fields leaves 1 selected.
            for (int n = 1; n <= 11; n++)
                app.Run("tap txtName " + n);
            Assert.Contains("SelectedCount [TextView] \"1 Demographic Fields\"", app.Screen);

            // Turning off the last field is refused with an alert, and the count stays at 1.
            var screen = app.Run("tap txtName 12");
            Assert.Contains("[AlertDialog] \"Filters\"\n  \"Please select at least one field.\"", screen);
            Assert.Contains("SelectedCount [TextView] \"1 Demographic Fields\"", screen);
        }

        [Fact]
        public async Task J54_StaffAttendanceWithCurrentMonthRange_ShowsThatRange()
        {
            await using var app = await OpenSearch();
            OpenStaff(app, "Nash");
            var screen = app.Run("tab tabs 2");
            // The default attendance range starts on the first of August; the year is left
            // unchecked so the test does not depend on it.
            Assert.Contains("history_date [TextView] \"From Aug 01, ", screen);
            Assert.Contains("txt_title_first [TextView] \"Sick Leave\"", screen);

            app.Run("tap edit", "tap ll_item1");
            app.Run("tap txt_fieldname " + app.ItemNumber("txt_fieldname", "Current Month"));
            Assert.Contains("tv_DateRange_val [TextView] \"Current Month\"", app.Run("back"));
            screen = app.Run("back");

            // The expected start is the first of the current month, formatted with the invariant
            // culture so the month abbreviation is in English whatever the machine culture.
            var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Assert.Contains("history_date [TextView] \"From " + first.ToString("MMM dd, yyyy", System.Globalization.CultureInfo.InvariantCulture), screen);
        }

        [Fact]
        public async Task J55_StaffScheduleByDayAndRotationSettings_ShowsThatDaysSections()
        {
            await using var app = await OpenSearch();
            OpenStaff(app, "Nash");
            var screen = app.Run("tab tabs 3");
            Assert.Contains("tvSelectedRotation [TextView] \"Rotation 1\"", screen);

            // The first rotation entry is chosen, and then Tue; "Tue *" marks the chosen day.
            app.Run("tap llRotation", "tap txtName 1");
            screen = app.Run("tap txtName " + app.ItemNumber("txtName", "Tue"));
            Assert.Contains("[TextView] \"Tue *\"", screen);
            Assert.Contains("subject [TextView] \"Biology\"", screen);
            // Only the biology course is listed for Tuesday, because the Spanish course meets only
            // on Monday, Wednesday and Friday.
            Assert.DoesNotContain("Spanish II", screen);

            app.Run("tap ivScheduleList", "tap lblTitle 1");
            app.Run("tap txtName " + app.ItemNumber("txtName", "A/B Days"));
            // Adding A/B Days gives the settings two rotation types, and after that the rotation
            // picker lists both Weekly and A/B Days.
            Assert.Contains("lblSubTitle [TextView] \"Total 2\"", app.Run("back"));
            app.Run("back");
            screen = app.Run("tap llRotation");
            Assert.Contains("txtName [TextView] \"Weekly\"", screen);
            Assert.Contains("txtName [TextView] \"A/B Days\"", screen);
        }
    }
}
