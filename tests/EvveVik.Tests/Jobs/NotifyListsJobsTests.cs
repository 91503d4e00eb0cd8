/*
 * Drives the app's Notify tab through scripted AppSession commands and checks each returned screen
 * dump against the seeded notification data. Notify and NotifyAs return a session already on the
 * tab. Each test then sends text commands such as "tap", "check" or "tab" and reads the screen
 * with Text, Texts, Shows and Count. Expected lists come from Seeded, which filters
 * Data.Notifications by school, district flag, kind letter and creator, so the assertions follow
 * the data file instead of fixed strings. Each test opens and disposes its own session with await
 * using.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using EvveVik.SchoolApi;
using Xunit;
using static EvveVik.Tests.Jobs.AppSession;

namespace EvveVik.Tests.Jobs
{
    /// <summary>
    /// The tests address rows by their position on screen or by the text ItemNumber finds, so
    /// reordering the seeded data changes which row a numbered tap hits.
    /// </summary>
    public class NotifyListsJobsTests
    {
        /// <summary>The seeded notifications of a kind (F, H, D) that Alex made at Riverside, newest first.</summary>
        static List<NotificationRow> Seeded(char kind, bool district = false) =>
            Data.Notifications.Where(n => n.School == "RHS" && n.District == district && n.Kind.Contains(kind) && n.CreatedBy == AppSession.Email)
                .OrderByDescending(n => n.D).ToList();

        /// <summary>Opens Riverside High School, skips the fingerprint prompt and opens the Notify tab.</summary>
        static async Task<AppSession> Notify()
        {
            var app = await StartOnDashboard();
            // The dashboard session is moved to Notify by this menu command, so callers get a
            // session already on the Notify tab.
            app.Run("menu menu_notification");
            return app;
        }

        /// <summary>Signs in a user with two-factor sign-in, opens the school and the Notify tab.</summary>
        static async Task<AppSession> NotifyAs(string email, string password, string schoolName)
        {
            var app = await AppSession.Start();
            app.SignIn(email, password);
            // LastCode is read only after SignIn, so it can return the code that this sign-in
            // produced for the same address.
            app.Run("type edt_code " + app.LastCode(email), "tap btn_verify");
            app.PickSchool(schoolName);
            // tv_Skip dismisses the fingerprint prompt before the menu command; the prompt is
            // skipped here just as StartOnDashboard skips it.
            app.Run("tap tv_Skip", "menu menu_notification");
            return app;
        }

        /// <summary>Whether the n-th (from 1) setting switch on the screen is on.</summary>
        static bool SwitchOn(string screen, int n) =>
            Regex.Matches(screen, "^\\s*notifysetting_switch \\[Switch\\](.*)$", RegexOptions.Multiline)[n - 1].Groups[1].Value.Contains("checked");

        [Fact]
        public async Task J56_OpenNotifyTab_ShowsTheTabsTheDistrictSwitchAndFavorites()
        {
            // await using disposes the session even when an assertion throws, so a failed test
            // does not leave it open.
            await using var app = await Notify();
            var screen = app.Screen;

            Assert.Contains("[TextView] \"Favorites\"", screen);
            Assert.Contains("[TextView] \"History\"", screen);
            Assert.Contains("[TextView] \"Drafts\"", screen);
            // A user with the notify right sees the district switch and the compose button, and
            // the permission panel llpermissions stays hidden.
            Assert.True(Shows(screen, "switch_districtmode"));
            Assert.True(Shows(screen, "btnCompare"));
            Assert.False(Shows(screen, "llpermissions"));
            // The whole sequence is compared, so both the count and the newest-first order of the
            // favorites must match Seeded('F').
            Assert.Equal(Seeded('F').Select(n => n.Name), Texts(screen, "txtName"));
        }

        [Fact]
        public async Task J56_UserWithoutNotifyRight_SeesThePermissionTexts()
        {
            // This account lacks the notify right at the school, so the tab shows only the
            // permission texts, with no compose button and no settings icon.
            await using var app = await NotifyAs("sam.patel@riverside.example", "Admin4!", "Riverside High School");
            var screen = app.Screen;

            Assert.Equal("Notifications Not Permitted", Text(screen, "tv_permission_heading"));
            Assert.Equal("Notifications from the app are not permitted.", Text(screen, "tv_permission_descr"));
            Assert.False(Shows(screen, "btnCompare"));
            Assert.False(Shows(screen, "img_settings"));
        }

        [Fact]
        public async Task J57_SwitchToDistrictMode_ShowsTheDistrictHeaderAndItsLists()
        {
            await using var app = await Notify();

            // "check" toggles the switch, so running it a second time returns to the school and
            // its lists.
            var screen = app.Run("check switch_districtmode");
            Assert.Equal("DISTRICT", Text(screen, "school_name"));
            // The district lists are the seeded rows with District set to true, with the same kind
            // and creator filter.
            Assert.Equal(Seeded('F', true).Select(n => n.Name), Texts(screen, "txtName"));

            screen = app.Run("check switch_districtmode");
            Assert.Equal("Riverside High School", Text(screen, "school_name"));
            Assert.Equal(Seeded('F').Select(n => n.Name), Texts(screen, "txtName"));
        }

        [Fact]
        public async Task J57_UserWithoutDistrictRight_SeesTheDistrictPermissionTexts()
        {
            await using var app = await NotifyAs("jordan.lee@riverside.example", "Secure2!", "Riverside High School");

            var screen = app.Run("check switch_districtmode");

            Assert.Equal("DISTRICT", Text(screen, "school_name"));
            Assert.Equal("Notifications Not Permitted", Text(screen, "tv_permission_heading"));
            // The district message names the school whose Code matches Data.District.BaseSchool,
            // not the school that was opened; Single throws if there is no match or more than one.
            var baseSchool = Data.Schools.Single(s => s.Code == Data.District.BaseSchool).Name;
            Assert.Equal("Your school " + baseSchool + " does not permit notifications from the app.", Text(screen, "tv_permission_descr"));
            Assert.False(Shows(screen, "btnCompare"));

            // Leaving for the dashboard and coming back, then toggling the switch off and on, must
            // both keep the denied state and keep compose hidden.
            screen = app.Run("menu menu_dashboard", "menu menu_notification");
            Assert.Equal("Notifications Not Permitted", Text(screen, "tv_permission_heading"));
            screen = app.Run("check switch_districtmode", "check switch_districtmode");
            Assert.Equal("Notifications Not Permitted", Text(screen, "tv_permission_heading"));
            Assert.False(Shows(screen, "btnCompare"));
        }

        [Fact]
        public async Task J57_DistrictLookupFails_TheNextVisitAsksAgain()
        {
            await using var app = await NotifyAs("jordan.lee@riverside.example", "Secure2!", "Riverside High School");
            // The switch is toggled through Unreachable, which makes the district lookup fail;
            // "button positive" then answers the dialog that follows.
            app.Unreachable("check switch_districtmode");

            var screen = app.Run("button positive", "menu menu_dashboard", "menu menu_notification");
            // After the failed lookup, the next visit is still in district mode and repeats the
            // lookup, which this time returns the permission denial.
            Assert.Equal("DISTRICT", Text(screen, "school_name"));
            Assert.Equal("Notifications Not Permitted", Text(screen, "tv_permission_heading"));
            Assert.False(Shows(screen, "btnCompare"));
        }

        [Fact]
        public async Task J58_ViewHistoryAndDrafts_ListsThemNewestFirst()
        {
            await using var app = await Notify();

            // History rows are labelled by Recipients, not by Name, and only the Drafts tab shows
            // deleteInfo.
            var screen = app.Run("tab tabCompareColumn 2");
            Assert.Equal(Seeded('H').Select(n => n.Recipients), Texts(screen, "notiName"));
            Assert.False(Shows(screen, "deleteInfo"));

            // The Drafts list is pulled to refresh before it is read, and the test then expects it
            // in the same newest-first order as Seeded('D').
            screen = app.Run("tab tabCompareColumn 3", "refresh swiperefresh");
            Assert.Equal(Seeded('D').Select(n => n.Recipients), Texts(screen, "notiName"));
            Assert.True(Shows(screen, "deleteInfo"));
        }

        [Fact]
        public async Task J58_DistrictWithoutDrafts_ShowsNoDrafts()
        {
            await using var app = await Notify();

            var screen = app.Run("check switch_districtmode", "tab tabCompareColumn 3");

            // This check proves that the data has no district drafts, so the "No Drafts" text must
            // come from empty data and not from a failed load.
            Assert.Empty(Seeded('D', true));
            Assert.Equal("No Drafts", Text(screen, "noData"));
            Assert.False(Shows(screen, "recyclerView"));
        }

        [Fact]
        public async Task J59_TapFavoriteAndHistoryItem_OpensTheSummaryPrefilled()
        {
            await using var app = await Notify();
            // Single throws unless exactly one seeded notification has that name, which keeps the
            // expected texts unambiguous.
            var favorite = Data.Notifications.Single(n => n.Name == "Snow Day");
            var history = Data.Notifications.Single(n => n.Name == "Early Dismissal");

            // ItemNumber finds the row that shows that text, so the tap does not depend on the
            // list order.
            var screen = app.Run("tap txtName " + app.ItemNumber("txtName", favorite.Name));
            Assert.StartsWith("NotifySummaryActivity", screen);
            Assert.Equal(favorite.Text, Text(screen, "tv_textmessagelist"));
            Assert.Equal(favorite.Subject, Text(screen, "tv_email_subject"));
            Assert.Equal(favorite.Recipients, Text(screen, "tv_sendtolist"));

            // This step goes through compose as far as the individual staff step, backs out three
            // times and opens History, so the history item is tapped after a compose visit.
            app.Run("back", "tap btnCompare", "check switch_msg", "type edit_message Snow day", "tap textNext", "tap layout_individualstaff", "back", "back", "back", "tab tabCompareColumn 2");
            screen = app.Run("tap notiName " + app.ItemNumber("notiName", history.Recipients));
            Assert.StartsWith("NotifySummaryActivity", screen);
            Assert.Equal(history.Text, Text(screen, "tv_textmessagelist"));
            Assert.Equal("Grades", Text(screen, "tv_sendtoHeading"));
            Assert.Equal(history.Recipients, Text(screen, "tv_sendtolist"));
            Assert.Equal(history.Voice, Text(screen, "tv_voicemesage_id"));
            // The recording's file name is found by comparing each RecordingId, as a string, with
            // the Voice value stored on the notification.
            Assert.Equal(Data.Common.Recordings.Single(r => r.RecordingId.ToString() == history.Voice).FileName, Text(screen, "tv_voicemessagerecordinglist"));

            // The resend is listed on History at once, as a send from compose is.
            screen = app.Run("tap tv_send", "swipe swipeToSend", "tap tv_Backtohome");
            Assert.Equal(Seeded('H').Count + 1, Count(screen, "notiName"));
        }

        [Fact]
        public async Task J60_TapDraftWithARecording_OpensComposePrefilled()
        {
            await using var app = await Notify();
            // First picks the newest draft that has a recording and throws if the seeded drafts
            // have none.
            var draft = Seeded('D').First(n => n.Voice != null);

            app.Run("tab tabCompareColumn 3");
            var screen = app.Run("tap notiName " + app.ItemNumber("notiName", draft.Recipients));

            Assert.StartsWith("NotifyNewActivity", screen);
            Assert.Contains("switch_msg [SwitchCompat] checked", screen);
            Assert.Equal(draft.Text, Text(screen, "edit_message"));
            // noOfMsg shows the character count, so a 24-character draft text must show "24".
            Assert.Equal(draft.Text.Length.ToString(), Text(screen, "noOfMsg"));
            Assert.True(Shows(screen, "voicetick"));
            Assert.Equal(draft.Voice, Text(screen, "selectedItemId"));
            Assert.Equal(Data.Common.Recordings.Single(r => r.RecordingId.ToString() == draft.Voice).FileName, Text(screen, "selectedItemTitle"));
        }

        [Fact]
        public async Task J61_LongPressAndDeleteFavoriteAndDraft_RemovesThem()
        {
            await using var app = await Notify();
            var favorites = Seeded('F').Select(n => n.Name).ToList();

            // A long press on the first favorite, which is the newest one, reveals its delete
            // button.
            var screen = app.Run("longtap txtName 1");
            Assert.True(Shows(screen, "rl_delete"));
            screen = app.Run("tap rl_delete 1", "refresh swiperefresh");
            // After the delete and a refresh, the list must equal the seeded favorites without the
            // newest one.
            Assert.Equal(favorites.Skip(1), Texts(screen, "txtName"));

            // Drafts use the same long-press and delete flow through deleteLayout, and the
            // refreshed list must lose only the newest draft.
            screen = app.Run("tab tabCompareColumn 3", "longtap notiName 1", "tap deleteLayout 1", "refresh swiperefresh");
            Assert.Equal(Seeded('D').Skip(1).Select(n => n.Recipients), Texts(screen, "notiName"));
        }

        [Fact]
        public async Task J62_ChangeDeliverySetting_IsKeptOnTheNextVisit()
        {
            await using var app = await Notify();
            // NotifySettings rows are read by column index: column 1 is compared with "Contact"
            // and column 2 with "E-Mail". The number of matches limits how many item labels are
            // compared below.
            var contactEmails = Data.Common.NotifySettings.Where(r => (string)r[1] == "Contact" && (string)r[2] == "E-Mail").ToList();

            var screen = app.Run("tap img_settings", "tab tabs 2");
            Assert.StartsWith("NotifySettingsActivity", screen);
            Assert.Equal(new[] { "Text", "E-Mail", "Voice" }, Texts(screen, "notify_setting_category_name"));
            // Skip(1) passes over the first item label on the E-Mail tab before the contact e-mail
            // labels are compared.
            Assert.Equal(new[] { "Primary e-mail", "Alternate e-mail" }, Texts(screen, "tv_notifysetting_item").Skip(1).Take(contactEmails.Count));
            Assert.False(SwitchOn(screen, 3));

            // The third switch is turned on and the settings screen is left, so the second visit
            // shows whether the change was stored.
            app.Run("check notifysetting_switch 3", "back");
            screen = app.Run("tap img_settings", "tab tabs 2");
            Assert.True(SwitchOn(screen, 3));
        }

        [Fact]
        public async Task J62_InDistrictMode_TheDistrictSettingIsKept()
        {
            await using var app = await Notify();

            // In district mode the settings screen is opened without switching tabs, and the third
            // switch starts off.
            var screen = app.Run("check switch_districtmode", "tap img_settings");
            Assert.StartsWith("NotifySettingsActivity", screen);
            Assert.False(SwitchOn(screen, 3));

            app.Run("check notifysetting_switch 3", "back");
            screen = app.Run("tap img_settings");
            Assert.True(SwitchOn(screen, 3));

            // After leaving district mode, the school's own third switch is still off, so the
            // district change must be stored apart from the school setting.
            screen = app.Run("back", "check switch_districtmode", "tap img_settings");
            Assert.False(SwitchOn(screen, 3));
        }

        [Fact]
        public async Task J62_TurningOffTheLastChannel_IsRefusedWithAWarning()
        {
            await using var app = await Notify();

            // The first switch gives only the "nothing happens" response.
            var screen = app.Run("tap img_settings", "check notifysetting_switch 1");
            Assert.Contains("nothing happens", screen);

            screen = app.Run("check notifysetting_switch 4");
            Assert.Contains("\"At least one phone channel must stay on for voice messages.\"", screen);
            // The fourth switch is refused with a voice-channel warning and stays on.
            Assert.True(SwitchOn(screen, 4));

            // The dialog is dismissed and the E-Mail tab gets the same rule: its second switch is
            // refused and stays on.
            screen = app.Run("button positive", "tab tabs 2", "check notifysetting_switch 2");
            Assert.Contains("\"At least one e-mail channel must stay on.\"", screen);
            Assert.True(SwitchOn(screen, 2));
        }

        [Fact]
        public async Task J63_NewNotificationSavedAsDraft_RefreshesTheDraftsTab()
        {
            await using var app = await Notify();

            var screen = app.Run("tap btnCompare");
            Assert.StartsWith("NotifyNewActivity", screen);

            // Cancelling compose after typing a text saves it as a draft and returns to
            // HomeActivity, and the Drafts tab then lists it first.
            screen = app.Run("check switch_msg", "type edit_message Buses are running late.", "tap imgCancel", "tab tabCompareColumn 3");
            Assert.StartsWith("HomeActivity", screen);
            // For this draft the notiName row shows the typed message, which is the newest entry
            // and therefore at index 0.
            Assert.Equal("Buses are running late.", Texts(screen, "notiName")[0]);
        }
    }
}
