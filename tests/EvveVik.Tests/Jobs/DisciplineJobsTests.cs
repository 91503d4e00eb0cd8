using System;
using System.Linq;
using System.Threading.Tasks;
using EvveVik.SchoolApi;
using Xunit;
using static EvveVik.Tests.Jobs.AppSession;

namespace EvveVik.Tests.Jobs
{
    /// <summary>The discipline tab of a student profile (J45–J51): Isaac Diaz (#12001, RHS), opened from a name search.</summary>
    public class DisciplineJobsTests
    {
        /// <summary>
        /// Data id of the student. The app shows student numbers in another form, so this value is
        /// used only to filter the test data.
        /// </summary>
        const int Isaac = 2001;

        /// <summary>Isaac's incidents on the History tab (official, within the default last 12 months), newest first.</summary>
        static IncidentRow[] History(int months = 12) =>
            Data.Incidents.Where(i => i.Official && i.StudentIds.Contains(Isaac) && DateTime.Today.AddDays(i.D) >= DateTime.Today.AddMonths(-months))
                .OrderByDescending(i => i.D).ToArray();

        /// <summary>Isaac's incidents on the Submittal tab (not yet official), newest first.</summary>
        static IncidentRow[] Submittal() =>
            Data.Incidents.Where(i => !i.Official && i.StudentIds.Contains(Isaac)).OrderByDescending(i => i.D).ToArray();

        /// <summary>
        /// First throws if the id is not in the common infractions. Rows are named after their
        /// first infraction only.
        /// </summary>
        static string InfractionName(int id) => Data.Common.Infractions.First(x => x.Id == id).Name;

        /// <summary>Signs in (two-factor code when asked), opens the school, finds the student (Isaac Diaz at RHS) and opens the Discipline tab.</summary>
        static async Task<AppSession> Discipline(string email = AppSession.Email, string password = AppSession.Password,
            string school = "Riverside High School", string first = "Isaac", string last = "Diaz")
        {
            var app = await AppSession.Start();
            app.SignIn(email, password);
            // Only some users are asked for a code, so the step depends on what the screen shows.
            if (Shows(app.Screen, "edt_code"))
                app.Run("type edt_code " + app.LastCode(email), "tap btn_verify");
            app.PickSchool(school);
            // The search is by first name only, so the row is then picked by full name. Tab 5 is
            // Discipline.
            app.Run("tap tv_Skip", "menu menu_searchstudent", "type edtFilterValue " + first, "tap searchBtn");
            app.Run("tap lblName " + app.ItemNumber("lblName", first + " " + last), "tab tabs 5");
            return app;
        }

        [Fact]
        public async Task J45_OpenDisciplineTab_ShowsPenaltiesAndIncidentsAndTheTappedIncidentsPreview()
        {
            await using var app = await Discipline();
            var screen = app.Screen;

            // Single also asserts that there is exactly one such element.
            Assert.StartsWith("Incident Summary", Texts(screen, "penaltytextview").Single());
            var penalty = Data.Students.First(s => s.Id == Isaac).Penalties[0];
            Assert.Equal(new[] { penalty.Description }, Texts(screen, "nameTxt"));
            Assert.Equal(penalty.Outstanding.ToString(), Texts(screen, "outstanding_tv").Single());
            // The history rows must match History() exactly, including newest-first order and the
            // 12-month window.
            Assert.Equal(History().Select(i => InfractionName(i.Infractions[0])), Texts(screen, "incident_name"));

            var second = History()[1];
            // Row 2 is History()[1], so the preview must show that incident's first infraction,
            // first action date and comments.
            screen = app.Run("tap main 2");
            Assert.StartsWith("IncidentPreviewActivity", screen);
            Assert.Equal(InfractionName(second.Infractions[0]), Texts(screen, "txtName")[0]);
            Assert.Equal(DateTime.Today.AddDays(second.Actions[0].D).ToString("MMM dd, yyyy"), Texts(screen, "txtDefaultDate").Single());
            Assert.Equal(second.Comments, Texts(screen, "txtComment").Single());
        }

