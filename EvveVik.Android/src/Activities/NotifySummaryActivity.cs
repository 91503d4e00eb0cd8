/*
 * Shows a read-only summary of a notification composed on earlier screens, then lets the user
 * confirm and send it from a dialog with a swipe-to-send button. OnStart rebuilds the message
 * sections and recipient lines from the "summary" JSON and other shared-preference keys, and a
 * layout listener shows a "see all" link when the recipient line is ellipsized so ShowPopup can
 * list every selected student, staff member or school. Dragging the button to the right end calls
 * SendNow, which validates the favorite title, asks the server for send permission, adjusts
 * favorite and draft fields and then sends either as a converted draft or as a new notification.
 * The isNotificationSent flag admits one send at a time, and five panels in the dialog
 * (ll_sendpopup1 to ll_sendpopup5) are switched to show the form, the pending state, success, a
 * permission denial or an empty success response.
 */
using System;
using System.Threading.Tasks;
using AndroidX.RecyclerView.Widget;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using EvveVik.Entity;
using EvveVik.Utility;
using EvveVik.Utility.Contracts;
using Com.Telerik.Android.Common;
using Com.Telerik.Widget.List;
using Android.Content;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using EvveVik.Entity.Common;
using Android.Runtime;
using EvveVik.Utility.DataAccess;
using EvveVik.Utility.Factory;

namespace EvveVik.Android.Activities
{
    /// <summary>
    /// Portrait-only screen with no action bar. It listens for global layout passes to decide
    /// whether the "see all" link is needed, and for touches on the swipe-to-send button, which it
    /// drags by hand.
    /// </summary>
    [Activity(Label = "NotificationSummaryActivity", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation =
    ScreenOrientation.Portrait)]
    public class NotifySummaryActivity : BaseActivity, ViewTreeObserver.IOnGlobalLayoutListener, View.IOnTouchListener
    {
        /// <summary>
        /// Filled from the "summary" preference in OnStart and deserialized again at the start of
        /// every SendNow, so edits made during an earlier send attempt are dropped before the next
        /// one.
        /// </summary>
        NotificationDetails notificationDetails;
        /// <summary>
        /// isFromDrafts comes from the summary's own IsDraft flag and picks the draft-conversion
        /// send path. isFromFavOrHistory comes from a preference and changes how the favorite name
        /// and ids are set before sending.
        /// </summary>
        bool isFromDrafts, isFromFavOrHistory;
        /// <summary>
        /// popupView is the most recently inflated "see all" popup. line1 and line2 are dividers
        /// between the message sections, switched on at the end of OnStart.
        /// </summary>
        View popupView, line1, line2;
        /// <summary>
        /// Panels inside the final dialog. The code uses panel 1 for the form, panel 2 while a
        /// request is running, panel 3 for a success text, panel 4 for a permission denial and
        /// panel 5 for a success with an empty response.
        /// </summary>
        LinearLayout ll_sendpopup1, ll_sendpopup2, ll_sendpopup3;
        /// <summary>
        /// Chooses the content of the "see all" popup: 0 for students, 1 for staff, 2 for schools.
        /// OnStart sets it and ShowPopup reads it, and any value other than 0 or 1 shows schools.
        /// </summary>
        int seeAllitem;
        RecyclerView recylerview;
        NotifySummaryIndividualStaffAdapter adapter;
        NotifySummarySelectedSchoolAdapter adapter_selectedSchool;

        //Summary
        LinearLayout ll_messages, ll_email, ll_voicemessage_TTV, ll_voicemessage_recording, ll_sendtoStudentss, ll_sendto;
        TextView tv_textmessagelist, tv_email_displayname, tv_email_subject, tv_emillist, tv_voicemessageTTVlist, tv_voicemesage_id, tv_voicemessagerecordinglist, tv_sendtoStudents_Heading, tv_sendtoStudentslist, tv_seeAll, tv_sendtoHeading, tv_sendtolist, tv_recipientslist, tv_popupHeading;

        Switch fav_toggle;
        EditText favTitleEntry;
        TextView tv_WrongMessage, sendnotifysuccess, txt_PermissionTitle, txt_PermissionDesc, txt_SwipeToSend;

        global::Android.Views.InputMethods.InputMethodManager inputMethodManager;
        /// <summary>
        /// Number of rows the students popup will hold: one per grade plus one per selected
        /// student. It is reset at the start of every ShowPopup and used only to size that popup.
        /// </summary>
        int popupItmesCount;
        /// <summary>
        /// The final send dialog. It stays null until ShowFinalPopup runs and is replaced each time
        /// that method runs, so handlers that call Dismiss act on the latest instance.
        /// </summary>
        AlertDialog dlgAlert;

        RadListView listView;
        View view_Line;
        Button swipeToSendBtn;
        RelativeLayout rl_swipeToSend;
        /// <summary>
        /// Width of the swipe track. OnWindowFocusChanged sets it from the content area, and every
        /// Move event overwrites it with the width of rl_swipeToSend.
        /// </summary>
        int screenwidth;
        /// <summary>
        /// Swipe state shared by OnTouch and SendNow. _viewX is the last raw X of the finger, left
        /// and right are the button's current edges, and deviceWidth is the left-edge threshold
        /// past which a send is triggered.
        /// </summary>
        int _viewX, left, right, deviceWidth;

        LinearLayout ll_sendpopup4, ll_sendpopup5;
        /// <summary>
        /// Acts as a guard that opens the way for a send. SendNow clears it when it starts, and the
        /// failure, offline and unauthorized paths set it back to true. A successful send leaves it
        /// false, so further swipes do not send again.
        /// </summary>
        bool isNotificationSent = true;

        global::Android.Content.ISharedPreferences prefs;

        /// <summary>
        /// True when the notification targets a district. It is read from preferences in OnStart
        /// and selects the district permission call, the schools recipient line and the district
        /// wording in the permission alert.
        /// </summary>
        bool isDistrictNotify = false;

        /// <summary>
        /// Last permission flags from the server, filled by either permission method.
        /// ShowingPermissionsAlert and ShowNoCallerIDAlert read it to choose their text.
        /// </summary>
        NotifyPermissionResponse notifyPermissionResponse;

        /// <summary>
        /// Only inflates the layout, caches views and wires the click handlers. Every field that
        /// depends on data is filled in OnStart, so the summary is rebuilt each time the activity
        /// becomes visible again.
        /// </summary>
        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                SetContentView(Resource.Layout.activity_notification_summary);
                // Preferences are private to the app. This store holds every value the summary,
                // the popups and the send path read, under KEY_PREFERENCE.
                prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);

                var img_back = FindViewById<ImageView>(Resource.Id.img_back);
                var tv_send = FindViewById<TextView>(Resource.Id.tv_send);
                tv_textmessagelist = FindViewById<TextView>(Resource.Id.tv_textmessagelist);

                tv_email_displayname = FindViewById<TextView>(Resource.Id.tv_email_displayname);
                tv_email_subject = FindViewById<TextView>(Resource.Id.tv_email_subject);
                tv_emillist = FindViewById<TextView>(Resource.Id.tv_emillist);
                tv_voicemessageTTVlist = FindViewById<TextView>(Resource.Id.tv_voicemessageTTVlist);
                tv_voicemesage_id = FindViewById<TextView>(Resource.Id.tv_voicemesage_id);
                tv_voicemessagerecordinglist = FindViewById<TextView>(Resource.Id.tv_voicemessagerecordinglist);
                tv_sendtoStudents_Heading = FindViewById<TextView>(Resource.Id.tv_sendtoStudents_Heading);
                tv_sendtoStudentslist = FindViewById<TextView>(Resource.Id.tv_sendtoStudentslist);
                tv_seeAll = FindViewById<TextView>(Resource.Id.tv_seeAll);
                tv_sendtoHeading = FindViewById<TextView>(Resource.Id.tv_sendtoHeading);
                tv_sendtolist = FindViewById<TextView>(Resource.Id.tv_sendtolist);
                tv_recipientslist = FindViewById<TextView>(Resource.Id.tv_recipientslist);

                ll_messages = FindViewById<LinearLayout>(Resource.Id.ll_messages);
                ll_email = FindViewById<LinearLayout>(Resource.Id.ll_email);
                ll_voicemessage_TTV = FindViewById<LinearLayout>(Resource.Id.ll_voicemessage_TTV);
                ll_voicemessage_recording = FindViewById<LinearLayout>(Resource.Id.ll_voicemessage_recording);
                ll_sendtoStudentss = FindViewById<LinearLayout>(Resource.Id.ll_sendtoStudentss);
                ll_sendto = FindViewById<LinearLayout>(Resource.Id.ll_sendto);

                inputMethodManager = (global::Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);

                line1 = FindViewById<View>(Resource.Id.line1);
                line2 = FindViewById<View>(Resource.Id.line2);

