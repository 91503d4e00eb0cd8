/*
 * Lets the user pick who receives a notification and passes the final choice back to the screen
 * that opened this one. Each row's click is told apart by its Tag string. The tags "1", "2" and
 * "3" first rewrite the "summary" JSON kept in shared preferences with "send to all" flags and
 * then open a follow-up screen. The tags "4" to "6" only open a picker. After every click, the
 * chosen index and the staff flag are stored in preferences. When a follow-up screen returns data
 * under RESULT_SELECTED_SCHOOL, that data is forwarded as this screen's Ok result and the screen
 * closes.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.App;
using EvveVik.Android.Common;
using EvveVik.Entity;
using Android.Views;
using Newtonsoft.Json;
using static EvveVik.Android.Common.Variables;
using Result = Android.App.Result;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "Send To",
       Theme ="@style/MyTheme.NoActionBar",
      ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class NotifySendToActivity : BaseActivity
    {

        /// <summary>
        /// The two "all" flags are copied into the summary's recipient entries by
        /// UpdateNotifyDeatils, so a flag set here is the value the notification is sent with.
        /// </summary>
        bool isAllStudentSelected = false;
        bool isAllStaffSelected = false;
        /// <summary>
        /// Stored as "selectedItemInSendToScreen": tags "1" to "4" give 0, tag "5" gives 1, tag "6"
        /// gives 2.
        /// </summary>
        int selectedItem = 0;
        private ISharedPreferences prefs;
        /// <summary>
        /// Read once in OnCreate. UpdateNotifyDeatils checks it later to choose between one
        /// recipient entry per selected school and a single entry for the current school.
        /// </summary>
        bool isDistrictNotify = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.sendtoselection);

                // The click handlers and UpdateNotifyDeatils all use prefs, so it has to be set
                // before any row can be tapped.
                prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
                FindViewById<ImageView>(Resource.Id.img_close).Click += OnCancelClick;
                LinearLayout includeGrade = FindViewById<LinearLayout>(Resource.Id.layout_includeGrade);
                FindViewById<TextView>(Resource.Id.txt_stud).Text = GetString(Resource.String.schoolspecific_student_text);
                FindViewById<TextView>(Resource.Id.txt_staff).Text = GetString(Resource.String.schoolspecific_staff_text);
                FindViewById<TextView>(Resource.Id.txt_individualstud).Text = GetString(Resource.String.individualstudents_text);
                FindViewById<TextView>(Resource.Id.txtDistrictStaffHeaderTitle).Text = GetString(Resource.String.district_staff_header_title);
                TextView txtContactTitle = FindViewById<TextView>(Resource.Id.txtContactTitle);
                TextView txtContactDescription = FindViewById<TextView>(Resource.Id.txtContactDescription);
                FindViewById<LinearLayout>(Resource.Id.layout_stud).Click += OnRowClick;
                FindViewById<LinearLayout>(Resource.Id.layout_staff).Click += OnRowClick;
                FindViewById<LinearLayout>(Resource.Id.layout_grade).Click += OnRowClick;
                FindViewById<LinearLayout>(Resource.Id.layout_individualstud).Click += OnRowClick;
                FindViewById<LinearLayout>(Resource.Id.layout_individualstaff).Click += OnRowClick;
                FindViewById<LinearLayout>(Resource.Id.layout_includeStudents).Click += OnRowClick;

                // District mode hides the grade-level row. School mode keeps that row and changes
                // the contact header to the staff-and-guardians wording.
                isDistrictNotify = prefs.GetBoolean(KEY_DISTRICNOTIFY, false);
                if (isDistrictNotify)
                {
                    includeGrade.Visibility = ViewStates.Gone;
                }
                else
                {
                    txtContactTitle.Text = GetString(Resource.String.schoolspecific_staff_and_gardians_text);
                    txtContactDescription.Text = GetString(Resource.String.schoolspecific_staff_and_gardians_description_text);
                }

            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void OnRowClick(object sender, EventArgs e)
        {
            try
            {
                LinearLayout l = (LinearLayout)sender;
                // Tags are compared as strings. A tag that matches no branch still reaches the
                // preference write below, which stores whatever values the fields already hold.
                if (l.Tag.ToString() == "1")
                {
                    isAllStudentSelected = true;
                    isAllStaffSelected = false;
                    selectedItem = 0;
                    // For example, with tag "1" the summary gets AllGradeLevels=true and
                    // AllStaff=false before the contact and relation screen opens.
                    UpdateNotifyDeatils(isAllStudentSelected, isAllStaffSelected);
                    StartActivityForResult(typeof(ContactAndRelationActivity), RESULT_SELECTED_SCHOOL);
                }
                else if (l.Tag.ToString() == "2")
                {
                    isAllStaffSelected = true;
                    isAllStudentSelected = false;
                    selectedItem = 0;
                    UpdateNotifyDeatils(isAllStudentSelected, isAllStaffSelected);
                    // All-staff goes straight to the summary screen and skips the contact and
                    // relation step.
                    StartActivityForResult(typeof(NotifySummaryActivity), RESULT_SELECTED_SCHOOL);
                }
                else if (l.Tag.ToString() == "3")
                {
                    // Both flags are true, so every recipient entry asks for all grade levels and
                    // all staff.
                    isAllStudentSelected = true;
                    isAllStaffSelected = true;
                    selectedItem = 0;
                    UpdateNotifyDeatils(isAllStudentSelected, isAllStaffSelected);
                    StartActivityForResult(typeof(ContactAndRelationActivity), RESULT_SELECTED_SCHOOL);
                }
                else if (l.Tag.ToString() == "4")
                {
                    // The individual-pick rows leave the summary alone; the picker screen they
                    // open builds its own selection.
                    selectedItem = 0;
                    isAllStaffSelected = false;
                    StartActivityForResult(typeof(GradeLevelActivity), RESULT_SELECTED_SCHOOL);
                }
                else if (l.Tag.ToString() == "5")
                {
                    selectedItem = 1;
                    isAllStaffSelected = false;
                    StartActivityForResult(typeof(IndividualStudentActivity), RESULT_SELECTED_SCHOOL);
                }
                else if (l.Tag.ToString() == "6")
                {
                    selectedItem = 2;
                    isAllStaffSelected = false;
                    StartActivityForResult(typeof(IndividualStaffActivity), RESULT_SELECTED_SCHOOL);
                }
                // Commit writes to storage before it returns, so the next screen reads these
                // values even if it starts at once.
                ISharedPreferencesEditor editor = prefs.Edit();
                editor.PutInt("selectedItemInSendToScreen", selectedItem);
                editor.PutBoolean("staffSelected", isAllStaffSelected);
                editor.Commit();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        /// <summary>
        /// Replaces the summary's "all" recipients with the given flags and clears any per-student
        /// contacts and individual picks, so an earlier individual selection does not carry over.
        /// Nothing happens when no summary has been stored yet.
        /// </summary>
        private void UpdateNotifyDeatils(bool isAllStudentSelected, bool isAllStaffSelected)
        {        
            try
            {
                // If no summary is stored yet, the whole rewrite is skipped.
                if (!string.IsNullOrEmpty(prefs.GetString("summary", "")))
                {
                    var noti = JsonConvert.DeserializeObject<NotificationDetails>((prefs.GetString("summary", "")));
                    if (isDistrictNotify)
                    {
                        // Example: if three schools are stored, three entries are built with the
                        // same flags, SchoolID and YearID set to "0", and no grade IDs. If the
                        // school list preference is missing, the loop throws, the exception is
                        // logged, and the stored summary stays unchanged.
                        List<DistrictSchoolInfo> schoolDetails = JsonConvert.DeserializeObject<List<DistrictSchoolInfo>>(prefs.GetString("SelectedSchoolDetalsList", ""));
                        List<NotificationRecipientsAllDto> notificationRecipientsAllDtos = new List<NotificationRecipientsAllDto>();
                        foreach (var school in schoolDetails)
                        {
                            var notificationRecipientsALLDto = new NotificationRecipientsAllDto
                            {
                                AllGradeLevels = isAllStudentSelected,
                                AllStaff = isAllStaffSelected,
                                SchoolCode = school.SchoolCode,
                                SchoolID = "0",
                                YearID = "0",
                                GradeLevelIDs = ""
                            };
                            notificationRecipientsAllDtos.Add(notificationRecipientsALLDto);
                        }
                        noti.NotificationRecipientsAllDto = notificationRecipientsAllDtos;
                    }
                    else
                    {
                        // School mode builds a single entry from the stored school code, school ID
                        // and year ID.
                        noti.NotificationRecipientsAllDto = new List<NotificationRecipientsAllDto>()
                    {
                       new NotificationRecipientsAllDto{AllGradeLevels=isAllStudentSelected,AllStaff=isAllStaffSelected,
                                                        SchoolCode=prefs.GetString(KEY_SCHOOLCODE, ""),SchoolID=prefs.GetString(KEY_SCHOOLID, ""),
                                                        YearID=prefs.GetString(KEY_YEARID, "")}
                    };                     
                    }
                    // Clearing the student-contact and individual recipients keeps a "send to all"
                    // choice from also carrying individual picks.
                    noti.NotificationRecipientsStudentContactDto = null;
                    noti.NotificationRecipientsIndividualDto = null;

                    // Saved under the same key, so later screens read the new recipients.
                    string serializedNoti = JsonConvert.SerializeObject(noti);
                    ISharedPreferencesEditor editor = prefs.Edit();
                    editor.PutString("summary", serializedNoti);
                    editor.Commit();
                }
            }
            catch(Exception ex)
            {
                Utils.LogException(this, ex);
            }

        }


        /// <summary>
        /// Runs the normal back handling, then calls Finish so the screen closes either way.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            try
            {
                this.OnBackPressed();
                Finish();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        /// <summary>
        /// The result code is not checked. Any return that carries data is forwarded. A return with
        /// null data leaves this screen open.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == RESULT_SELECTED_SCHOOL && data != null)
            {
                Utils.LogDebug("TAG", "send to");
                // SetNotifyResult builds the intent from the returned data. Finishing right after
                // hands that intent to the caller.
                SetResult(Result.Ok, SetNotifyResult(data));
                Finish();

            }
        }
    }
}