        [Fact]
        public async Task J45_HistoryFailsThenRetry_ShowsTheRetryPanelThenTheIncidents()
        {
            await using var app = await Discipline();

            // The swipe refresh is the only step run with the API unreachable. btnRetry then loads
            // normally.
            var screen = app.Unreachable("refresh swipeRefresh");
            Assert.True(Shows(screen, "llRetry"));
            Assert.False(Shows(screen, "incident_name"));

            screen = app.Run("tap btnRetry");
            Assert.False(Shows(screen, "llRetry"));
            Assert.Equal(History().Length, Count(screen, "incident_name"));
        }

        [Fact]
        public async Task J45_UserWithoutDisciplineRights_SeesTheNoAccessMessage()
        {
            await using var app = await Discipline("sam.patel@riverside.example", "Admin4!", "Lakeview Middle School", "Caleb", "Reyes");

            Assert.Contains("\"You do not have permission to view discipline.\"", app.Screen);
            // Without the discipline right, the tabs, settings and add button are all hidden, not
            // just disabled.
            Assert.False(Shows(app.Screen, "tabLayout"));
            Assert.False(Shows(app.Screen, "imgSettings"));
            Assert.False(Shows(app.Screen, "txtAddNewIncident"));
        }

        [Fact]
        public async Task J46_OpenSubmittalTab_ShowsUnsubmittedWithSubmitAndRemoveAndOpensThePreview()
        {
            await using var app = await Discipline();

            var screen = app.Run("tab tabLayout 2");

            var rows = Submittal();
            Assert.Equal(rows.Select(i => InfractionName(i.Infractions[0])), Texts(screen, "txtIncidentName"));
            // Only unsubmitted rows get Submit and Remove. Submitted rows show txtSubmited
            // instead.
            Assert.Equal(rows.Count(i => !i.Submitted), Count(screen, "btnSubmit"));
            Assert.Equal(rows.Count(i => !i.Submitted), Count(screen, "btnRemove"));
            Assert.Equal(rows.Count(i => i.Submitted), Count(screen, "txtSubmited"));

            // Row 1 is the newest Submittal incident, rows[0].
            screen = app.Run("tap linear2 1");
            Assert.StartsWith("IncidentPreviewActivity", screen);
            Assert.Equal(rows[0].Comments, Texts(screen, "txtComment").Single());
        }

        [Fact]
        public async Task J46_ReadOnlyUser_SeesIncidentsWithoutAddSubmitOrRemove()
        {
            await using var app = await Discipline("jordan.lee@riverside.example", "Secure2!");

            var screen = app.Run("tab tabLayout 2");

            Assert.Equal(Submittal().Length, Count(screen, "txtIncidentName"));
            // The read-only user still sees every Submittal row but cannot add, submit or remove.
            Assert.False(Shows(screen, "txtAddNewIncident"));
            Assert.False(Shows(screen, "btnSubmit"));
            Assert.False(Shows(screen, "btnRemove"));
        }

