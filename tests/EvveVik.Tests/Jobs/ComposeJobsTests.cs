/*
 * Drives the compose flow of the Notify screens by passing text commands to AppSession.Run and
 * checking the screen text it returns: message types and their checks, attachments, voice
 * recordings, drafts, district school choice, recipient groups and sending. Compose and SendTo
 * chain the shared setup steps, so each test starts on the compose or send-to screen of its own
 * session, which await using disposes at the end. Summary reads back the JSON that the summary
 * screen stores under the "summary" preference key, so tests can check the payload that is sent
 * and not only the labels. Some tests change app.ApiData in the middle of a flow to see how the
 * app reacts to the server's new answer.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvveVik.Entity;
using Newtonsoft.Json;
using Xunit;
using static EvveVik.Tests.Jobs.AppSession;

namespace EvveVik.Tests.Jobs
{
    public class ComposeJobsTests
    {
        /// <summary>Opens the school, skips the fingerprint prompt, opens Notify and starts composing.</summary>
        static async Task<AppSession> Compose(string schoolName = "Riverside High School")
        {
            // The school name picks the school whose settings the compose screen uses. The
            // caller-ID test passes Lakeview Middle School, and the other callers keep Riverside
            // High School.
            var app = await StartOnDashboard(schoolName);
            // btnCompare on the Notify tab opens the compose screen. That screen is
            // NotifyNewActivity, which the recording test checks on its way back.
            app.Run("menu menu_notification", "tap btnCompare");
            return app;
        }

        /// <summary>Composes a text message and goes on to the send-to screen.</summary>
        static async Task<AppSession> SendTo(string text = "School closes at noon")
        {
            var app = await Compose();
            // Only the text channel is switched on, so the send-to screen reached here carries a
            // text message alone. Tests that need other channels start from Compose instead.
            app.Run("check switch_msg", "type edit_message " + text, "tap textNext");
            return app;
        }

        /// <summary>
        /// This is a plain substring check, so it also matches text inside longer labels. On
        /// failure it reports the missing text together with the whole screen.
        /// </summary>
        static void Shows(string text, string screen) => Assert.True(screen.Contains(text), "not shown: " + text + "\n" + screen);

        /// <summary>The notification the summary screen sends, as the app keeps it in its preferences.</summary>
        static NotificationDetails Summary() =>
            JsonConvert.DeserializeObject<NotificationDetails>(Preferences.GetString("summary", ""));

        /// <summary>
        /// Walks the compose Next checks in the order the app reports them. Each error alert is
        /// dismissed with the positive button before the missing field is filled, so the next Next
        /// shows the next check.
        /// </summary>
        [Fact]
        public async Task J64_WriteTextEmailAndVoice_EachChecksItsFieldsThenNextOpensSendTo()
        {
            await using var app = await Compose();

            Shows("Please select at least one way to send.", app.Run("tap textNext"));
            app.Run("button positive", "check switch_msg");
            Shows("Please enter a text message.", app.Run("tap textNext"));
            app.Run("button positive", "type edit_message Hello parents", "check switch_email");
            // Switching on e-mail adds its own checks after the text channel passes: first the
            // subject, then the body.
            Shows("Please enter an e-mail subject.", app.Run("tap textNext"));
            app.Run("button positive", "type edit_subject Closure");
            Shows("Please enter an e-mail message.", app.Run("tap textNext"));
            // edit_mesage is the e-mail body field, which the sent list later shows as the title.
            app.Run("button positive", "type edit_mesage The school closes at noon.", "check switch_voice");
            Shows("Please enter the voice message text.", app.Run("tap textNext"));
            // Checking switch_textvoice moves the voice message from typed text to a recording, so
            // Next now asks for a recording instead of text.
            app.Run("button positive", "check switch_textvoice");
            Shows("Please select a recording.", app.Run("tap textNext"));
            // Checking switch_textvoice a second time returns voice to typed text, and filling it
            // clears the last check.
            app.Run("button positive", "check switch_textvoice", "type edit_textvoice School closes at noon");

            var screen = app.Run("tap textNext");

            IsOn("NotifySendToActivity", screen);
            Shows("txt_stud [TextView] \"Students\"", screen);

            // Back returns to compose with the fields kept. Switching voice and text off leaves
            // e-mail as the only channel, and edit_emailname fills the sender name before Next.
            app.Run("back", "check switch_voice", "tap rl_msg", "check switch_msg", "tap rl_email", "type edit_emailname Riverside High Office", "tap textNext");
            screen = app.Run("tap layout_staff", "tap tv_send", "swipe swipeToSend", "tap tv_Backtohome", "tab tabCompareColumn 2");
            // With e-mail as the only channel, the sent list on tab 2 titles the notification by
            // its e-mail body.
            Shows("notiName [TextView] \"The school closes at noon.\"", screen);
        }
    

        [Fact]
        public async Task J64_VoiceAtASchoolWithoutCallerId_ShowsTheAlertAndStaysOff()
        {
            // Lakeview Middle School is the school the test expects to have no caller ID.
            await using var app = await Compose("Lakeview Middle School");

            var screen = app.Run("check switch_voice");

            Shows("[AlertDialog] \"Unavailable\"", screen);
            Shows("Voice messages are unavailable because no caller ID is set.", screen);
            // The newline right after the view type means no " checked" flag follows, so the
            // switch stayed off.
            Shows("switch_voice [SwitchCompat]\n", screen);
            // The positive button closes the alert and no other dialog takes its place.
            Assert.DoesNotContain("[AlertDialog]", app.Run("button positive"));
        }

        [Fact]
        public async Task J65_AttachFiles_ListsThemRefusesTheSameNameAndTheSizeOver10MB()
        {
            // A temporary folder holds three real files so the picker gets real paths and sizes.
            var folder = Directory.CreateTempSubdirectory("evvevik-attach-").FullName;
            var small = Path.Combine(folder, "agenda.pdf");
            var big = Path.Combine(folder, "photos.zip");
            var notes = Path.Combine(folder, "notes.txt");
            // 2048 bytes show as 2.0 KB (2048 / 1024).
            File.WriteAllBytes(small, new byte[2048]);
            File.WriteAllText(notes, "Bring a pen.");
            // 11 * 1024 * 1024 = 11,534,336 bytes, which is more than the 10 MB limit named in the
            // test.
            File.WriteAllBytes(big, new byte[11 * 1024 * 1024]);
            await using var app = await Compose();
            app.Run("check switch_email", "tap notify_attach", "tap new_file_attach");

            var screen = app.Run("pick " + small);
            Shows("file_name [TextView] \"agenda.pdf (2.0 KB)\"", screen);
            Shows("textTotalSize [TextView] \"Total size: 2.0 KB\"", screen);
            // Picking the same path again is refused by its name, and the list keeps one
            // agenda.pdf.
            screen = app.Run("tap new_file_attach", "pick " + small);
            Shows("agenda.pdf is already attached.", screen);
            app.Run("button positive", "tap new_file_attach", "pick " + big);
            // The size limit is checked when OK is tapped and not when the file is picked: the 11
            // MB file is listed first, and OK then refuses the total of about 11 MB plus 2 KB.
            Shows("The attachments are larger than the allowed size.", app.Run("tap dialog_file_ok"));
            // file_delete 2 removes the second row, photos.zip.
            screen = app.Run("button positive", "tap file_delete 2");
            Assert.DoesNotContain("photos.zip", screen);
            screen = app.Run("tap dialog_file_ok");
            // With only agenda.pdf left, OK closes the dialog, and textTotalSize, which sits on
            // the dialog, is gone.
            Assert.DoesNotContain("textTotalSize", screen);

            // Reopening the dialog keeps agenda.pdf, and notes.txt is added after it. E-mail needs
            // a subject and a body before Next.
            app.Run("tap notify_attach", "tap new_file_attach", "pick " + notes, "tap dialog_file_ok", "type edit_subject Agenda", "type edit_mesage The agenda is attached.", "tap textNext", "tap layout_staff");
            app.Run("tap tv_send", "swipe swipeToSend", "tap tv_Backtohome", "tab tabCompareColumn 2", "tap notiName 1");
            // The sent attachments must be the Base64 bytes of agenda.pdf and notes.txt in the
            // order they were picked, with photos.zip absent.
            Assert.Equal(new[] { small, notes }.Select(f => Convert.ToBase64String(File.ReadAllBytes(f))), Summary().NotificationDetailsEmailDto.AttachmentDto.Select(a => a.Attachment));
        }
    

        [Fact]
        public async Task J66_PickAVoiceRecording_ItsNameShowsOnCompose()
        {
            await using var app = await Compose();
            app.Run("check switch_voice", "check switch_textvoice");

            // The select-voice row opens the list of recordings.
            var screen = app.Run("tap rl_selectvoice");
            IsOn("RecordingListActivity", screen);
            // The list must show exactly three recordings for this school.
            Assert.Equal(3, Count(screen, "tv_recordingname"));
            Shows("tv_used [TextView] \"--\"", screen);

            // ItemNumber finds the row by its recording name, so the test does not depend on list
            // order.
            screen = app.Run("tap ll_recordings " + app.ItemNumber("tv_recordingname", "Early Dismissal"));
            IsOn("NotifyNewActivity", screen);
            Shows("selectedItemTitle [TextView] \"Early Dismissal\"", screen);
            // Once a recording is chosen, compose shows its title in place of the select row.
            Assert.DoesNotContain("rl_selectvoice", screen);
        }

        [Fact]
        public async Task J66_SchoolWithoutRecordings_ShowsNoRecordings()
        {
            const string email = "sam.patel@riverside.example";
            await using var app = await AppSession.Start();
            // This user must enter the code last issued to the e-mail address before the school
            // list opens.
            app.SignIn(email, "Admin4!");
            app.Run("type edt_code " + app.LastCode(email), "tap btn_verify");
            app.PickSchool("Riverside Elementary School");
            // Riverside Elementary School needs its own password in the popup before the dashboard
            // and Notify open.
            app.Run("type et_popup_pass Elementary5!", "tap tv_login", "tap tv_Skip", "menu menu_notification", "tap btnCompare");

            var screen = app.Run("check switch_voice", "check switch_textvoice", "tap rl_selectvoice");

            IsOn("RecordingListActivity", screen);
            // NodataLayout replaces the list when the school has no recordings.
            Shows("NodataLayout [LinearLayout]", screen);
            Assert.DoesNotContain("tv_recordingname", screen);
        }

        [Fact]
        public async Task J67_CallTheRecordingLine_HandsTheNumberToTheDialer()
        {
            await using var app = await Compose();
            app.Run("check switch_voice", "check switch_textvoice");

            // The dial button on compose hands the number to the dialer as a DIAL intent without
            // placing the call.
            Shows("intent: android.intent.action.DIAL tel:800-555-0100", app.Run("tap calldialer"));
            app.Run("tap rl_selectvoice");
            // The recording list offers the same number through layout_voicecall.
            Shows("intent: android.intent.action.DIAL tel:800-555-0100", app.Run("tap layout_voicecall"));
        }

        [Fact]
        public async Task J68_LeaveComposeWithAMessage_SavesADraftAndThenUpdatesThatDraft()
        {
            await using var app = await Compose();

            // Leaving compose with imgCancel while text is typed saves a draft. Tab 3 lists
            // drafts, and the refresh reloads that list.
            var screen = app.Run("check switch_msg", "type edit_message Buses run late", "tap imgCancel", "tab tabCompareColumn 3", "refresh swiperefresh");
            IsOn("HomeActivity", screen);
            Shows("notiName [TextView] \"Buses run late\"", screen);
            // The draft count taken here is the baseline for the update check below.
            var drafts = Count(screen, "notiName");

            // Opening the first draft refills compose. Editing it and pressing back saves it
            // again.
            screen = app.Run("tap notiName 1", "type edit_message Buses run very late", "back", "tab tabCompareColumn 3", "refresh swiperefresh");
            Shows("notiName [TextView] \"Buses run very late\"", screen);
            Assert.DoesNotContain("\"Buses run late\"", screen);
            // Both an unchanged count and the old text gone show that the draft was updated in
            // place, not added again.
            Assert.Equal(drafts, Count(screen, "notiName"));
        }
    

        /// <summary>Opens Notify in district mode from the school and composes a text message up to the school list.</summary>
        static string DistrictSchools(AppSession app)
        {
            // tv_Skip comes first, so the caller must leave the app on the prompt shown after a
            // school opens. District mode must be on before btnCompare so that Next goes to the
            // school list.
            app.Run("tap tv_Skip", "menu menu_notification", "check switch_districtmode", "tap btnCompare");
            // Returns the screen that Next from compose opens, which in district mode is
            // NotifySchoolSelectActivity.
            return app.Run("check switch_msg", "type edit_message District closure", "tap textNext");
        }

        [Fact]
        public async Task J69_ChooseDistrictSchools_AllOrEachThenNextOpensSendTo()
        {
            await using var app = await AppSession.Start();
            app.OpenSchool();

            var screen = DistrictSchools(app);
            IsOn("NotifySchoolSelectActivity", screen);
            // The district list must hold two schools.
            Assert.Equal(2, Count(screen, "schoolName"));
            Shows("Please select a school.", app.Run("tap TV_NectBtn"));
            // schools_Option selects every school.
            Shows("schools_Active [TextView] \"All Schools\"", app.Run("button positive", "tap schools_Option"));
            // Tapping one school after All Schools removes it, so the count drops from 2 to 1.
            Shows("schools_Active [TextView] \"1 Schools\"", app.Run("tap gradeItemArea1 " + app.ItemNumber("schoolName", "Lakeview Middle School")));

            screen = app.Run("tap TV_NectBtn");
            IsOn("NotifySendToActivity", screen);
            // In district mode the send-to screen shows no grade-level row.
            Assert.DoesNotContain("layout_grade", screen);
        }

        [Fact]
        public async Task J70_SignInToADistrictSchool_WithItsPasswordSelectsIt()
        {
            const string email = "sam.patel@riverside.example";
            await using var app = await AppSession.Start();
            app.SignIn(email, "Admin4!");
            app.Run("type edt_code " + app.LastCode(email), "tap btn_verify");
            // Signed in at Lakeview, this user has not yet signed in to Riverside Elementary, so
            // that school needs its password.
            app.PickSchool("Lakeview Middle School");

            var screen = DistrictSchools(app);
            Shows("\"Sign in to a school before you can select it.\"", screen);
            // The second school row opens the sign-in popup instead of being selected.
            screen = app.Run("tap gradeItemArea2");
            Shows("tv_info [TextView] \"Sign in to Riverside Elementary School with your password.\"", screen);
            // An empty password is checked before the server is asked, and the popup stays open
            // with the message.
            Shows("tv_errorMessage [TextView] \"Password cannot be empty\"", app.Run("tap tv_login"));
            Shows("tv_errorMessage [TextView] \"Invalid password for Riverside Elementary School.\"", app.Run("type et_Psd Wrong1!", "tap tv_login"));

            screen = app.Run("type et_Psd Elementary5!", "tap tv_login");
            // A correct password closes the popup, clears the notice and selects the school in one
            // step.
            Assert.DoesNotContain("tv_info", screen);
            Assert.DoesNotContain("Sign in to a school before", screen);
            Shows("schools_Active [TextView] \"1 Schools\"", screen);
            IsOn("NotifySendToActivity", app.Run("tap TV_NectBtn"));
        }
    

        [Fact]
        public async Task J71_ChooseRecipientGroup_EachRowOpensItsScreen()
        {
            await using var app = await SendTo();

            IsOn("ContactAndRelationActivity", app.Run("tap layout_stud"));
            // The include-students row opens the same contacts screen as the students row.
            IsOn("ContactAndRelationActivity", app.Run("back", "tap layout_includeStudents"));
            IsOn("GradeLevelActivity", app.Run("back", "tap layout_grade"));
            IsOn("IndividualStudentActivity", app.Run("back", "tap layout_individualstud"));
            IsOn("IndividualStaffActivity", app.Run("back", "tap layout_individualstaff"));
            // ll_out 1 picks the first staff member. The two backs return to send-to, and All
            // Staff is chosen instead.
            var screen = app.Run("tap ll_out 1", "tap btn_next", "back", "back", "tap layout_staff");
            IsOn("NotifySummaryActivity", screen);
            Shows("tv_sendtolist [TextView] \"All Staff\"", screen);
            // Choosing All Staff drops the staff member picked before, so the summary carries no
            // individual recipients.
            Assert.Null(Summary().NotificationRecipientsIndividualDto);
        }

        [Fact]
        public async Task J72_ChooseGradeLevels_AllOrSomeThenContacts()
        {
            await using var app = await SendTo();
            // As in the recipient-group test, one individual staff member is picked first so the
            // grade choice must replace it.
            app.Run("tap layout_individualstaff", "tap ll_out 1", "tap btn_next", "back", "back");

            var screen = app.Run("tap layout_grade");
            // The grade list must show four grades for this school.
            Assert.Equal(4, Count(screen, "tv_grade_name"));
            Shows("Please select at least one grade level.", app.Run("tap grades_Next"));
            Shows("grades_Active [TextView] \"All Grades\"", app.Run("button positive", "tap grades_Option"));
            // All Grades selects all four, and tapping Grade 12 then deselects it, giving 3.
            Shows("grades_Active [TextView] \"3 Grades\"", app.Run("tap ll_out " + app.ItemNumber("tv_grade_name", "Grade 12")));

            // The contacts screen needs a choice, and switch_students is enough for Next to reach
            // the summary.
            screen = app.Run("tap grades_Next", "check switch_students", "tap tv_Next");
            IsOn("NotifySummaryActivity", screen);
            Shows("tv_sendtoHeading [TextView] \"Grades\"", screen);
            Shows("Grade 9", screen);
            // The summary lists the chosen grades by name, and Grade 12 must not be among them.
            Assert.DoesNotContain("Grade 12", screen);
            Assert.Null(Summary().NotificationRecipientsIndividualDto);
        }

        [Fact]
        public async Task J73_ChooseIndividualStudents_ExpandAGradeAndPickOne()
        {
            await using var app = await SendTo();

            var screen = app.Run("tap layout_individualstud");
            Shows("Please select a grade level.", app.Run("tap txtNext"));
            // txt_grade_linear 1 expands the first grade. Its student rows must match the active
            // RHS students with grade code 109.
            screen = app.Run("button positive", "tap txt_grade_linear 1");
            Assert.Equal(Data.Students.Count(s => s.School == "RHS" && s.Grade == 109 && s.Status == "ACTIVE"), Count(screen, "txt_student_name"));
            // txt_grade_linear rows run one ahead of the student's position among the
            // txt_student_name rows, so the tap adds 1 to the ItemNumber result.
            app.Run("tap txt_grade_linear " + (app.ItemNumber("txt_student_name", "Turner, Sofia") + 1));

            screen = app.Run("tap txtNext", "check switch_students", "tap tv_Next");
            IsOn("NotifySummaryActivity", screen);
            // On the summary the chosen student shows as grade, then last and first name without a
            // comma.
            Shows("tv_sendtoStudentslist [TextView] \"Grade 9: Turner Sofia\"", screen);
        }

        [Fact]
        public async Task J74_ChooseIndividualStaff_PickOneThenSummary()
        {
            await using var app = await SendTo();

            var screen = app.Run("tap layout_individualstaff");
            // Staff names use the tv_grade_name view, and one row is expected for each active RHS
            // staff member.
            Assert.Equal(Data.Staff.Count(s => s.School == "RHS" && s.Status == "ACTIVE"), Count(screen, "tv_grade_name"));
            Shows("Please select at least one recipient.", app.Run("tap btn_next"));
            // The counter goes from none to "1 Staff" with the first pick.
            Shows("staffs_Active [TextView] \"1 Staff\"", app.Run("button positive", "tap ll_out " + app.ItemNumber("tv_grade_name", "Garcia, Mia")));

            screen = app.Run("tap btn_next");
            IsOn("NotifySummaryActivity", screen);
            Shows("tv_sendtoStudents_Heading [TextView] \"By Staff\"", screen);
            Shows("tv_sendtoStudentslist [TextView] \"Garcia, Mia\"", screen);
        }

        [Fact]
        public async Task J75_ChooseContactsByRelationship_NeedsASelectionAndARelationship()
        {
            await using var app = await SendTo();

            var screen = app.Run("tap layout_stud");
            // Next with nothing chosen on the contacts screen shows this alert.
            Shows("Please make a selection.", app.Run("tap tv_Next"));
            // The choices open on what Next sends before any tap: all contacts, household only.
            Shows("rb_all [RadioButton] \"All Contacts\" checked", app.Run("button positive", "check switch_contacts"));
            screen = app.Run("tap rb_relation");
            Shows("rb_householdonly [RadioButton] \"Household Only\" checked", screen);
            Assert.Equal(Data.Common.Relationships.Count, Count(screen, "txt_Notifysetings"));
            // By Relationship with no relationship ticked is refused.
            Shows("Please select at least one relationship.", app.Run("tap tv_Next"));
            // Each trio is one choice: checking a button unchecks the others of its trio.
            Assert.DoesNotContain("\"Household and non-household\" checked", app.Run("button positive", "tap rb_both", "tap rb_householdonly"));
            // The checkbox is found by the row number of its Mother label.
            app.Run("check chbox_NotifysetingsName " + app.ItemNumber("txt_Notifysetings", "Mother"));

            screen = app.Run("tap tv_Next");
            IsOn("NotifySummaryActivity", screen);
            Shows("tv_recipientslist [TextView] \"Contacts\"", screen);
            // Back from the summary the ticked relationship still counts: Next goes on and sends it.
            IsOn("NotifySummaryActivity", app.Run("back", "tap tv_Next"));
            // The summary payload lists Mother among the relationships of the first contact entry.
            Assert.Contains("Mother", Summary().NotificationRecipientsStudentContactDto[0].Relationships);
            // Choosing primary contacts unchecks By Relationship.
            Assert.DoesNotContain("\"By Relationship\" checked", app.Run("back", "tap rb_primary"));
            app.Run("tap tv_Next");
            // The primary-only choice reaches the payload as OnlyToPrimary.
            Assert.True(Summary().NotificationRecipientsStudentContactDto[0].OnlyToPrimary);
            app.Run("back", "tap rb_all", "tap tv_Next");
            // Switching back to all contacts turns OnlyToPrimary off again.
            Assert.False(Summary().NotificationRecipientsStudentContactDto[0].OnlyToPrimary);
        }

        [Fact]
        public async Task J76_SendFromTheSummary_StoresItInHistoryAndAsAFavorite()
        {
            await using var app = await SendTo("Picture day is Friday");
            app.Run("tap layout_staff");

            // With the favorite toggle on, the swipe to send is refused until a description is
            // typed.
            var screen = app.Run("tap tv_send", "check addtofavtoggle", "swipe swipeToSend");
            Shows("Please enter a favorite description.", screen);
            screen = app.Run("type notifytitleentry Picture day", "swipe swipeToSend");
            Shows("sendnotifysuccess [TextView] \"Notification sent.\"", screen);

            // Tab 2 is the sent history on the home screen, and the favorite appears under the
            // description typed.
            screen = app.Run("tap tv_Backtohome");
            IsOn("HomeActivity", screen);
            Shows("txtName [TextView] \"Picture day\"", screen);
            Shows("notiName [TextView] \"Picture day is Friday\"", app.Run("tab tabCompareColumn 2"));
        }
    

        [Fact]
        public async Task J76_SendAContinuedDraft_SendsThatDraft()
        {
            await using var app = await Compose();
            app.Run("check switch_msg", "type edit_message Gym is closed today", "tap imgCancel", "tab tabCompareColumn 3", "refresh swiperefresh");

            // Opening the draft by its text refills compose, and Next, staff and send reach the
            // swipe.
            app.Run("tap notiName " + app.ItemNumber("notiName", "Gym is closed today"), "tap textNext", "tap layout_staff", "tap tv_send");
            Shows("sendnotifysuccess [TextView] \"Notification sent.\"", app.Run("swipe swipeToSend"));

            var screen = app.Run("tap tv_Backtohome", "tab tabCompareColumn 3", "refresh swiperefresh");
            // A sent draft leaves the drafts tab and appears in the sent tab.
            Assert.DoesNotContain("\"Gym is closed today\"", screen);
            Shows("notiName [TextView] \"Gym is closed today\"", app.Run("tab tabCompareColumn 2", "refresh swiperefresh"));
        }

        [Fact]
        public async Task J76_SendAContinuedDraftWithoutThePermission_KeepsItADraft()
        {
            await using var app = await Compose();
            app.Run("check switch_msg", "type edit_message Gym is closed today", "tap imgCancel", "tab tabCompareColumn 3", "refresh swiperefresh");
            // The permission is removed after the draft is saved, so only the send is refused.
            app.ApiData.Schools.First(x => x.Code == "RHS").SendNotifications = false;

            app.Run("tap notiName " + app.ItemNumber("notiName", "Gym is closed today"), "tap textNext", "tap layout_staff", "tap tv_send");
            var alert = app.Run("swipe swipeToSend");

            Shows("You do not have access to send notifications.", alert);
            // close_again dismisses the refusal alert.
            var drafts = app.Run("tap close_again", "tab tabCompareColumn 3", "refresh swiperefresh");
            // The failed send neither removes the draft nor saves a second copy: the text appears
            // exactly once among the drafts.
            Assert.Equal(1, Texts(drafts, "notiName").Count(x => x == "Gym is closed today"));
            // Nothing reaches the sent tab.
            Assert.DoesNotContain("\"Gym is closed today\"", app.Run("tab tabCompareColumn 2", "refresh swiperefresh"));
        }
    }
}