                // The back arrow goes back and finishes. The send text opens the confirmation
                // dialog, and "see all" opens the recipient list popup.
                img_back.Click += Img_back_Click;
                tv_send.Click += Tv_send_Click;

                tv_seeAll.Click += Tv_seeAll_Click;

            }
            catch (Exception e)
            {
                // A failure here is only logged, so the activity can carry on with some views
                // still null, and later handlers then fail inside their own catch blocks.
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Rebuilds the whole summary from preferences each time the activity starts. Nothing is
        /// shown when the "summary" preference is empty, which is the state RedirectToHome and the
        /// no-caller-ID alert leave behind.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            try
            {

                // Reopens the preferences in case OnCreate failed before it assigned them.
                if (prefs == null)
                    prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
                // When the district key is absent, the field keeps its current value, which starts
                // as false.
                if (prefs.Contains(KEY_DISTRICNOTIFY))
                {
                    isDistrictNotify = prefs.GetBoolean(KEY_DISTRICNOTIFY, false);
                }

                if (!string.IsNullOrEmpty(prefs.GetString("summary", "")))
                {
                    notificationDetails = JsonConvert.DeserializeObject<NotificationDetails>(prefs.GetString("summary", ""));
                    isFromDrafts = notificationDetails.IsDraft;
                    // This flag is read from its own preference, separately from the summary JSON.
                    isFromFavOrHistory = prefs.GetBoolean("isFromFavOrHistory", false);

                    //If Text Message
                    if (notificationDetails.NotificationDetailsTextDto != null && notificationDetails.NotificationDetailsTextDto.IsEnabled)
                    {
                        // The text section appears only when a text DTO exists and is enabled.
                        // Every other case hides it, so no text from an earlier state is left
                        // showing.
                        ll_messages.Visibility = ViewStates.Visible;
                        tv_textmessagelist.Text = notificationDetails.NotificationDetailsTextDto.TextMessage;
                    }
                    else
                    {
                        ll_messages.Visibility = ViewStates.Gone;
                    }

                    //If Email
                    if (notificationDetails.NotificationDetailsEmailDto != null && notificationDetails.NotificationDetailsEmailDto.IsEnabled)
                    {
                        // The email section shows display name, subject and body only when the
                        // email DTO exists and is enabled.
                        ll_email.Visibility = ViewStates.Visible;
                        tv_email_displayname.Text = notificationDetails.NotificationDetailsEmailDto.DisplayName;
                        tv_email_subject.Text = notificationDetails.NotificationDetailsEmailDto.EmailSubject;
                        tv_emillist.Text = notificationDetails.NotificationDetailsEmailDto.EmailBody;
                    }
                    else
                    {
                        ll_email.Visibility = ViewStates.Gone;
                    }

                    //Voicemessage - TTV
                    if (notificationDetails.NotificationDetailsVoiceDto != null && notificationDetails.NotificationDetailsVoiceDto.MessageType == "TTS")
                    {
                        // The voice sections are chosen by MessageType alone, not by IsEnabled.
                        // "TTS" shows the spoken text, and "REC" shows the stored message value
                        // together with the file name saved under "voiceFileName".
                        ll_voicemessage_TTV.Visibility = ViewStates.Visible;
                        tv_voicemessageTTVlist.Text = notificationDetails.NotificationDetailsVoiceDto.VoiceMessage;
                    }
                    else
                    {
                        ll_voicemessage_TTV.Visibility = ViewStates.Gone;
                    }

                    //Voicemessage - Recording
                    if (notificationDetails.NotificationDetailsVoiceDto != null && notificationDetails.NotificationDetailsVoiceDto.MessageType == "REC")
                    {
                        ll_voicemessage_recording.Visibility = ViewStates.Visible;
                        tv_voicemesage_id.Text = notificationDetails.NotificationDetailsVoiceDto.VoiceMessage;
                        tv_voicemessagerecordinglist.Text = prefs.GetString("voiceFileName", "");
                    }
                    else
                    {
                        ll_voicemessage_recording.Visibility = ViewStates.Gone;
                    }

                    //Recipients
                    string recip;

                    // With no student/contact recipients the line reads only the staff label.
                    // Otherwise only the first element's flags are used. For example, students
                    // true, contacts false and "staffSelected" true give the students label, ", "
                    // and the staff label.
                    if (notificationDetails.NotificationRecipientsStudentContactDto == null)
                        recip = Resources.GetString(Resource.String.withSchoolsearch_Staff);
                    else
                    {
                        if (notificationDetails.NotificationRecipientsStudentContactDto[0].SendToStudents && notificationDetails.NotificationRecipientsStudentContactDto[0].SendToContacts)
                        {
                            recip = Resources.GetString(Resource.String.withSchoolSearch_Students) + ", " + Resources.GetString(Resource.String.withSchoolsearch_Contacts);
                        }
                        else if (notificationDetails.NotificationRecipientsStudentContactDto[0].SendToStudents)
                        {
                            recip = Resources.GetString(Resource.String.withSchoolSearch_Students);
                        }
                        else if (notificationDetails.NotificationRecipientsStudentContactDto[0].SendToContacts)
                        {
                            recip = Resources.GetString(Resource.String.withSchoolsearch_Contacts);
                        }
                        else
                        {
                            recip = "";
                        }

                        if (prefs.GetBoolean("staffSelected", false))
                        {
                            recip = recip + ", " + Resources.GetString(Resource.String.withSchoolsearch_Staff);
                        }
                    }
                    // The two branches above always assign recip, so the label is never left
                    // unset.
                    tv_recipientslist.Text = recip;

                    //BySelected Schools
                    int selectedItemInSendScreen = prefs.GetInt("selectedItemInSendToScreen", 0);
                    // The values of "selectedItemInSendToScreen" handled here are 0 (whole school,
                    // described from the first NotificationRecipientsAllDto entry, which must
                    // exist) and 3 (chosen grades). Any other value hides this line, and values 1
                    // and 2 are handled by the next block.
                    if (selectedItemInSendScreen == 0)
                    {
                        ll_sendto.Visibility = ViewStates.Visible;
                        // Checks run in order, most inclusive first: students and staff together,
                        // then all students, then all staff. If neither flag is set the line falls
                        // back to the saved grade names.
                        if (notificationDetails.NotificationRecipientsAllDto[0].AllGradeLevels && notificationDetails.NotificationRecipientsAllDto[0].AllStaff)
                        {
                            tv_sendtoHeading.Text = this.Resources.GetString(Resource.String.school);
                            tv_sendtolist.Text = this.Resources.GetString(Resource.String.allStudents_AllStaff);
                        }
                        else if (notificationDetails.NotificationRecipientsAllDto[0].AllGradeLevels)
                        {
                            tv_sendtoHeading.Text = this.Resources.GetString(Resource.String.school);
                            tv_sendtolist.Text = this.Resources.GetString(Resource.String.assCountry_AllStudents);
                        }
                        else if (notificationDetails.NotificationRecipientsAllDto[0].AllStaff)
                        {
                            tv_sendtoHeading.Text = this.Resources.GetString(Resource.String.school);
                            tv_sendtolist.Text = this.Resources.GetString(Resource.String.allStaff);
                        }
                        else
                        {
                            tv_sendtoHeading.Text = Resources.GetString(Resource.String.grades);
                            tv_sendtolist.Text = prefs.GetString("GradeNames", "");
                        }
                    }
                    else if (selectedItemInSendScreen == 3)
                    {
                        tv_sendtoHeading.Text = Resources.GetString(Resource.String.grades);
                        tv_sendtolist.Text = prefs.GetString("GradeNames", "");
                        ll_sendto.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        ll_sendto.Visibility = ViewStates.Gone;
                    }

                    //BySelectedStudents & By Selected Staff & BySelectedSchool
                    tv_sendtoStudentslist.ViewTreeObserver.AddOnGlobalLayoutListener(this);
                    // District mode wins over the send-to selection: it always lists the selected
                    // schools and sets the popup mode to 2, whatever the screen selection is.
                    if (isDistrictNotify)
                    {
                        ll_sendtoStudentss.Visibility = ViewStates.Visible;
                        tv_sendtoStudents_Heading.Text = Resources.GetString(Resource.String.schools);
                        tv_sendtoStudentslist.Text = prefs.GetString("SelectedSchoolNames", "");
                        seeAllitem = 2;
                    }
                    else if (selectedItemInSendScreen == 1)
                    {
                        ll_sendtoStudentss.Visibility = ViewStates.Visible;
                        tv_sendtoStudents_Heading.Text = Resources.GetString(Resource.String.byStudents);
                        tv_sendtoStudentslist.Text = prefs.GetString("SelectedStudentsNames", "");
                        // When students are picked one by one, the school/grade line is hidden
                        // even if the block above showed it.
                        ll_sendto.Visibility = ViewStates.Gone;
                        seeAllitem = 0;
                    }
                    else if (selectedItemInSendScreen == 2)
                    {
                        ll_sendtoStudentss.Visibility = ViewStates.Visible;
                        tv_sendtoStudents_Heading.Text = Resources.GetString(Resource.String.byStaff);
                        tv_sendtoStudentslist.Text = prefs.GetString("SelectedStaffNames", "");
                        seeAllitem = 1;
                    }
                    else
                    {
                        ll_sendtoStudentss.Visibility = ViewStates.Gone;
                    }


                    // line1 separates text from email, and line2 separates voice from what comes
                    // before it. Example: text and voice without email fail the first two tests
                    // and the third (text is visible), so the fourth applies: line1 is hidden and
                    // line2 is shown.
                    if (ll_messages.Visibility == ViewStates.Visible && ll_email.Visibility == ViewStates.Visible && (ll_voicemessage_TTV.Visibility == ViewStates.Visible || ll_voicemessage_recording.Visibility == ViewStates.Visible))
                    {
                        line1.Visibility = ViewStates.Visible;
                        line2.Visibility = ViewStates.Visible;
                    }
                    else if (ll_messages.Visibility == ViewStates.Visible && ll_email.Visibility == ViewStates.Visible)
                    {
                        line1.Visibility = ViewStates.Visible;
                        line2.Visibility = ViewStates.Gone;
                    }
                    else if (ll_messages.Visibility == ViewStates.Gone && ll_email.Visibility == ViewStates.Gone)
                    {
                        line1.Visibility = ViewStates.Gone;
                        line2.Visibility = ViewStates.Gone;
                    }
                    else if (ll_voicemessage_TTV.Visibility == ViewStates.Visible || ll_voicemessage_recording.Visibility == ViewStates.Visible)
                    {
                        line1.Visibility = ViewStates.Gone;
                        line2.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        line1.Visibility = ViewStates.Gone;
                        line2.Visibility = ViewStates.Gone;
                    }
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Called by the view tree after each layout pass. It shows "see all" only when the last
        /// visible line of the recipient names is ellipsized, meaning some names are hidden.
        /// </summary>
        public void OnGlobalLayout()
        {

            try
            {
                global::Android.Text.Layout l = tv_sendtoStudentslist.Layout;
                // Layout is null before the text view has been measured, and then the visibility
                // of "see all" is left as it is.
                if (l != null)
                {
                    int lines = l.LineCount;
                    // Only the last line is checked, because an ellipsis there means the text went
                    // past the view's line limit. The else belongs to the inner if.
                    if (lines > 0)
                        if (l.GetEllipsisCount(lines - 1) > 0)
                        {
                            tv_seeAll.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            tv_seeAll.Visibility = ViewStates.Gone;
                        }
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        private void Tv_seeAll_Click(object sender, EventArgs e)
        {
            ShowPopup();
        }

        /// <summary>
        /// ShowPopup() gives see All functionlaity for all the lists
        /// 1)BySelectedStudents
        /// 2)BySelectedStaff
        /// 3)BySelectedSchool
        /// </summary>
        private void ShowPopup()
        {
            try
            {
                // Reset so each opening of the popup counts its rows from zero, since the field is
                // also used to size the popup.
                popupItmesCount = 0;
                var wm = GetSystemService(global::Android.Content.Context.WindowService).JavaCast<IWindowManager>();
                LayoutInflater inflater = (LayoutInflater)GetSystemService(global::Android.Content.Context.LayoutInflaterService);
                popupView = inflater.Inflate(Resource.Layout.custom_notification_summarypopup, null);
                TextView tv_close = (TextView)popupView.FindViewById(Resource.Id.tv_close);
                tv_popupHeading = (TextView)popupView.FindViewById(Resource.Id.tv_popupHeading);
                listView = (RadListView)popupView.FindViewById(Resource.Id.listview);
                recylerview = (RecyclerView)popupView.FindViewById(Resource.Id.recycler_view);
                RelativeLayout rel_summaryPopup = (RelativeLayout)popupView.FindViewById(Resource.Id.rel_summaryPopup);
                // The popup card is 95% of the device width. For example, 1080 px gives 1026.
                double p = Reusables.DeviceWidthPixal * 0.95;

                if (seeAllitem == 0)   //All Students
                {
                    recylerview.Visibility = ViewStates.Gone;
                    listView.Visibility = ViewStates.Visible;
                    // Each entry is one grade holding its students and selection state, saved by
                    // the selection screen under "SelectedStudentsDetalsList".
                    List<StudentsByGradeLevel> listStudentsDetails = JsonConvert.DeserializeObject<List<StudentsByGradeLevel>>(prefs.GetString("SelectedStudentsDetalsList", ""));
                    List<GradeLevelStudentInfo> combinedList = new List<GradeLevelStudentInfo>();

                    for (int i = 0; i < listStudentsDetails.Count; i++)
                    {
                        GradeLevelStudentInfo gradeLevelStudentInfoGradeDescriptionTotalCnt = new GradeLevelStudentInfo();

                        string gradeName = listStudentsDetails[i].GradeName;
                        // Only students marked as selected are listed.
                        var studentsDetails = listStudentsDetails[i].StudentDetails.Where(x => x.IsSelected == true).ToList();
                        // A grade picked as a whole (TotalRowCount 0 and GradeSelectionState 1)
                        // reads "All Students". Otherwise it shows a count; for example, 3
                        // selected of 25 reads "Selected 3/ 25".
                        string description = listStudentsDetails[i].TotalRowCount == 0
                                                && listStudentsDetails[i].GradeSelectionState == 1 ?
                                                            "All Students" :
                                                            "Selected " + studentsDetails.Count + "/ " + listStudentsDetails[i].TotalRowCount;
                        // Each grade adds one header row plus its selected students. Two grades
                        // with 3 and 0 selected give 1+3+1+0 = 5.
                        popupItmesCount = popupItmesCount + 1 + studentsDetails.Count;
                        // The grade name and its description are joined with "#" into the
                        // GradeName of every row of that grade, so all its rows carry the same
                        // value for grouping.
                        gradeLevelStudentInfoGradeDescriptionTotalCnt.GradeName = gradeName + "#" + description;
                        gradeLevelStudentInfoGradeDescriptionTotalCnt.Selected = description;

                        for (int j = 0; j < studentsDetails.Count; j++)
                        {
                            GradeLevelStudentInfo gradeLevelStudentInfoGradeStudent = new GradeLevelStudentInfo
                            {
                                GradeName = gradeName + "#" + description,
                                Selected = description,
                                StudentName = studentsDetails[j].FullName
                            };
                            combinedList.Add(gradeLevelStudentInfoGradeStudent);

                        }

                        // A row with only the grade is added only when the grade has no student
                        // details at all. A grade whose students exist but none are selected adds
                        // no rows.
                        if (listStudentsDetails[i].StudentDetails == null || listStudentsDetails[i].StudentDetails.Count == 0)
                            combinedList.Add(gradeLevelStudentInfoGradeDescriptionTotalCnt);
                    }

                    // Height estimate: each row plus 5 extra is allowed one twentieth of the
                    // screen height, capped at six sevenths of it. With a height of 2000, 7 rows
                    // give 12×100 = 1200 px, while 15 rows give 2000, which is capped to 2000*6/7
                    // = 1714.
                    int itms = (5 + popupItmesCount) * (Reusables.DeviceHeightPixal / 20);

                    if (itms >= (Reusables.DeviceHeightPixal * 6 / 7))
                    {
                        RelativeLayout.LayoutParams parms = new RelativeLayout.LayoutParams(System.Convert.ToInt32(p), (Reusables.DeviceHeightPixal * 6 / 7));
                        parms.AddRule(LayoutRules.CenterHorizontal);
                        parms.AddRule(LayoutRules.CenterVertical);
                        rel_summaryPopup.LayoutParameters = parms;
                    }
                    else
                    {
                        RelativeLayout.LayoutParams parms = new RelativeLayout.LayoutParams(System.Convert.ToInt32(p), System.Convert.ToInt32(itms));
                        parms.AddRule(LayoutRules.CenterHorizontal);
                        parms.AddRule(LayoutRules.CenterVertical);
                        rel_summaryPopup.LayoutParameters = parms;
                    }

                    tv_popupHeading.Text = Resources.GetString(Resource.String.byStudents);
                    NotifySummaryPopupAdapter notifySummaryPopupAdapter = new NotifySummaryPopupAdapter(combinedList);
                    listView.SetAdapter(notifySummaryPopupAdapter);

                    // Groups rows under headers through the adapter's group descriptor. The
                    // sticky-header behavior keeps the current grade header pinned while the list
                    // scrolls.
                    NotifySummaryPopupGroup notifySummaryPopupGroup = new NotifySummaryPopupGroup();
                    notifySummaryPopupAdapter.AddGroupDescriptor(notifySummaryPopupGroup);


                    StickyHeaderBehavior behavior = new StickyHeaderBehavior();
                    listView.AddBehavior(behavior);

                }
                else if (seeAllitem == 1)   //All Staff
                {
                    listView.Visibility = ViewStates.Gone;
                    recylerview.Visibility = ViewStates.Visible;


                    // Staff picks saved under "SelectedStaffDetalsList". Only their full names go
                    // into the list.
                    List<StaffWithSelection> listStaffDetails = JsonConvert.DeserializeObject<List<StaffWithSelection>>(prefs.GetString("SelectedStaffDetalsList", ""));
                    List<string> listStaff = new List<string>();
                    for (int i = 0; i < listStaffDetails.Count; i++)
                    {
                        listStaff.Add(listStaffDetails[i].FullName);
                    }

                    // The total staff count is stored as a string and appears as is, for example
                    // "Selected 4/ 30".
                    string overallStaffCount = prefs.GetString("SelectedStaffCount", "");
                    string description = "Selected " + listStaff.Count + "/ " + overallStaffCount;

                    tv_popupHeading.Text = this.Resources.GetString(Resource.String.byStaff);
                    LinearLayoutManager mLayoutManager = new LinearLayoutManager(this);
                    recylerview.SetLayoutManager(mLayoutManager);

                    // Same sizing rule as the students popup, here with one row per staff name.
                    int itms = (5 + listStaff.Count) * (Reusables.DeviceHeightPixal / 20);
                    if (itms >= (Reusables.DeviceHeightPixal * 6 / 7))
                    {
                        RelativeLayout.LayoutParams parms = new RelativeLayout.LayoutParams(System.Convert.ToInt32(p), (Reusables.DeviceHeightPixal * 6 / 7));
                        parms.AddRule(LayoutRules.CenterHorizontal);
                        parms.AddRule(LayoutRules.CenterVertical);
                        rel_summaryPopup.LayoutParameters = parms;
                    }
                    else
                    {
                        RelativeLayout.LayoutParams parms = new RelativeLayout.LayoutParams(System.Convert.ToInt32(p), System.Convert.ToInt32(itms));
                        parms.AddRule(LayoutRules.CenterHorizontal);
                        parms.AddRule(LayoutRules.CenterVertical);
                        rel_summaryPopup.LayoutParameters = parms;
                    }

                    adapter = new NotifySummaryIndividualStaffAdapter(this, listStaff, description);
                    recylerview.SetAdapter(adapter);
                }
                else
                {
                    listView.Visibility = ViewStates.Gone;
                    recylerview.Visibility = ViewStates.Visible;
                    // Used for mode 2 and any other mode value. The school names come from
                    // "SelectedSchoolNamesList", saved as a JSON string array.
                    List<string> schoolNames = JsonConvert.DeserializeObject<List<string>>(prefs.GetString("SelectedSchoolNamesList", ""));


                    tv_popupHeading.Text = Resources.GetString(Resource.String.bySchools);
                    LinearLayoutManager mLayoutManager = new LinearLayoutManager(this);
                    recylerview.SetLayoutManager(mLayoutManager);

                    // Same sizing rule, with one row per school.
                    int itms = (5 + schoolNames.Count) * (Reusables.DeviceHeightPixal / 20);
                    if (itms >= (Reusables.DeviceHeightPixal * 6 / 7))
                    {
                        RelativeLayout.LayoutParams parms = new RelativeLayout.LayoutParams(System.Convert.ToInt32(p), (Reusables.DeviceHeightPixal * 6 / 7));
                        parms.AddRule(LayoutRules.CenterHorizontal);
                        parms.AddRule(LayoutRules.CenterVertical);
                        rel_summaryPopup.LayoutParameters = parms;
                    }
                    else
                    {
                        RelativeLayout.LayoutParams parms = new RelativeLayout.LayoutParams(System.Convert.ToInt32(p), System.Convert.ToInt32(itms));
                        parms.AddRule(LayoutRules.CenterHorizontal);
                        parms.AddRule(LayoutRules.CenterVertical);
                        rel_summaryPopup.LayoutParameters = parms;
                    }

                    adapter_selectedSchool = new NotifySummarySelectedSchoolAdapter(schoolNames);
                    recylerview.SetAdapter(adapter_selectedSchool);
                }


                // The window fills the whole screen and takes focus, while the card inside is
                // centered at the size computed above.
                PopupWindow popupWindow = new PopupWindow(popupView, Reusables.DeviceWidthPixal, Reusables.DeviceHeightPixal, true);
                popupWindow.ShowAtLocation(popupView, GravityFlags.Center, 0, 0);

                // The close link dismisses only this popup instance, which the lambda captures.
                tv_close.Click += (object sender2, EventArgs e2) =>
                {
                    popupWindow.Dismiss();
                };
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// With the help of CustomNotifySummaryPopup.axml.
        /// we can Eaither Send notification from here or save 
        /// as Draftf
        /// </summary>
        private void ShowFinalPopup()
        {
            try
            {
                // A new dialog is built on every tap of send. The dialog fields are reassigned, so
                // the handlers and SendNow always act on the newest one.
                dlgAlert = new global::Android.App.AlertDialog.Builder(this).Create();
                var view = LayoutInflater.Inflate(Resource.Layout.custom_notificationsummarypopup, null);
                ll_sendpopup1 = (LinearLayout)view.FindViewById(Resource.Id.ll_sendpopup1);
                ll_sendpopup2 = (LinearLayout)view.FindViewById(Resource.Id.ll_sendpopup2);
                // Panels 2 to 5 are hidden here, so the dialog opens showing panel 1 with whatever
                // visibility the layout gives it.
                ll_sendpopup2.Visibility = ViewStates.Gone;
                ll_sendpopup3 = (LinearLayout)view.FindViewById(Resource.Id.ll_sendpopup3);
                ll_sendpopup3.Visibility = ViewStates.Gone;
                ll_sendpopup4 = (LinearLayout)view.FindViewById(Resource.Id.ll_sendpopup4);
                ll_sendpopup4.Visibility = ViewStates.Gone;
                ll_sendpopup5 = (LinearLayout)view.FindViewById(Resource.Id.ll_sendpopup5);
                ll_sendpopup5.Visibility = ViewStates.Gone;

                ImageView img_popclose = (ImageView)view.FindViewById(Resource.Id.img_popclose);
                fav_toggle = (Switch)view.FindViewById(Resource.Id.addtofavtoggle);
                favTitleEntry = (EditText)view.FindViewById(Resource.Id.notifytitleentry);
                view_Line = view.FindViewById<View>(Resource.Id.view_Line);
                // The title entry and its underline stay hidden until the favorite switch is
                // turned on.
                favTitleEntry.Visibility = ViewStates.Gone;
                view_Line.Visibility = ViewStates.Gone;


                favTitleEntry.FocusChange += FavTitleEntry_FocusChange;
                favTitleEntry.Click += FavTitleEntry_Clicked;

                tv_WrongMessage = (TextView)view.FindViewById(Resource.Id.tv_WrongMessage);
                sendnotifysuccess = (TextView)view.FindViewById(Resource.Id.sendnotifysuccess);

                txt_PermissionTitle = (TextView)view.FindViewById(Resource.Id.txt_PermissionTitle);
                txt_PermissionDesc = (TextView)view.FindViewById(Resource.Id.txt_PermissionDesc);

                var tv_restart1 = (TextView)view.FindViewById(Resource.Id.tv_restart1);
                var tv_Backtohome = (TextView)view.FindViewById(Resource.Id.tv_Backtohome);
                TextView close_again = view.FindViewById<TextView>(Resource.Id.close_again);
                // Close, restart and back-to-home all go through RedirectToHome, which clears the
                // stored summary and returns a result to the caller.
                close_again.Click += (object sender2, EventArgs e2) =>
                {
                    RedirectToHome();
                };

                swipeToSendBtn = (Button)view.FindViewById(Resource.Id.swipeToSend);
                rl_swipeToSend = (RelativeLayout)view.FindViewById(Resource.Id.rl_swipeToSend);
                txt_SwipeToSend = (TextView)view.FindViewById(Resource.Id.txt_SwipeToSend);
                // The activity handles the swipe button's touches itself in OnTouch.
                swipeToSendBtn.SetOnTouchListener(this);

                fav_toggle.CheckedChange += Toggle_favOptin;
                // The close icon only dismisses the dialog. The summary stays, so the user can
                // send again.
                img_popclose.Click += (object sender2, EventArgs e2) =>
                {
                    dlgAlert.Dismiss();
                };
                tv_restart1.Click += (object sender2, EventArgs e2) =>
                {
                    RedirectToHome();
                };
                tv_Backtohome.Click += (object sender2, EventArgs e2) =>
                {
                    RedirectToHome();
                };

                // The dialog can't be cancelled by back or an outside tap, so it closes only
                // through its own buttons or the send flow.
                dlgAlert.SetCancelable(false);
                dlgAlert.SetView(view);
                dlgAlert.Show();
                // The window size is set after Show so that it takes effect: five sixths of the
                // device width (1080 gives 900) and the content's height, on a transparent
                // background so the layout's own shape is what appears.
                dlgAlert.Window.SetLayout(Reusables.DeviceWidthPixal * 5 / 6, ViewGroup.LayoutParams.WrapContent);
                dlgAlert.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }
        /// <summary>
        /// Ends the flow: it marks "redirect_summary", clears "summary" so a restart shows nothing,
        /// and returns OK with flags for the history, favorites and drafts tabs. fav_toggle is read
        /// here, and every caller is a button of the final dialog, which sets it.
        /// </summary>
        private void RedirectToHome()
        {
            try
            {

                if (dlgAlert != null)
                    dlgAlert.Dismiss();

                ISharedPreferencesEditor prefEditor = prefs.Edit();
                prefEditor.PutBoolean("redirect_summary", true);
                prefEditor.PutString("summary", "");
                prefEditor.Commit();

                var intent = new Intent();
                intent.PutExtra("tabHis", true);
                intent.PutExtra("tabFav", fav_toggle.Checked);
                intent.PutExtra("tabDraft", isFromDrafts);
                SetResult(Result.Ok, intent);
                this.Finish();
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }


        /// <summary>
        /// Tapping the title entry clears an earlier "title required" state: the underline turns
        /// navy and the error text is hidden.
        /// </summary>
        private void FavTitleEntry_Clicked(object sender, EventArgs e)
        {
            try
            {
                view_Line.SetBackgroundResource(Resource.Color.navy_blue);
                tv_WrongMessage.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// The underline is gray while the entry is not focused and navy while it is. Gaining focus
        /// also hides any error.
        /// </summary>
        private void FavTitleEntry_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            try
            {
                if (!e.HasFocus)
                    view_Line.SetBackgroundResource(Resource.Color.text_darkgray);
                else
                {
                    view_Line.SetBackgroundResource(Resource.Color.navy_blue);
                    tv_WrongMessage.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }


        /// <summary>
        /// Used to send notification or save as draft
        /// with respect to Favourites(Edited/ didn't edited)
        /// </summary>
        private async Task SendNow()
        {
            // OnTouch can call this on many Move events in a row. Only the first call gets past
            // this check, because the flag is cleared right away and set back only when the
            // attempt fails.
            if (isNotificationSent)
            {
                try
                {
                    if (Utils.IsConnected(this))
                    {
                        isNotificationSent = false;
                        // The summary is read again from preferences so the send uses the stored
                        // version and not the instance an earlier attempt changed.
                        notificationDetails = JsonConvert.DeserializeObject<NotificationDetails>(prefs.GetString("summary", ""));
                        favTitleEntry.ClearFocus();
                        HideKeyboard();

                        string valid = "";
                        if (fav_toggle.Checked)
                        {
                            // With the favorite switch on, an empty title blocks the send: the
                            // underline turns red, the message is set, and the button goes back to
                            // the start if it had passed the threshold.
                            if (favTitleEntry.Length() == 0)
                            {
                                view_Line.SetBackgroundResource(Resource.Color.error_red);
                                valid = this.Resources.GetString(Resource.String.fav_description);
                                if (left >= deviceWidth)
                                {
                                    LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                                    txt_SwipeToSend.Alpha = 1;
                                    swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                                }

                            }
                        }

                        if (valid == "")
                        {
                            HideKeyboard();
                            ll_sendpopup1.Visibility = ViewStates.Gone;
                            ll_sendpopup2.Visibility = ViewStates.Visible;
                            // One UTC timestamp is used for both creation and send time, so they
                            // are equal.
                            DateTime dateTime = DateTime.UtcNow;
                            notificationDetails.CreatedDate = dateTime;
                            notificationDetails.SendAt = dateTime;
                            bool result;
                            // District mode checks permission through the district base-school
                            // call, and otherwise through the school call. Both return false after
                            // showing their own message, and then nothing further happens.
                            if (isDistrictNotify)
                                result = await GetDistrictNotifyPermission();
                            else
                                result = await GetNotifyPermission();

                            if (result)
                            {
                                if (isFromFavOrHistory)
                                {
                                    // The entry was already a favorite and stays one:
                                    // ArchiveNotificationId keeps the old id only when the title
                                    // is unchanged, ignoring case and outer spaces, so "Snow Day "
                                    // matches "snow day". A changed title gives a null archive id.
                                    if (notificationDetails.IsFavorite && fav_toggle.Checked)
                                    {
                                        notificationDetails.ArchiveNotificationId = notificationDetails.NotificationName.ToLower().Trim() == favTitleEntry.Text.ToLower().Trim() ? new Guid(notificationDetails.NotificationId) : new Guid?();
                                        notificationDetails.NotificationName = favTitleEntry.Text;
                                    }

                                    else
                                    {
                                        // In every other favorite/history case, favorite status
                                        // and name follow the switch, and the name is empty when
                                        // it is off.
                                        notificationDetails.IsFavorite = fav_toggle.Checked;
                                        notificationDetails.NotificationName = fav_toggle.Checked ? favTitleEntry.Text.ToString() : "";
                                    }
                                    // The id is cleared in both branches, so a resend from
                                    // favorites or history goes out without its old
                                    // NotificationId.
                                    notificationDetails.NotificationId = null;

                                }
                                else
                                {
                                    // A new notification takes its favorite flag and name directly
                                    // from the switch and the title entry.
                                    notificationDetails.NotificationName = "";
                                    notificationDetails.IsFavorite = fav_toggle.Checked;
                                    notificationDetails.NotificationName = fav_toggle.Checked ? favTitleEntry.Text.ToString() : "";
                                }

                                // A draft is marked as no longer a draft and sent through the
                                // draft-conversion call. Everything else goes through the normal
                                // send, which also encodes attachments.
                                if (isFromDrafts)
                                {
                                    notificationDetails.IsDraft = false;
                                    await CallSendFromDrafts();
                                }
                                else
                                    await CallSendServiceAsync();
                            }
                        }
                        else
                        {
                            // A validation failure lets a send start again, resets the swipe
                            // button and shows the message under the form.
                            isNotificationSent = true;
                            LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                            swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                            txt_SwipeToSend.Alpha = 1;
                            tv_WrongMessage.Text = valid;
                            tv_WrongMessage.Visibility = ViewStates.Visible;
                        }
                    }
                    else
                    {
                        // When offline nothing is sent. The form panel comes back with a
                        // connectivity message, and the swipe can be used again.
                        isNotificationSent = true;
                        LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                        swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                        txt_SwipeToSend.Alpha = 1;
                        ll_sendpopup1.Visibility = ViewStates.Visible;
                        ll_sendpopup2.Visibility = ViewStates.Gone;
                        tv_WrongMessage.Text = "Please check your internet connectivity.";
                        tv_WrongMessage.Visibility = ViewStates.Visible;
                    }
                }
                catch (Exception e)
                {
                    // Any exception here, including a title that doesn't parse as a Guid, restores
                    // the form and shows the generic "whoops" text.
                    Utils.LogException(this, e);
                    ll_sendpopup1.Visibility = ViewStates.Visible;
                    ll_sendpopup2.Visibility = ViewStates.Gone;
                    isNotificationSent = true;
                    LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                    swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                    txt_SwipeToSend.Alpha = 1;
                    tv_WrongMessage.Text = this.Resources.GetString(Resource.String.whoops);
                    tv_WrongMessage.Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Returns true only when the school response sets APNotify, APNotifyEnabled and
        /// SendNotifications, and the caller-ID check passes. Every false result has already shown
        /// its reason to the user.
        /// </summary>
        private async Task<bool> GetNotifyPermission()
        {
            var permission = false;
            try
            {
                if (Utils.IsConnected(this))
                {
                    // School code and signed-in email are read from preferences and passed to the
                    // school-level permission call.
                    var schoolCode = prefs.GetString(KEY_SCHOOLCODE, "");

                    var result = await NotifyFactory.GetInstance
                        .CreateNotifyInstance(NotifyTypeEnum.APNotify)
                        .GetNotifyPermission(schoolCode, prefs.GetString(KEY_EMAILID, ""));

                    if (result.IsResponseSuccess)
                    {
                        notifyPermissionResponse = result.Response;
                        // All three flags must be set. The first false one, in the order checked
                        // by ShowingPermissionsAlert, decides the message shown.
                        if (notifyPermissionResponse.APNotify && notifyPermissionResponse.APNotifyEnabled && notifyPermissionResponse.SendNotifications)
                        {
                            permission = CheckingCallerID(notifyPermissionResponse.CallerId);
                        }
                        else
                        {
                            permission = false;
                            // When permission is refused, the notification is saved as a draft.
                            // The save task is started but not awaited, so the alert appears right
                            // away.
                            SavingNotificationDraft(schoolCode);
                            ShowingPermissionsAlert();
                        }
                    }
                    else if (result.IsUnauthorized)
                    {
                        // On an unauthorized response the send can start again and the shared
                        // unauthorized handler takes over.
                        isNotificationSent = true;
                        Utils.UnAuthorizedAlert(this);
                    }
                    else
                    {
                        isNotificationSent = true;
                        // Any other server failure hides the pending panel and shows the server's
                        // message in an error alert.
                        ll_sendpopup2.Visibility = ViewStates.Gone;
                        UnhandleException(result.ResponseMessage.ToString());
                    }
                }
                else
                {
                    isNotificationSent = true;
                    ll_sendpopup1.Visibility = ViewStates.Visible;
                    ll_sendpopup2.Visibility = ViewStates.Gone;
                    LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                    swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                    txt_SwipeToSend.Alpha = 1;
                    tv_WrongMessage.Text = "Please check your internet connectivity.";
                    tv_WrongMessage.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
                isNotificationSent = true;
                ll_sendpopup1.Visibility = ViewStates.Visible;
                ll_sendpopup2.Visibility = ViewStates.Gone;
                LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                txt_SwipeToSend.Alpha = 1;
                tv_WrongMessage.Text = this.Resources.GetString(Resource.String.whoops);
                tv_WrongMessage.Visibility = ViewStates.Visible;
            }
            return permission;
        }

        /// <summary>
        /// Same contract as GetNotifyPermission, but asks for the district's base school using the
        /// stored "districtCode". The result is kept in the shared Reusables.PermissionsResult, and
        /// its flags are copied into notifyPermissionResponse so the alert methods work the same
        /// for both modes.
        /// </summary>
        private async Task<bool> GetDistrictNotifyPermission()
        {
            var permission = false;
            try
            {
                if (Utils.IsConnected(this))
                {
                    var schoolCode = prefs.GetString(KEY_SCHOOLCODE, "");

                    var result = await DistrictNotifyFactory.GetInstance
                        .CreateNotifyInstance(DistrictNotifyTypeEnum.DistrictNotify)
                        .GetBaseSchool(schoolCode, prefs.GetString("districtCode", ""), prefs.GetString(KEY_EMAILID, ""));

                    if (result.IsResponseSuccess)
                    {
                        // Kept in the shared store because ShowingPermissionsAlert takes the
                        // school name from it for the district messages.
                        Reusables.PermissionsResult = result.Response;
                        notifyPermissionResponse = new NotifyPermissionResponse
                        {
                            APNotify = Reusables.PermissionsResult.APNotify,
                            APNotifyEnabled = Reusables.PermissionsResult.APNotifyEnabled,
                            SendNotifications = Reusables.PermissionsResult.SendNotifications,
                            CallerId = Reusables.PermissionsResult.CallerId,
                            IntSchool = Reusables.PermissionsResult.IntSchool
                        };

                        // The same three-flag rule as the school path, read from the district
                        // result.
                        if (Reusables.PermissionsResult.APNotify && Reusables.PermissionsResult.APNotifyEnabled && Reusables.PermissionsResult.SendNotifications)
                        {
                            permission = CheckingCallerID(Reusables.PermissionsResult.CallerId);
                        }
                        else
                        {
                            permission = false;
                            SavingNotificationDraft(schoolCode);
                            ShowingPermissionsAlert();
                        }
                    }
                    else if (result.IsUnauthorized)
                    {
                        isNotificationSent = true;
                        Utils.UnAuthorizedAlert(this);
                    }
                    else
                    {
                        isNotificationSent = true;
                        ll_sendpopup2.Visibility = ViewStates.Gone;
                        UnhandleException(result.ResponseMessage.ToString());
                    }
                }
                else
                {
                    isNotificationSent = true;
                    ll_sendpopup1.Visibility = ViewStates.Visible;
                    ll_sendpopup2.Visibility = ViewStates.Gone;
                    LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                    swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                    txt_SwipeToSend.Alpha = 1;
                    tv_WrongMessage.Text = "Please check your internet connectivity.";
                    tv_WrongMessage.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
                isNotificationSent = true;
                ll_sendpopup1.Visibility = ViewStates.Visible;
                ll_sendpopup2.Visibility = ViewStates.Gone;
                LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                txt_SwipeToSend.Alpha = 1;
                tv_WrongMessage.Text = this.Resources.GetString(Resource.String.whoops);
                tv_WrongMessage.Visibility = ViewStates.Visible;
            }
            return permission;
        }


        /// <summary>
        /// A notification with an enabled voice part can't go out without a caller ID. In that case
        /// every panel is hidden, the no-caller-ID alert is shown, the send dialog is dismissed and
        /// false is returned. In all other cases it returns true.
        /// </summary>
        private bool CheckingCallerID(string callerID)
        {
            if (notificationDetails.NotificationDetailsVoiceDto != null && notificationDetails.NotificationDetailsVoiceDto.IsEnabled && string.IsNullOrEmpty(callerID))
            {
                ll_sendpopup4.Visibility = ViewStates.Gone;
                ll_sendpopup1.Visibility = ViewStates.Gone;
                ll_sendpopup2.Visibility = ViewStates.Gone;
                ll_sendpopup3.Visibility = ViewStates.Gone;
                ll_sendpopup5.Visibility = ViewStates.Gone;
                ShowNoCallerIDAlert();
                dlgAlert.Dismiss();
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// Saves the current notification as a server-side draft after permission is refused. It
        /// clears the local notify settings for the active mode, strips recipients and name, and
        /// sets a description from the message text. The response is not inspected, and failures
        /// are only logged.
        /// </summary>
        private async Task SavingNotificationDraft(string schoolCode)
        {
            try
            {
                var databaseBL = new EvveVikDBBL();
                if (isDistrictNotify)
                    databaseBL.DeleteAllDistrictNotifySettings();
                else
                    databaseBL.DeleteAllNotifySettings();

                // Recipients and name are cleared and IsDraft is set, so what is stored is only
                // the message content marked as a draft.
                notificationDetails.NotificationName = "";
                notificationDetails.IsDraft = true;
                notificationDetails.NotificationRecipientsAllDto = null;
                notificationDetails.NotificationRecipientsIndividualDto = null;
                notificationDetails.NotificationRecipientsStudentContactDto = null;

                // The description comes from the first non-empty source in this order: text
                // message, then email body, then voice message, each cut by Utils.TruncateText
                // with a limit of 100.
                if (notificationDetails.NotificationDetailsTextDto != null && !string.IsNullOrEmpty(notificationDetails.NotificationDetailsTextDto.TextMessage))
                {
                    notificationDetails.RecipientsDescription = Utils.TruncateText(notificationDetails.NotificationDetailsTextDto.TextMessage, 100);
                }
                else if (notificationDetails.NotificationDetailsEmailDto != null && !string.IsNullOrEmpty(notificationDetails.NotificationDetailsEmailDto.EmailBody))
                {
                    notificationDetails.RecipientsDescription = Utils.TruncateText(notificationDetails.NotificationDetailsEmailDto.EmailBody, 100);
                }
                else if (notificationDetails.NotificationDetailsVoiceDto != null && !string.IsNullOrEmpty(notificationDetails.NotificationDetailsVoiceDto.VoiceMessage))
                {
                    notificationDetails.RecipientsDescription = Utils.TruncateText(notificationDetails.NotificationDetailsVoiceDto.VoiceMessage, 100);
                }
                INotify notifyInstance = NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.APNotify);
                if (Utils.IsConnected(this))
                {
                    // A notification that came from drafts goes back through the draft call. Any
                    // other goes through the normal send call with IsDraft set.
                    if (isFromDrafts)
                    {
                        await notifyInstance.SendDraftAsNotification(notificationDetails, schoolCode);
                    }
                    else
                        await notifyInstance.SendAPNotification(notificationDetails, schoolCode);
                }
                else
                {
                    // When offline the draft is not saved and the form returns with a connectivity
                    // message.
                    isNotificationSent = true;
                    ll_sendpopup1.Visibility = ViewStates.Visible;
                    ll_sendpopup2.Visibility = ViewStates.Gone;
                    LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                    swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                    txt_SwipeToSend.Alpha = 1;
                    tv_WrongMessage.Text = "Please check your internet connectivity.";
                    tv_WrongMessage.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }
        /// <summary>
        /// Fills the permission panel from the first false flag, checked in the order APNotify,
        /// APNotifyEnabled, SendNotifications. District wording inserts the base school's name
        /// between two resource strings. Panel 4 is then shown alone in place of the form and the
        /// pending panel.
        /// </summary>
        private void ShowingPermissionsAlert()
        {
            try
            {
                if (!notifyPermissionResponse.APNotify)
                {
                    if (isDistrictNotify)
                    {
                        txt_PermissionTitle.Text = this.Resources.GetString(Resource.String.dnotPermitted);
                        txt_PermissionDesc.Text = this.Resources.GetString(Resource.String.dyourSchool) + " " + Reusables.PermissionsResult.SchoolName + " " + this.Resources.GetString(Resource.String.dnotPermitted1);
                    }
                    else
                    {
                        txt_PermissionTitle.Text = this.Resources.GetString(Resource.String.notPermitted);
                        txt_PermissionDesc.Text = this.Resources.GetString(Resource.String.yourSchool);
                    }

                }
                else if (!notifyPermissionResponse.APNotifyEnabled)
                {
                    if (isDistrictNotify)
                    {
                        txt_PermissionTitle.Text = this.Resources.GetString(Resource.String.dtrigger);
                        txt_PermissionDesc.Text = this.Resources.GetString(Resource.String.dyourSchool) + " " + Reusables.PermissionsResult.SchoolName + " " + this.Resources.GetString(Resource.String.dnotTriggered);
                    }
                    else
                    {
                        txt_PermissionTitle.Text = this.Resources.GetString(Resource.String.trigger);
                        txt_PermissionDesc.Text = this.Resources.GetString(Resource.String.notTriggered);
                    }

                }
                else if (!notifyPermissionResponse.SendNotifications)
                {
                    if (isDistrictNotify)
                    {
                        txt_PermissionTitle.Text = this.Resources.GetString(Resource.String.daccess);
                        txt_PermissionDesc.Text = this.Resources.GetString(Resource.String.dyourSchool) + " " + Reusables.PermissionsResult.SchoolName + " " + this.Resources.GetString(Resource.String.dnoAccess);
                    }
                    else
                    {
                        txt_PermissionTitle.Text = this.Resources.GetString(Resource.String.access);
                        txt_PermissionDesc.Text = this.Resources.GetString(Resource.String.doNotHaveAccess);
                    }

                }
                ll_sendpopup4.Visibility = ViewStates.Visible;
                ll_sendpopup1.Visibility = ViewStates.Gone;
                ll_sendpopup2.Visibility = ViewStates.Gone;
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Explains why a voice notification can't be sent. The title is the same either way, and
        /// the description depends on whether the permission response marks the school with
        /// IntSchool.
        /// </summary>
        private void ShowNoCallerIDAlert()
        {
            try
            {
                string title = null;
                string message = null;
                if (notifyPermissionResponse.IntSchool == true)
                {
                    title = this.Resources.GetString(Resource.String.no_School_CID_1);
                    message = this.Resources.GetString(Resource.String.no_Global_desc);
                }
                else
                {
                    title = this.Resources.GetString(Resource.String.no_School_CID_1);
                    message = this.Resources.GetString(Resource.String.no_School_desc);
                }

                var alertBuilder = new global::Android.App.AlertDialog.Builder(this, Resource.Style.MyDialogTheme);
                var alert = alertBuilder.Create();
                alert.SetTitle(title);
                alert.SetMessage(message);
                alert.SetCancelable(false);

                // Confirming clears the stored summary and marks "redirect_summary", as
                // RedirectToHome does, then goes back, finishes and starts HomeActivity.
                alert.SetButton(this.Resources.GetString(Resource.String.reminder_yes), (c, ev) =>
                {
                    alert.Dismiss();
                    ISharedPreferencesEditor prefEditor = prefs.Edit();
                    prefEditor.PutBoolean("redirect_summary", true);
                    prefEditor.PutString("summary", "");
                    prefEditor.Commit();
                    base.OnBackPressed();
                    Finish();
                    StartActivity(typeof(HomeActivity));
                });

                // Showing a dialog for an activity that is finishing can throw, so the alert is
                // skipped then.
                if (!IsFinishing)
                    alert.Show();
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Sends a former draft as a notification. A success with text shows panel 3 with that
        /// text, and a success with empty text shows panel 5. Both leave isNotificationSent false,
        /// so no second send can be triggered from this dialog.
        /// </summary>
        private async Task CallSendFromDrafts()
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    var response = await NotifyFactory.GetInstance
                        .CreateNotifyInstance(NotifyTypeEnum.APNotify)
                        .SendDraftAsNotification(notificationDetails, prefs.GetString(KEY_SCHOOLCODE, ""));
                    // A null response counts as a failure and goes to the last branch.
                    if (response != null && response.IsResponseSuccess)
                    {
                        if (response.Response != null && response.Response != "")
                        {
                            ll_sendpopup1.Visibility = ViewStates.Gone;
                            ll_sendpopup2.Visibility = ViewStates.Gone;
                            ll_sendpopup3.Visibility = ViewStates.Visible;
                            sendnotifysuccess.Text = response.Response.ToString();
                        }
                        else
                        {
                            ll_sendpopup1.Visibility = ViewStates.Gone;
                            ll_sendpopup2.Visibility = ViewStates.Gone;
                            ll_sendpopup3.Visibility = ViewStates.Gone;
                            ll_sendpopup5.Visibility = ViewStates.Visible;
                        }
                    }
                    else if (response != null && response.IsUnauthorized)
                    {
                        Utils.UnAuthorizedAlert(this);
                        isNotificationSent = true;
                    }
                    else
                    {
                        // This path hides only the pending panel and does not reset the swipe
                        // button. With no server message it also closes the send dialog before
                        // showing the contact-admins alert.
                        isNotificationSent = true;
                        ll_sendpopup2.Visibility = ViewStates.Gone;
                        if (response != null && response.ResponseMessage != null)
                            UnhandleException(response.ResponseMessage);
                        else
                        {
                            dlgAlert.Dismiss();
                            UnhandleException(this.Resources.GetString(Resource.String.contactAdmins));
                        }
                    }
                }
                else
                {
                    isNotificationSent = true;
                    LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                    swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                    txt_SwipeToSend.Alpha = 1;
                    ll_sendpopup1.Visibility = ViewStates.Visible;
                    ll_sendpopup2.Visibility = ViewStates.Gone;
                    tv_WrongMessage.Text = "Please check your internet connectivity.";
                    tv_WrongMessage.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception e)
            {
                // Errors close the send dialog but still reset its panels and button, so a dialog
                // opened again through send starts from a fresh instance.
                isNotificationSent = true;
                Utils.LogException(this, e);
                dlgAlert.Dismiss();
                ll_sendpopup1.Visibility = ViewStates.Visible;
                ll_sendpopup2.Visibility = ViewStates.Gone;
                LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                txt_SwipeToSend.Alpha = 1;
                tv_WrongMessage.Text = this.Resources.GetString(Resource.String.whoops);
                tv_WrongMessage.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Sends a new notification after the attachments are encoded into the email DTO. Its
        /// outcomes match CallSendFromDrafts, except that a failed response also restores the form
        /// panel and the swipe button.
        /// </summary>
        private async Task CallSendServiceAsync()
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    // Each attachment is read and base64-encoded into the DTO before sending. A
                    // read failure is logged and the send still goes ahead without that file's
                    // encoded data.
                    if (notificationDetails.NotificationDetailsEmailDto != null && notificationDetails.NotificationDetailsEmailDto.AttachmentDto != null &&
                        notificationDetails.NotificationDetailsEmailDto.AttachmentDto.Count > 0)
                    {
                        Utils.LogDebug("TAG", "we got some attachment");
                        foreach (var attachment in notificationDetails.NotificationDetailsEmailDto.AttachmentDto)
                        {
                            try
                            {
                                // The whole file is read into memory in one call, and its length
                                // must fit in an int for the conversion to succeed.
                                FileStream fs = new FileStream(attachment.FilePath, FileMode.Open, FileAccess.Read);
                                byte[] filebytes = new byte[fs.Length];
                                fs.Read(filebytes, 0, Convert.ToInt32(fs.Length));
                                fs.Close();
                                var encodedDataAsBase64String = Convert.ToBase64String(filebytes);
                                attachment.Attachment = encodedDataAsBase64String;
                            }
                            catch (Exception e)
                            {
                                Utils.LogDebug("TAG", "message=" + e.Message);
                            }
                        }
                    }

                    var response = await NotifyFactory.GetInstance
                       .CreateNotifyInstance(NotifyTypeEnum.APNotify)
                       .SendAPNotification(notificationDetails, prefs.GetString(KEY_SCHOOLCODE, ""));
                    // A null response counts as a failure, like an error status.
                    if (response != null && response.IsResponseSuccess)
                    {
                        if (response.Response != null && response.Response != "")
                        {
                            ll_sendpopup1.Visibility = ViewStates.Gone;
                            ll_sendpopup2.Visibility = ViewStates.Gone;
                            ll_sendpopup3.Visibility = ViewStates.Visible;
                            sendnotifysuccess.Text = response.Response.ToString();
                        }
                        else
                        {
                            ll_sendpopup1.Visibility = ViewStates.Gone;
                            ll_sendpopup2.Visibility = ViewStates.Gone;
                            ll_sendpopup3.Visibility = ViewStates.Gone;
                            ll_sendpopup5.Visibility = ViewStates.Visible;
                        }
                    }
                    else if (response != null && response.IsUnauthorized)
                    {
                        Utils.UnAuthorizedAlert(this);
                        isNotificationSent = true;
                    }
                    else
                    {
                        // The button animates back and the form returns before the error alert
                        // appears, so the user can retry.
                        isNotificationSent = true;
                        LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                        swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                        txt_SwipeToSend.Alpha = 1;

                        ll_sendpopup1.Visibility = ViewStates.Visible;
                        ll_sendpopup2.Visibility = ViewStates.Gone;
                        if (response != null && response.ResponseMessage != null)
                            UnhandleException(response.ResponseMessage);
                        else
                        {
                            dlgAlert.Dismiss();
                            UnhandleException(this.Resources.GetString(Resource.String.contactAdmins));
                        }
                    }
                }
                else
                {
                    isNotificationSent = true;
                    LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                    swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                    txt_SwipeToSend.Alpha = 1;
                    ll_sendpopup1.Visibility = ViewStates.Visible;
                    ll_sendpopup2.Visibility = ViewStates.Gone;
                    tv_WrongMessage.Text = "Please check your internet connectivity.";
                    tv_WrongMessage.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception e)
            {
                isNotificationSent = true;
                Utils.LogException(this, e);
                dlgAlert.Dismiss();
                ll_sendpopup1.Visibility = ViewStates.Visible;
                ll_sendpopup2.Visibility = ViewStates.Gone;
                LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                txt_SwipeToSend.Alpha = 1;
                tv_WrongMessage.Text = this.Resources.GetString(Resource.String.whoops);
                tv_WrongMessage.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Shows a non-cancelable "Unexpected Error" alert with the given text. Its button
        /// dismisses both this alert and the send dialog and sets the form panel visible again.
        /// </summary>
        private void UnhandleException(string message)
        {
            try
            {
                var alertBuilder = new global::Android.App.AlertDialog.Builder(this, Resource.Style.MyDialogTheme);
                var alert = alertBuilder.Create();
                alert.SetTitle("Unexpected Error");
                alert.SetMessage(message);
                alert.SetCancelable(false);
                alert.SetButton(this.Resources.GetString(Resource.String.reminder_yes), (c, ev) =>
                {
                    dlgAlert.Dismiss();
                    alert.Dismiss();
                    ll_sendpopup1.Visibility = ViewStates.Visible;
                });
                alert.Show();
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Toggle_favOptin writes all functionlaity for
        /// Save as favorite functionlaity with enabled or disabled
        /// </summary>
        private void Toggle_favOptin(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Any earlier error is cleared when the switch changes. Turning it on shows the title
            // entry, focuses it and opens the keyboard. Turning it off hides the entry and closes
            // the keyboard.
            try
            {
                tv_WrongMessage.Visibility = ViewStates.Gone;
                if (e.IsChecked)
                {
                    favTitleEntry.Visibility = ViewStates.Visible;
                    view_Line.Visibility = ViewStates.Visible;
                    favTitleEntry.Focusable = true;
                    favTitleEntry.RequestFocus();
                    ShowKeyboard();
                }
                else
                {
                    favTitleEntry.Visibility = ViewStates.Gone;
                    view_Line.Visibility = ViewStates.Gone;
                    favTitleEntry.ClearFocus();
                    HideKeyboard();
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }

        }

        private void Tv_send_Click(object sender, EventArgs e)
        {
            ShowFinalPopup();
        }

        /// <summary>
        /// Runs the default back handling and then finishes explicitly. The stored summary is left
        /// as it is, unlike in RedirectToHome.
        /// </summary>
        private void Img_back_Click(object sender, EventArgs e)
        {
            OnBackPressed();
            this.Finish();
        }

        /// <summary>
        /// Uses the title entry's window token, so it works only after the final dialog has been
        /// built.
        /// </summary>
        private void HideKeyboard()
        {
            try
            {
                if (inputMethodManager != null)
                {
                    inputMethodManager.HideSoftInputFromWindow(favTitleEntry.WindowToken, 0);
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// The Implicit flag asks for the soft keyboard without forcing it, so the system may
        /// decline to show it.
        /// </summary>
        public void ShowKeyboard()
        {
            try
            {
                if (inputMethodManager != null)
                {
                    inputMethodManager.ShowSoftInput(favTitleEntry, global::Android.Views.InputMethods.ShowFlags.Implicit);
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }


        /// <summary>
        /// OnTouch gives to be implemented
        /// 1)Swipe2Send
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            try
            {
                // Drags the button by hand: Down stores the finger's X, Move shifts the button by
                // the change in X within the track, and Up either springs it back or completes the
                // swipe.
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        {
                            _viewX = (int)e.RawX;
                            break;
                        }
                    case MotionEventActions.Move:
                        {
                            screenwidth = rl_swipeToSend.Width;
                            // Send threshold for the button's left edge. A 770 px track gives 770
                            // − (int)(770/3.85) = 770 − 200 = 570.
                            deviceWidth = screenwidth - (int)(screenwidth / 3.85);
                            // The change since the last event, not since Down, because _viewX is
                            // moved forward after each Move.
                            int xDelta = (int)e.RawX - _viewX;
                            left = v.Left + xDelta;
                            right = v.Right + xDelta;
                            // Keeps the button inside the track. With width 150 and track 770, a
                            // left edge of 700 gives a right of 850, which is clamped to right 770
                            // and left 620.
                            if (left < 0)
                            {
                                left = 0;
                                right = left + v.Width;
                            }
                            if (right > screenwidth)
                            {
                                right = screenwidth;
                                left = right - v.Width;
                            }

                            if (left < deviceWidth)
                            {
                                // The hint text is set again whenever the button is below the
                                // threshold.
                                txt_SwipeToSend.Text = "> Swipe to send";
                            }

                            // The send starts only once the button has passed the threshold and
                            // reached the right end of the track, and only if no send is already
                            // running.
                            if (left >= deviceWidth && isNotificationSent && right == screenwidth)
                            {
                                SendNow();
                            }

                            // The button is moved by setting its bounds directly, not through
                            // layout params, so a later layout pass can move it back.
                            v.Layout(left, v.Top, right, v.Bottom);

                            _viewX = (int)e.RawX;

                            //Alpha for the txt_SwipeToSend
                            float totalWidth = screenwidth - v.Width;
                            float remainingWidth = totalWidth - left;
                            float r3 = 1f * ((remainingWidth / totalWidth));
                            txt_SwipeToSend.Alpha = r3;
                            v.PostInvalidate();
                            break;
                        }

                    case MotionEventActions.Up:
                        {
                            // On release below the threshold, the button slides back to the start
                            // and the hint fully reappears.
                            if (left < deviceWidth)
                            {
                                LeftToRightAnimation leftToRightBtnAnimation = new LeftToRightAnimation(swipeToSendBtn, 0) { Duration = 500 };
                                swipeToSendBtn.StartAnimation(leftToRightBtnAnimation);
                                txt_SwipeToSend.Alpha = 1;
                            }

                            // On release above the threshold, the button finishes its slide to the
                            // right end and a send starts if none is running. A left edge exactly
                            // at the threshold matches neither branch.
                            if (left > deviceWidth)
                            {
                                int width = screenwidth - v.Width;
                                RightToLeftAnimation leftRightBtnAnimation = new RightToLeftAnimation(swipeToSendBtn, width) { Duration = 500 };
                                txt_SwipeToSend.Alpha = 0;
                                swipeToSendBtn.StartAnimation(leftRightBtnAnimation);
                                if (isNotificationSent && right <= screenwidth)
                                {
                                    SendNow();
                                }
                            }

                            break;
                        }
                }
                // The event is consumed only for the swipe button. Any other view, or an
                // exception, returns false.
                if (v.Id == Resource.Id.swipeToSend)
                    return true;
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }

            return false;
        }


        /// <summary>
        /// OnWindowFocusChanged gives to be implemented
        /// 1)Swipe2Send
        /// </summary>

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            // When the window gains focus, the content area's width is stored as a starting track
            // width. The first Move replaces it with the actual track width.
            base.OnWindowFocusChanged(hasFocus);
            if (hasFocus)
            {
                var drawingRect = new Rect();
                Window.FindViewById(global::Android.Resource.Id.Content).GetDrawingRect(drawingRect);
                screenwidth = drawingRect.Width();
            }
        }

    }
}