        [Fact]
        public async Task J47_AddIncidentWithInfractionsPlaceStaffActionAndComment_PreviewThenSave_ShowsItInSubmittal()
        {
            await using var app = await Discipline();

            var day = DateTime.Today.AddDays(-5);
            var actionDay = DateTime.Today.AddDays(3);
            app.Run("tap txtAddNewIncident", "tap desc_text 2", "tap desc_text 4", "tap btn_popup_ok");
            // the infractions' action (Warning) comes selected; its date is the third date on the screen, after the two infraction rows
            app.Run("tap txtDate", "date " + day.ToString("yyyy-MM-dd"), "tap txtDefaultDate 3", "date " + actionDay.ToString("yyyy-MM-dd"));
            app.Run("tap btnAddPlace", "tap Text 3", "tap txtOk");
            // Typing "li" only matches once the search has run, hence the wait. It matches one
            // staff member.
            app.Run("tap btnAddStaff", "type edt_comment li", "wait");
            Assert.Equal(new[] { "Zimmer, Liam" }, Texts(app.Screen, "studentSearchName"));
            app.Run("tap studentSearchName 1", "tap txtOk", "tap btnAddAction", "tap Text 1", "tap txtOk", "type etComment Argued in class.");
            var screen = app.Run("tap tvTxt");

            Assert.StartsWith("IncidentPreviewActivity", screen);
            // The preview shows infraction descriptions, while the Submittal list joins infraction
            // names with ", ". The added action, Detention, comes before the preselected Warning.
            Assert.Equal(new[] { "Disrupting class", "Device use in class", "Detention", "Warning", "Hallway" }, Texts(screen, "txtName"));
            Assert.Equal(day.ToString("MMM dd, yyyy"), Texts(screen, "incidentDate").Single());
            // Detention keeps today's date and Warning carries actionDay, in the same order as the
            // action names.
            Assert.Equal(new[] { DateTime.Today.ToString("MMM dd, yyyy"), actionDay.ToString("MMM dd, yyyy") }, Texts(screen, "txtDefaultDate"));
            Assert.Equal("Zimmer, Liam", Texts(screen, "lblName").Single());
            Assert.Equal("Argued in class.", Texts(screen, "txtComment").Single());

            screen = app.Run("tap txtHeaderBackSave");
            Assert.StartsWith("HomeActivity", screen);
            Assert.Contains("Disruption, Cell Phone", Texts(screen, "txtIncidentName"));
            // The list shows the incident date as "MMM d", without the year or a leading zero.
            Assert.Contains(day.ToString("MMM d"), Texts(screen, "txtDate"));
            Assert.Equal(Submittal().Length + 1, Count(screen, "txtIncidentName"));
        }

        [Fact]
        public async Task J47_PreviewWithEveryInfractionRemoved_ShowsTheNoInfractionWarning()
        {
            await using var app = await Discipline();

            app.Run("tap txtAddNewIncident", "tap desc_text 2", "tap btn_popup_ok", "tap imgRemove 1");
            var screen = app.Run("tap tvTxt");

            // When adding, the last infraction can be removed. Only the preview then refuses, and
            // the screen stays on AddIncidentActivity.
            Assert.StartsWith("AddIncidentActivity", screen);
            Assert.Contains("\"Please select at least one infraction.\"", screen);
        }

        [Fact]
        public async Task J47_SixthInfraction_ShowsTheLimitMessage()
        {
            await using var app = await Discipline();

            var screen = app.Run("tap txtAddNewIncident", "tap desc_text 1", "tap desc_text 2", "tap desc_text 3", "tap desc_text 4", "tap desc_text 5", "tap desc_text 6");

            // Five infractions are allowed. The sixth tap only shows the message.
            Assert.Contains("\"You can select up to 5 infractions.\"", screen);
        }

        [Fact]
        public async Task J47_SaveFailsThenRetry_ShowsTheErrorThenSavesTheIncident()
        {
            await using var app = await Discipline();
            // desc_text 6 is Vandalism, which the list shows once the retried save goes through.
            app.Run("tap txtAddNewIncident", "tap desc_text 6", "tap btn_popup_ok", "tap tvTxt");

            var screen = app.Unreachable("tap txtHeaderBackSave");
            Assert.StartsWith("IncidentPreviewActivity", screen);
            // A failed save stays on the preview with the alert, and txtYes retries the save.
            Assert.Equal("Unable to add the incident. Please try again.", Texts(screen, "txtAlert").Single());

            screen = app.Run("tap txtYes");
            Assert.StartsWith("HomeActivity", screen);
            Assert.Contains("Vandalism", Texts(screen, "txtIncidentName"));
        }

        [Fact]
        public async Task J48_EditUnsubmittedIncident_AddInfractionRemovePlaceAndSave_ThePreviewShowsTheChanges()
        {
            await using var app = await Discipline();
            // This relies on the newest Submittal row being unsubmitted, because linear2 1 is the
            // row that gets edited.
            var incident = Submittal().First(i => !i.Submitted);

            app.Run("tab tabLayout 2", "tap linear2 1", "tap edtAddBtn");
            Assert.StartsWith("EditIncidentActivity", app.Screen);
            var actionDate = DateTime.Today.AddDays(incident.Actions[0].D).ToString("MMM dd, yyyy");
            Assert.Equal(actionDate, Texts(app.Screen, "txtDefaultDate").Single());
            // imgRemove 2 is the place row (the first one belongs to the infraction)
            app.Run("tap imgRemove 2", "tap btnAddInfraction", "tap desc_text 6", "tap txtOk", "type etComment Damaged a locker.");
            var screen = app.Run("tap tvTxt");

            Assert.StartsWith("HomeActivity", screen);
            Assert.Equal(InfractionName(incident.Infractions[0]) + ", Vandalism", Texts(screen, "txtIncidentName")[0]);
            // The refresh reloads from the server, so the preview shows what was stored, not what
            // the editor kept.
            screen = app.Run("refresh swipeRefreshLayout", "tap linear2 1");
            Assert.Equal(new[] { InfractionName(incident.Infractions[0]), "Vandalism" }, Texts(screen, "txtName").Take(2));
            Assert.Equal(actionDate, Texts(screen, "txtDefaultDate").Single());
            Assert.True(Shows(screen, "noPlaceLayout"));
            Assert.Equal("Damaged a locker.", Texts(screen, "txtComment").Single());
        }

        [Fact]
        public async Task J48_EditWhileTheActionListIsEmpty_KeepsTheIncidentsActions()
        {
            await using var app = await Discipline();
            var incident = Submittal().First(i => !i.Submitted);
            // The action list is emptied before the editor opens, so the editor loads with no
            // actions to choose from. Saving must still keep the incident's own action lines.
            app.ApiData.Common.Actions.Clear();

            app.Run("tab tabLayout 2", "tap linear2 1", "tap edtAddBtn", "type etComment Seen by the nurse.");
            Assert.StartsWith("HomeActivity", app.Run("tap tvTxt"));

            var stored = app.ApiData.Incidents.First(i => i.Id == incident.Id);
            Assert.Equal("Seen by the nurse.", stored.Comments);
            Assert.Equal(incident.Actions.Count, stored.ActionLines.Count);
        }

        [Fact]
        public async Task J48_SaveFailsThenRetry_ShowsTheErrorThenSavesTheChange()
        {
            await using var app = await Discipline();
            app.Run("tab tabLayout 2", "tap linear2 1", "tap edtAddBtn", "type etComment Seen by the nurse.");

            var screen = app.Unreachable("tap tvTxt");
            Assert.StartsWith("EditIncidentActivity", screen);
            Assert.Equal("Unable to save the incident. Please try again.", Texts(screen, "txtAlert").Single());

            screen = app.Run("tap txtYes", "tap linear2 1");
            Assert.Equal("Seen by the nurse.", Texts(screen, "txtComment").Single());
        }

        [Fact]
        public async Task J48_RemoveTheFirstInfraction_ShowsTheCannotRemoveMessage()
        {
            await using var app = await Discipline();

            var screen = app.Run("tab tabLayout 2", "tap linear2 1", "tap edtAddBtn", "tap imgRemove 1");

            // In the editor, unlike when adding, the first infraction is kept, and the preview
            // still shows its description first.
            Assert.Contains("\"The first infraction cannot be removed.\"", screen);
            var first = Data.Common.Infractions.First(x => x.Id == Submittal().First(i => !i.Submitted).Infractions[0]);
            Assert.Equal(first.Description, Texts(screen, "txtName")[0]);
        }

        [Fact]
        public async Task J48_BrowseToASubmittedIncident_TheEditButtonNoLongerOpensTheEditor()
        {
            await using var app = await Discipline();
            var rows = Submittal();
            // This needs an unsubmitted row before a submitted one. Otherwise the loop does not
            // run or the index is -1.
            var open = Array.FindIndex(rows, i => !i.Submitted);
            var submitted = Array.FindIndex(rows, i => i.Submitted);

            app.Run("tab tabLayout 2", "tap linear2 " + (open + 1));
            // One Next per row between them: with open 0 and submitted 2, it taps twice.
            for (int n = open; n < submitted; n++)
                app.Run("tap txtNext");
            var screen = app.Run("tap edtAddBtn");

            // For a submitted incident, the edit button leaves the preview in place.
            Assert.StartsWith("IncidentPreviewActivity", screen);
            Assert.Equal(rows[submitted].Comments, Texts(screen, "txtComment").Single());
            Assert.Equal(rows[submitted].Actions.Count, Count(screen, "txtDefaultDate"));
        }

        [Fact]
        public async Task J49_NextAndPreviousInThePreview_MoveThroughTheIncidents()
        {
            await using var app = await Discipline();
            var history = History();

            var screen = app.Run("tap main 1");
            Assert.Contains("txtPrevious [TextView] \"Previous\" disabled", screen);
            Assert.Equal(history[0].Comments, Texts(screen, "txtComment").Single());

            // Length - 1 taps reach the last incident. The later Previous needs at least two
            // history rows.
            for (int n = 1; n < history.Length; n++)
            {
                screen = app.Run("tap txtNext");
                Assert.Equal(history[n].Comments, Texts(screen, "txtComment").Single());
            }
            Assert.Contains("txtNext [TextView] \"Next\" disabled", screen);

            screen = app.Run("tap txtPrevious");
            Assert.Equal(history[history.Length - 2].Comments, Texts(screen, "txtComment").Single());
        }

        [Fact]
        public async Task J50_SubmitAnIncidentAfterConfirming_TheRowShowsSubmitted()
        {
            await using var app = await Discipline();
            var rows = Submittal();

            var screen = app.Run("tab tabLayout 2", "tap btnSubmit 1");
            // The confirm dialog reuses the contact_heading and contact_call ids.
            Assert.Equal("Submit this incident?", Texts(screen, "contact_heading").Single());
            screen = app.Run("tap contact_call");

            Assert.False(Shows(screen, "btnSubmit"));
            // Every row ends up submitted, so the data has exactly one unsubmitted row. The
            // refresh shows the server kept the submission.
            Assert.Equal(rows.Length, Count(screen, "txtSubmited"));
            screen = app.Run("refresh swipeRefreshLayout");
            Assert.Equal(rows.Length, Count(screen, "txtSubmited"));
        }

        [Fact]
        public async Task J50_RemoveAnIncidentAfterConfirming_TheRowIsGone()
        {
            await using var app = await Discipline();
            var rows = Submittal();

            var screen = app.Run("tab tabLayout 2", "tap btnRemove 1");
            Assert.Equal("Delete this incident?", Texts(screen, "contact_heading").Single());
            screen = app.Run("tap contact_call");

            Assert.Equal(rows.Length - 1, Count(screen, "txtIncidentName"));
            screen = app.Run("refresh swipeRefreshLayout");
            // After the refresh only the submitted rows remain, again because the data has one
            // unsubmitted row.
            Assert.Equal(rows.Where(i => i.Submitted).Select(i => InfractionName(i.Infractions[0])), Texts(screen, "txtIncidentName"));
        }

        [Fact]
        public async Task J50_SubmitFails_TheRowStaysUnsubmitted()
        {
            await using var app = await Discipline();
            var open = Submittal().Count(i => !i.Submitted);

            app.Run("tab tabLayout 2", "tap btnSubmit 1");
            var screen = app.Unreachable("tap contact_call");

            // A failed submit still closes the dialog but keeps every Submit button.
            Assert.False(Shows(screen, "contact_heading"));
            Assert.Equal(open, Count(screen, "btnSubmit"));
        }

        [Fact]
        public async Task J51_SetTheDisciplineRangeToLastThreeMonths_HistoryShowsOnlyThoseIncidents()
        {
            await using var app = await Discipline();
            Assert.Equal(History().Length, Count(app.Screen, "incident_name"));

            app.Run("tap imgSettings", "tap ll_item1");
            app.Run("tap txt_fieldname " + app.ItemNumber("txt_fieldname", "Last 3 months"), "tap back_arrow");
            Assert.Equal("Last 3 months", Texts(app.Screen, "tv_DateRange_val").Single());
            var screen = app.Run("tap ll_backButton");

            Assert.StartsWith("HomeActivity", screen);
            Assert.Equal(History(3).Select(i => InfractionName(i.Infractions[0])), Texts(screen, "incident_name"));
            // The three-month history must be strictly shorter, or the range change would prove
            // nothing.
            Assert.True(History(3).Length < History().Length);
        }
    }
}
