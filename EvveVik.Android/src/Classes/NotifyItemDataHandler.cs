/*
 * Turns a saved notification into the values a summary screen reads from shared preferences, then
 * opens NotifySummaryActivity. PrepareDataForSummary is the entry point. It may look up a
 * recording file name, then picks one PrepareDataFor* helper by recipient kind; that helper
 * fetches names through the Get* wrappers and writes display strings and a
 * selectedItemInSendToScreen code. It then attaches a serialized recipient spec to each enabled
 * channel and stores the whole notification as JSON under "summary". All writes go through one
 * shared editor, and helpers report failure through the respError field, which the caller checks
 * and resets. UpdateUIData clears loader markers on the favorites or history list and refreshes an
 * adapter on the UI thread.
 */
using Android.App;
using Android.Content;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments;
using EvveVik.Android.Models;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace EvveVik.Android.Classes
{
    /// <summary>
    /// respError and the pending editor changes live in fields across every await, so two
    /// PrepareDataForSummary calls running at once on one instance would share them.
    /// </summary>
    public class NotifyItemDataHandler
    {
        Activity activity;
        /// <summary>
        /// Public mirror of NotifyMainFragment.TabItemClicked; code here sets it only to the
        /// constructor argument or to false.
        /// </summary>
        public bool TabItemClicked;
        ISharedPreferences prefs;
        /// <summary>
        /// One editor, created in the constructor and used by every method. Put* calls pile up here
        /// until some Commit, and a Commit made inside a helper also writes values the caller
        /// queued earlier, such as voiceFileName.
        /// </summary>
        ISharedPreferencesEditor notifyprefEditor;
        /// <summary>
        /// Error flag that the PrepareDataFor* helpers set instead of throwing;
        /// PrepareDataForSummary reads it right after each helper and resets it to false before
        /// returning.
        /// </summary>
        bool respError;
        Adapters.NotifyAdapter notifyDataAdapter;
        /// <summary>
        /// Only FAV is named; UpdateUIData treats a type of 1 as favorites and any other value as
        /// history.
        /// </summary>
        enum _listType { FAV = 1 }

        public NotifyItemDataHandler(Activity _activity, bool _tabClicked, Adapters.NotifyAdapter _adapter)
        {
            try
            {
                activity = _activity;
                TabItemClicked = _tabClicked;

                // Private preference file that holds every key this class reads or writes, opened
                // from the application context rather than from the activity.
                prefs = Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);
                notifyprefEditor = prefs.Edit();

                notifyDataAdapter = _adapter;
            }
            catch (Exception ex)
            {
                // Clears both tap flags, as each failure path of PrepareDataForSummary does.
                TabItemClicked = false;
                NotifyMainFragment.TabItemClicked = false;
                Utils.LogException(activity, ex);
            }
        }


        #region Data For Summary

        /// <summary>
        /// Fills notificationDetails in place, writes the summary keys and opens the summary
        /// screen. Order matters: recording lookup first, then recipients (a helper may commit the
        /// editor), then the per-channel recipient specs, and only then the JSON snapshot, so the
        /// snapshot includes the specs and the user name. Each failure shows an alert or logs,
        /// clears both tap flags and returns without starting the activity.
        /// </summary>
        public async Task PrepareDataForSummary(NotificationDetails notificationDetails, string schoolcode, string loggedinSchoolcode, string EvveVikUserName, int type)
        {
            try
            {
                //General Settings
                notificationDetails.EvveVikUserName = EvveVikUserName;

                // RECORDING FILE NAME (BASED ON ID)
                if (notificationDetails.NotificationDetailsVoiceDto != null && notificationDetails.NotificationDetailsVoiceDto.MessageType == "REC")
                {
                    // Only recorded voice messages ("REC") need a network lookup; when offline the
                    // whole summary is abandoned with a network message.
                    if (Utils.IsConnected(activity))
                    {
                        // For REC messages VoiceMessage holds the recording ID; a value that
                        // doesn't convert to an int throws and is handled by the outer catch.
                        int recordingID = Convert.ToInt32(notificationDetails.NotificationDetailsVoiceDto.VoiceMessage);
                        // The service returns the recording list for the two school codes; the
                        // match by ID happens below.
                        var recordingDetailResponse = await GetRecordingFileName(recordingID, schoolcode, loggedinSchoolcode);

                        if (recordingDetailResponse.IsResponseSuccess)
                        {
                            var recordingList = recordingDetailResponse.Response;
                            if (recordingList != null && recordingList.Count > 0)
                            {
                                // The null-conditional stores null when no recording has the ID;
                                // the value is only queued here and written by a later Commit.
                                notifyprefEditor.PutString("voiceFileName", recordingList.FirstOrDefault(x => x.RecordingId == recordingID)?.FileName);
                            }
                        }
                        else
                        {
                            // Unauthorized gets its own alert and any other failure shows the
                            // service's message; both return before anything queued so far has
                            // been committed by this method.
                            if (recordingDetailResponse.IsUnauthorized)
                            {
                                TabItemClicked = false;
                                NotifyMainFragment.TabItemClicked = false;
                                activity.RunOnUiThread(() => { Utils.UnAuthorizedAlert(activity); });
                                return;
                            }

                            TabItemClicked = false;
                            NotifyMainFragment.TabItemClicked = false;
                            activity.RunOnUiThread(() => { Utils.ServiceResponseAlert(activity, recordingDetailResponse.ResponseMessage); });
                            return;
                        }
                    }
                    else
                    {
                        TabItemClicked = false;
                        NotifyMainFragment.TabItemClicked = false;
                        activity.RunOnUiThread(() => { Utils.NetworkMessage(activity); });
                        return;
                    }
                }

                // RECIPIENTS: STUDENT / STAFF DETAILS (BASED ON IDs)
                if (notificationDetails.NotificationRecipientsIndividualDto != null && notificationDetails.NotificationRecipientsIndividualDto.Count > 0)
                {
                    // Only the first individual-recipient entry is examined, and a student list
                    // takes precedence over a staff list when both are set.
                    if (!string.IsNullOrEmpty(notificationDetails.NotificationRecipientsIndividualDto[0].StudentList))
                    {
                        await PrepareDataForStudents(notificationDetails, schoolcode, type);
                        // The helper reports failure through respError, including the no-names
                        // case where it has already shown an alert and refreshed the list itself.
                        if (respError)
                        {
                            respError = false;
                            TabItemClicked = false;
                            NotifyMainFragment.TabItemClicked = false;
                            return;
                        }
                    }
                    else if (!string.IsNullOrEmpty(notificationDetails.NotificationRecipientsIndividualDto[0].StaffList))
                    {
                        await PrepareDataForStaff(notificationDetails, schoolcode, type);
                        if (respError)
                        {
                            respError = false;
                            TabItemClicked = false;
                            NotifyMainFragment.TabItemClicked = false;
                            return;
                        }
                    }
                }

                // RECIPIENTS: ALL STUDENTS / ALL STAFF DETAILS 
                else if (notificationDetails.NotificationRecipientsAllDto != null && notificationDetails.NotificationRecipientsAllDto.Count > 0)
                {
                    // The DistrictNotify preference decides between the school lookup, which calls
                    // the service, and the district path, which builds names locally.
                    if (!string.IsNullOrEmpty(notificationDetails.NotificationRecipientsAllDto[0].GradeLevelIDs))
                    {
                        if (!prefs.GetBoolean("DistrictNotify", false))
                        {
                            await PrepareDataForGradeLevel(notificationDetails, schoolcode, type);
                        }
                        else
                        {
                            // Synchronous: the district variant makes no network call, so there is
                            // nothing to await.
                            PrepareDataForDistrictGradeLevel(notificationDetails, schoolcode, type);
                        }
                        if (respError)
                        {
                            respError = false;
                            TabItemClicked = false;
                            NotifyMainFragment.TabItemClicked = false;
                            return;
                        }
                    }
                    else if (notificationDetails.NotificationRecipientsAllDto[0].AllGradeLevels || notificationDetails.NotificationRecipientsAllDto[0].AllStaff)
                    {
                        // Code 0 marks an all-grades or all-staff send; it is queued here and
                        // committed together with the summary further down.
                        notifyprefEditor.PutInt("selectedItemInSendToScreen", 0);
                    }
                }

                // MERGE FIELDs
                if (notificationDetails.NotificationRecipientsStudentContactDto != null && notificationDetails.NotificationRecipientsStudentContactDto.Count == 0)
                {
                    // An empty contact list becomes null, so the serialized summary carries null
                    // instead of an empty array.
                    notificationDetails.NotificationRecipientsStudentContactDto = null;
                }

                // PREPARE RECIPIENT LIST FOR SUMMARY SCREEN BY METHODS TYPE
                NotifyFactory objNotifyFactory = NotifyFactory.GetInstance;
                // School and district services are both created on each call, though each channel
                // below uses only the one that matches the DistrictNotify preference.
                INotify notify = objNotifyFactory.CreateNotifyInstance(NotifyTypeEnum.General);

                DistrictNotifyFactory objDistrictNotifyFactory = DistrictNotifyFactory.GetInstance;
                IDistrictNotify districtNotify = objDistrictNotifyFactory.CreateNotifyInstance(DistrictNotifyTypeEnum.General);

                // For each enabled channel, the spec comes from the district service with
                // baseSchoolCode or from the school service with schoolCode. Both codes are read
                // from preferences, not from this method's parameters. The text, email and voice
                // blocks differ only in the channel name and the spec property.
                if (notificationDetails.NotificationDetailsTextDto != null && notificationDetails.NotificationDetailsTextDto.IsEnabled)
                {
                    RecipientDto objRecipient;
                    if (prefs.GetBoolean("DistrictNotify", false))
                    {
                        objRecipient = districtNotify.GetDistrictRecipientSpec(prefs.GetString("baseSchoolCode", ""), "text");
                    }
                    else
                    {
                        objRecipient = notify.GetRecipientSpec(prefs.GetString("schoolCode", ""), "text");
                    }

                    RecipientTextSpecDto RecipientTextSpec = objRecipient.RecipientTextSpecDto;
                    // The spec is serialized into a string property, so the summary JSON below
                    // holds it as an escaped string nested inside the outer object.
                    notificationDetails.NotificationDetailsTextDto.RecipientSpec = JsonConvert.SerializeObject(RecipientTextSpec);
                }

                if (notificationDetails.NotificationDetailsEmailDto != null && notificationDetails.NotificationDetailsEmailDto.IsEnabled)
                {
                    RecipientDto objRecipient;
                    if (prefs.GetBoolean("DistrictNotify", false))
                    {
                        objRecipient = districtNotify.GetDistrictRecipientSpec(prefs.GetString("baseSchoolCode", ""), "email");
                    }
                    else
                    {
                        objRecipient = notify.GetRecipientSpec(prefs.GetString("schoolCode", ""), "email");
                    }

                    RecipientEmailSpecDto RecipientEmailSpec = objRecipient.RecipientEmailSpecDto;
                    notificationDetails.NotificationDetailsEmailDto.RecipientSpec = JsonConvert.SerializeObject(RecipientEmailSpec);
                }

                if (notificationDetails.NotificationDetailsVoiceDto != null && notificationDetails.NotificationDetailsVoiceDto.IsEnabled)
                {
                    RecipientDto objRecipient;
                    if (prefs.GetBoolean("DistrictNotify", false))
                    {
                        objRecipient = districtNotify.GetDistrictRecipientSpec(prefs.GetString("baseSchoolCode", ""), "voice");
                    }
                    else
                    {
                        objRecipient = notify.GetRecipientSpec(prefs.GetString("schoolCode", ""), "voice");
                    }
                    RecipientVoiceSpecDto RecipientVoiceSpec = objRecipient.RecipientVoiceSpecDto;
                    notificationDetails.NotificationDetailsVoiceDto.RecipientSpec = JsonConvert.SerializeObject(RecipientVoiceSpec);
                }

                // SERIALIZE OBJECT TO JSON STRING
                string strJson = JsonConvert.SerializeObject(notificationDetails);

                // SAVE OBJECT TO SHARED PREF
                notifyprefEditor.PutString("summary", strJson);
                // Written as true on each successful pass; this method never writes false for it.
                notifyprefEditor.PutBoolean("isFromFavOrHistory", true);

                // Keeps the stored DistrictNotify key either true or absent, never false: a false
                // or missing value removes the key, and a true value is written again.
                if (!prefs.GetBoolean("DistrictNotify", false))
                {
                    if (prefs.Contains("DistrictNotify"))
                    {
                        notifyprefEditor.Remove("DistrictNotify");
                    }
                }
                else
                {
                    notifyprefEditor.PutBoolean("DistrictNotify", true);
                }

                // Synchronous commit of everything still queued, including voiceFileName and code
                // 0, before the list refresh and activity launch, so anything reading these keys
                // after the launch sees the new values.
                notifyprefEditor.Commit();

                // Clears loader markers on the favorites or the history list, chosen by type.
                UpdateUIData(type);

                TabItemClicked = false;
                NotifyMainFragment.TabItemClicked = false;

                //LOAD SUMMARY SCREEN
                Activities.HomeActivity ah = (Activities.HomeActivity)activity;
                // The cast requires the activity to be HomeActivity; any other activity throws
                // into the catch below, and no summary screen opens.
                ah.StartActivity(typeof(Activities.NotifySummaryActivity));
            }
            catch (Exception ex)
            {
                // Also catches a null response from the Get* wrappers, which return null after
                // logging their own exception.
                TabItemClicked = false;
                NotifyMainFragment.TabItemClicked = false;
                Utils.LogException(activity, ex);

            }
        }
        #endregion




        #region Data To Summary
        /// <summary>
        /// Posts the list refresh to the UI thread and returns at once; the static list mutation
        /// and the adapter update both run later inside the posted lambda.
        /// </summary>
        private void UpdateUIData(int type)
        {
            try
            {
                //LOAD LIST WITH UPDATED DATA
                activity.RunOnUiThread(() =>
                {
                    // type 1 means favorites; any other value falls to the history branch.
                    if (type == (int)_listType.FAV)
                    {

                        // Select mutates each item in place and returns it, so ToList yields a new
                        // list of the same objects with IsLoader and IsDelete cleared.
                        Common.Reusables.favorites_list = Common.Reusables.favorites_list.Select(n =>
                        {
                            if (n.IsLoader)
                            {
                                n.IsLoader = false;
                            }
                            if (n.IsDelete)
                            {
                                n.IsDelete = false;
                            }
                            return n;
                        }).ToList();


                        // The adapter given to the constructor wins; otherwise the static
                        // favorites adapter is used. If neither exists, only the list is reset.
                        if (notifyDataAdapter != null)
                        {
                            notifyDataAdapter.UpdateList(activity, Common.Reusables.favorites_list);
                        }
                        else if (Common.Reusables.adapterFavStatic != null)
                        {
                            Common.Reusables.adapterFavStatic.UpdateList(activity, Common.Reusables.favorites_list);
                        }
                    }
                    else
                    {
                        // History items only have the loader marker reset; IsDelete is left as it
                        // is.
                        Common.Reusables.history_list = Common.Reusables.history_list.Select(n =>
                        {
                            if (n.IsLoader)
                            {
                                n.IsLoader = false;
                            }
                            return n;
                        }).ToList();

                        // Same adapter precedence as the favorites branch, using the static
                        // history adapter as the fallback.
                        if (notifyDataAdapter != null)
                        {
                            notifyDataAdapter.UpdateList(activity, Common.Reusables.history_list);
                        }
                        else if (Common.Reusables.adapterHisStatic != null)
                        {
                            Common.Reusables.adapterHisStatic.UpdateList(activity, Common.Reusables.history_list);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // This catch only covers posting the lambda, which runs later on the UI thread.
                TabItemClicked = false;
                NotifyMainFragment.TabItemClicked = false;
                Utils.LogException(activity, ex);
            }
        }
        #endregion


        #region DataPreparation 

        #region STUDENT AND STAFF
        /// <summary>
        /// Builds the student summary from a comma-separated ID list. On any failure it sets
        /// respError and returns without committing. The outer catch logs the exception and
        /// also sets respError.
        /// </summary>
        public async Task PrepareDataForStudents(NotificationDetails notificationDetails, string schoolcode, int type)
        {
            try
            {
                // Both lists start null; reaching the grade step means studentListDetails is
                // non-null, since every other branch returns first.
                List<StudentListResponse> studentListDetails = null;
                List<GradeLevelResponse> gradeListWithBlankStudents = null;
                // get student detail list based on IDs
                if (Utils.IsConnected(activity))
                {
                    // Sends the first individual entry's comma-separated StudentList along with
                    // the current user's GUID.
                    var studentDetailListResponse = await GetStudentDetails(notificationDetails.NotificationRecipientsIndividualDto[0].StudentList, schoolcode);

                    if (studentDetailListResponse.IsResponseSuccess)
                    {
                        studentListDetails = studentDetailListResponse.Response;
                        // A successful call with no data becomes an empty list, so whole grades
                        // can still be appended to it.
                        if (studentListDetails == null) studentListDetails = new List<StudentListResponse>();
                    }
                    else
                    {
                        if (studentDetailListResponse.IsUnauthorized)
                        {
                            activity.RunOnUiThread(() => { Utils.UnAuthorizedAlert(activity); });
                            respError = true;
                            return;
                        }

                        activity.RunOnUiThread(() => { Utils.ServiceResponseAlert(activity, studentDetailListResponse.ResponseMessage); });
                        respError = true;
                        return;
                    }
                }
                else
                {
                    activity.RunOnUiThread(() => { Utils.NetworkMessage(activity); });
                    respError = true;
                    return;
                }

                // GET LIST OF ALL GRADES BASED ON GRADE IDs
                if (notificationDetails.NotificationRecipientsAllDto != null && notificationDetails.NotificationRecipientsAllDto.Count > 0 &&
                    !string.IsNullOrEmpty(notificationDetails.NotificationRecipientsAllDto[0].GradeLevelIDs))
                {
                    // Grade IDs from the all-recipients entry are fetched as well, so a
                    // notification that names students and also targets whole grades lists both.
                    if (Utils.IsConnected(activity))
                    {
                        var gradeLevelDetailResponse = await GetGradeLevelDetails(notificationDetails.NotificationRecipientsAllDto[0].GradeLevelIDs, schoolcode);

                        if (gradeLevelDetailResponse.IsResponseSuccess)
                        {
                            gradeListWithBlankStudents = gradeLevelDetailResponse.Response;
                            if (gradeListWithBlankStudents == null) gradeListWithBlankStudents = new List<GradeLevelResponse>();
                        }
                        else
                        {
                            if (gradeLevelDetailResponse.IsUnauthorized)
                            {
                                activity.RunOnUiThread(() => { Utils.UnAuthorizedAlert(activity); });
                                respError = true;
                                return;
                            }

                            activity.RunOnUiThread(() => { Utils.ServiceResponseAlert(activity, gradeLevelDetailResponse.ResponseMessage); });
                            respError = true;
                            return;
                        }
                    }
                    else
                    {
                        activity.RunOnUiThread(() => { Utils.NetworkMessage(activity); });
                        respError = true;
                        return;
                    }
                }

                // ADD GRADES WITH BLANK STUDENTS
                if (gradeListWithBlankStudents != null && gradeListWithBlankStudents.Count > 0)
                {
                    foreach (GradeLevelResponse item in gradeListWithBlankStudents)
                    {
                        // Each whole grade becomes a row with TotalStudentsInGrade 0 and no
                        // students; the name builder prints it as "All Students" and the converter
                        // gives it an empty student list.
                        StudentListResponse res = new StudentListResponse() { GradeLevlelId = item.ID, GradeLevelName = item.Name, TotalStudentsInGrade = 0 };
                        studentListDetails.Add(res);
                    }
                }

                // PREPARE AND SAVE STUDENT NAMES
                StringBuilder studentNameStringBuilder = new StringBuilder();
                // Example: rows G1 (count 2: Ann, Bo) and G2 (count 0) produce "G1: Ann, Bo, G2:
                // All Students, " before trimming. A row with a nonzero count but an empty
                // Students list adds nothing, not even its grade name.
                for (int i = 0; i < studentListDetails.Count; i++)
                {
                    if (studentListDetails[i].TotalStudentsInGrade != 0)
                    {
                        for (int j = 0; j < studentListDetails[i].Students.Count; j++)
                        {
                            // The grade label is written once, before the first student of that
                            // grade.
                            if (j == 0)
                            {
                                // ADD GRADE NAMES
                                studentNameStringBuilder.Append(studentListDetails[i].GradeLevelName);
                                studentNameStringBuilder.Append(": ");
                            }

                            // ADD STUDENT NAMES
                            studentNameStringBuilder.Append(studentListDetails[i].Students[j].StudentName);
                            studentNameStringBuilder.Append(", ");
                        }
                    }
                    else
                    {
                        // ADD GRADE NAMES
                        studentNameStringBuilder.Append(studentListDetails[i].GradeLevelName);
                        studentNameStringBuilder.Append(": ");

                        // ADD STUDENT NAMES
                        studentNameStringBuilder.Append("All Students");
                        studentNameStringBuilder.Append(", ");
                    }
                }

                // Conversion runs before the empty check, but its result is stored only when names
                // were built.
                var studentsList = ConvertStudentListObjectForSummary(studentListDetails);
                if (studentNameStringBuilder.Length != 0)
                {
                    // Drops the final ", "; valid because a nonempty builder always ends with that
                    // two-character separator.
                    studentNameStringBuilder.Length -= 2;
                    notifyprefEditor.PutString("SelectedStudentsNames", studentNameStringBuilder.ToString());
                }
                else
                {
                    // No names at all: alert, set respError, clear the tap flags and refresh the
                    // list here, so the caller only repeats the flag reset.
                    activity.RunOnUiThread(() => { Utils.AlertMessage(activity, activity.Resources.GetString(Resource.String.ap_validation_noRecordsFound)); });
                    respError = true;
                    TabItemClicked = false;
                    NotifyMainFragment.TabItemClicked = false;
                    UpdateUIData(type);
                    return;
                }

                // Queues the per-grade structure and code 1, then commits; this commit also writes
                // anything PrepareDataForSummary queued earlier, such as voiceFileName.
                notifyprefEditor.PutString("SelectedStudentsDetalsList", JsonConvert.SerializeObject(studentsList));
                notifyprefEditor.PutInt("selectedItemInSendToScreen", 1);
                notifyprefEditor.Commit();
            }
            catch (Exception ex)
            {
                // Any throw, including one from the name loop, sets respError so the caller stops;
                // this path shows no alert, only the log entry.
                respError = true;
                Utils.LogException(activity, ex);
            }
        }

        /// <summary>
        /// Builds the staff summary from the first individual entry's StaffList. It uses the same
        /// connectivity, unauthorized and respError handling as the student path and stores code 2.
        /// </summary>
        public async Task PrepareDataForStaff(NotificationDetails notificationDetails, string schoolcode, int type)
        {
            try
            {
                List<StaffListResponse> staffListDetails = null;

                // get staff detail list based on IDs
                if (Utils.IsConnected(activity))
                {
                    var staffDetailListResponse = await GetStaffDetails(notificationDetails.NotificationRecipientsIndividualDto[0].StaffList, schoolcode);

                    if (staffDetailListResponse.IsResponseSuccess)
                    {
                        staffListDetails = staffDetailListResponse.Response;
                        if (staffListDetails == null) staffListDetails = new List<StaffListResponse>();
                    }
                    else
                    {
                        if (staffDetailListResponse.IsUnauthorized)
                        {
                            activity.RunOnUiThread(() => { Utils.UnAuthorizedAlert(activity); });
                            respError = true;
                            return;
                        }

                        activity.RunOnUiThread(() => { Utils.ServiceResponseAlert(activity, staffDetailListResponse.ResponseMessage); });
                        respError = true;
                        return;
                    }
                }
                else
                {
                    activity.RunOnUiThread(() => { Utils.NetworkMessage(activity); });
                    respError = true;
                    return;
                }

                List<StaffWithSelection> sd = new List<StaffWithSelection>();
                // Only the first response element is read; an empty response list makes this index
                // throw, and the catch turns that into respError.
                foreach (var item in staffListDetails[0].StaffListItems)
                {
                    // Every returned staff member is marked selected.
                    StaffWithSelection res = new StaffWithSelection() { StaffId = item.StaffId, FullName = item.StaffName, IsSelected = true };
                    sd.Add(res);
                }

                // TotalCount comes from the service rather than from the item count, and is stored
                // separately as SelectedStaffCount.
                StaffSelection staffSelection = new StaffSelection()
                {
                    TotalCount = staffListDetails[0].TotalCount,
                    StaffListItems = sd
                };

                StringBuilder staffNameStringBuilder = new StringBuilder();
                // The separator goes only between names, so A, B and C give "A, B, C" with nothing
                // to trim.
                for (int i = 0; i < staffSelection.StaffListItems.Count; i++)
                {
                    staffNameStringBuilder.Append(staffSelection.StaffListItems[i].FullName);
                    if (i < staffSelection.StaffListItems.Count - 1)
                    {
                        staffNameStringBuilder.Append(", ");
                    }
                }

                // Empty when the service returns no staff items; then the same no-records alert
                // and cleanup run as on the student path.
                if (staffNameStringBuilder.Length != 0)
                {
                    notifyprefEditor.PutString("SelectedStaffNames", staffNameStringBuilder.ToString());
                    notifyprefEditor.PutString("SelectedStaffCount", staffSelection.TotalCount.ToString());
                }
                else
                {
                    activity.RunOnUiThread(() => { Utils.AlertMessage(activity, activity.Resources.GetString(Resource.String.ap_validation_noRecordsFound)); });
                    respError = true;
                    TabItemClicked = false;
                    NotifyMainFragment.TabItemClicked = false;
                    UpdateUIData(type);
                    return;
                }

                // Queues the selected staff list and code 2, then commits all pending changes
                // together.
                notifyprefEditor.PutString("SelectedStaffDetalsList", JsonConvert.SerializeObject(staffSelection.StaffListItems));
                notifyprefEditor.PutInt("selectedItemInSendToScreen", 2);
                notifyprefEditor.Commit();
            }
            catch (Exception ex)
            {
                respError = true;
                Utils.LogException(activity, ex);
            }
        }
        #endregion STUDENT AND STAFF


        #region ALL STUDENTS
        /// <summary>
        /// School-mode whole-grade summary: fetches grade records for the first all-recipients
        /// entry's GradeLevelIDs and joins their names.
        /// </summary>
        public async Task PrepareDataForGradeLevel(NotificationDetails notificationDetails, string schoolcode, int type)
        {
            try
            {
                List<GradeLevelResponse> gradesList = null;

                // get grade level detail list based on IDs
                if (Utils.IsConnected(activity))
                {
                    var gradeLevelDetailsListResponse = await GetGradeLevelDetails(notificationDetails.NotificationRecipientsAllDto[0].GradeLevelIDs, schoolcode);

                    if (gradeLevelDetailsListResponse.IsResponseSuccess)
                    {
                        gradesList = gradeLevelDetailsListResponse.Response;
                        if (gradesList == null) gradesList = new List<GradeLevelResponse>();
                    }
                    else
                    {
                        if (gradeLevelDetailsListResponse.IsUnauthorized)
                        {
                            activity.RunOnUiThread(() => { Utils.UnAuthorizedAlert(activity); });
                            respError = true;
                            return;
                        }

                        activity.RunOnUiThread(() => { Utils.ServiceResponseAlert(activity, gradeLevelDetailsListResponse.ResponseMessage); });
                        respError = true;
                        return;
                    }
                }
                else
                {
                    activity.RunOnUiThread(() => { Utils.NetworkMessage(activity); });
                    respError = true;
                    return;
                }

                StringBuilder gradeNameStringBuilder = new StringBuilder();
                // Names keep the service's order; grades N1, N2 and N3 give "N1, N2, N3".
                for (int i = 0; i < gradesList.Count; i++)
                {
                    gradeNameStringBuilder.Append(gradesList[i].Name);
                    if (i < gradesList.Count - 1)
                    {
                        gradeNameStringBuilder.Append(", ");
                    }
                }

                // Empty when the service returns no grades, which leads to the no-records alert
                // and respError.
                if (gradeNameStringBuilder.Length != 0)
                {
                    notifyprefEditor.PutString("GradeNames", gradeNameStringBuilder.ToString());
                }
                else
                {
                    activity.RunOnUiThread(() => { Utils.AlertMessage(activity, activity.Resources.GetString(Resource.String.ap_validation_noRecordsFound)); });
                    respError = true;
                    TabItemClicked = false;
                    NotifyMainFragment.TabItemClicked = false;
                    UpdateUIData(type);
                    return;
                }
                // Code 3 is shared with the district variant, so both modes leave the same keys
                // behind.
                notifyprefEditor.PutInt("selectedItemInSendToScreen", 3);
                notifyprefEditor.Commit();
            }
            catch (Exception ex)
            {
                respError = true;
                Utils.LogException(activity, ex);
            }
        }


        /// <summary>
        /// District-mode variant with no network call: it builds names straight from the ID strings
        /// of every all-recipients entry, not just the first.
        /// </summary>
        public void PrepareDataForDistrictGradeLevel(NotificationDetails notificationDetails, string schoolcode, int type)
        {
            try
            {
                List<string> gradeListWithBlankStudents = new List<string>();
                StringBuilder gradeNameStringBuilder = new StringBuilder();
                // ADD GRADES WITH BLANK STUDENTS
                foreach (var notificationRecipientsAllDto in notificationDetails.NotificationRecipientsAllDto)
                {
                    // Splits on commas; an entry whose GradeLevelIDs is null throws here and goes
                    // to the catch.
                    gradeListWithBlankStudents.AddRange(notificationRecipientsAllDto.GradeLevelIDs.Split(",").ToList());
                }
                // Drops blank and whitespace-only parts and duplicates: "3,4" and "4,,5" yield 3,
                // 4 and 5.
                gradeListWithBlankStudents = gradeListWithBlankStudents.Where(x => !string.IsNullOrEmpty(x) && !string.IsNullOrWhiteSpace(x)).Distinct().ToList();

                for (int i = 0; i < gradeListWithBlankStudents.Count; i++)
                {
                    string grade = gradeListWithBlankStudents[i] ?? string.Empty;
                    // Replacing the whole string with a prefixed copy prepends "Grade ": "4"
                    // becomes "Grade 4", so the example above gives "Grade 3, Grade 4, Grade 5".
                    gradeNameStringBuilder.Append(grade.Replace(grade, "Grade " + grade));
                    if (i < gradeListWithBlankStudents.Count - 1)
                    {
                        gradeNameStringBuilder.Append(", ");
                    }
                }

                // Empty only when every ID part was blank, which triggers the no-records alert.
                if (gradeNameStringBuilder.Length != 0)
                {
                    notifyprefEditor.PutString("GradeNames", gradeNameStringBuilder.ToString());
                }
                else
                {
                    activity.RunOnUiThread(() => { Utils.AlertMessage(activity, activity.Resources.GetString(Resource.String.ap_validation_noRecordsFound)); });
                    respError = true;
                    TabItemClicked = false;
                    NotifyMainFragment.TabItemClicked = false;
                    UpdateUIData(type);
                    return;
                }
                // Same code 3 as the school path, committed with GradeNames.
                notifyprefEditor.PutInt("selectedItemInSendToScreen", 3);
                notifyprefEditor.Commit();
            }
            catch (Exception ex)
            {
                respError = true;
                Utils.LogException(activity, ex);
            }
        }

        #region SUPPORT METHOD

        /// <summary>
        /// Maps each response row to a StudentsByGradeLevel with every student marked selected.
        /// Rows with a zero or negative count get an empty student list, and a failure part way
        /// returns the rows converted so far.
        /// </summary>
        private List<StudentsByGradeLevel> ConvertStudentListObjectForSummary(List<StudentListResponse> studentListDetails)
        {
            List<StudentsByGradeLevel> studentsList = new List<StudentsByGradeLevel>();
            try
            {
                foreach (var grade in studentListDetails)
                {
                    List<StudentDetails> studentsInGrade = new List<StudentDetails>();
                    if (grade.TotalStudentsInGrade > 0)
                    {
                        foreach (var student in grade.Students)
                        {
                            StudentDetails sd = new StudentDetails() { FullName = student.StudentName, StudentId = student.StudentId, IsSelected = true };
                            studentsInGrade.Add(sd);
                        }
                    }

                    // TotalRowCount keeps the service count; the blank-grade rows added earlier
                    // carry 0 here.
                    StudentsByGradeLevel sgl = new StudentsByGradeLevel() { ID = grade.GradeLevlelId, GradeName = grade.GradeLevelName, TotalRowCount = grade.TotalStudentsInGrade, StudentDetails = studentsInGrade };
                    studentsList.Add(sgl);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
            return studentsList;
        }
        #endregion SUPPORT METHOD

        #endregion ALL STUDENTS


        #region GET DATA

        /// <summary>
        /// The request carries only the two school codes; callers pick the matching recording from
        /// the returned list. Returns null after logging if the call throws.
        /// </summary>
        public async Task<BaseEntity<List<RecordingResponse>>> GetRecordingFileName(int recordingID, string schoolcode, string loggedinSchoolcode)
        {
            try
            {
                NotifyFactory objNotifyFactory = NotifyFactory.GetInstance;
                INotify notify = objNotifyFactory.CreateNotifyInstance(NotifyTypeEnum.General);
                return await notify.GetRecordingList(schoolcode, loggedinSchoolcode);
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
                return null;
            }
        }

        /// <summary>
        /// Like the other wrappers, builds a General INotify from the singleton factory on each
        /// call. On a throw it logs and returns null, so a caller that reads IsResponseSuccess on
        /// that result lands in its own catch.
        /// </summary>
        public async Task<BaseEntity<List<StudentListResponse>>> GetStudentDetails(string studentIDs, string schoolcode)
        {
            try
            {
                NotifyFactory objNotifyFactory = NotifyFactory.GetInstance;
                INotify notify = objNotifyFactory.CreateNotifyInstance(NotifyTypeEnum.General);
                // The current user's GUID is passed along with the school code and the ID list.
                return await notify.GetStudentListForSummary(schoolcode, studentIDs, UserDetails.Instance.GetUserGuid());
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
                return null;
            }
        }


        /// <summary>
        /// Used both by the student path for whole grades and by the school-mode grade path.
        /// </summary>
        public async Task<BaseEntity<List<GradeLevelResponse>>> GetGradeLevelDetails(string gradeLevelIds, string schoolcode)
        {
            try
            {
                NotifyFactory objNotifyFactory = NotifyFactory.GetInstance;
                INotify notify = objNotifyFactory.CreateNotifyInstance(NotifyTypeEnum.General);
                return await notify.GetGradeListForSummary(schoolcode, gradeLevelIds);
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
                return null;
            }
        }


        /// <summary>
        /// Returns the staff records for the given comma-separated IDs, or null after logging if
        /// the call throws.
        /// </summary>
        public async Task<BaseEntity<List<StaffListResponse>>> GetStaffDetails(string staffIDs, string schoolcode)
        {
            try
            {
                NotifyFactory objNotifyFactory = NotifyFactory.GetInstance;
                INotify notify = objNotifyFactory.CreateNotifyInstance(NotifyTypeEnum.General);
                return await notify.GetStaffListForSummary(schoolcode, staffIDs);
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
                return null;
            }
        }

        /// <summary>
        /// Returns just the file name, or "" when the call reports failure or the list is empty. A
        /// non-numeric ID, or no recording with the ID (FirstOrDefault gives null before
        /// .FileName), throws and also ends in "" after logging.
        /// </summary>
        public async Task<string> GetRecordingFileName(string recordingId, string schoolcode, string loggedinSchoolcode)
        {
            try
            {
                string filename = "";

                int recID = Convert.ToInt32(recordingId);
                var recordingDetailResponse = await GetRecordingFileName(recID, schoolcode, loggedinSchoolcode);

                if (recordingDetailResponse.IsResponseSuccess)
                {
                    var recordingList = recordingDetailResponse.Response;
                    if (recordingList != null && recordingList.Count > 0)
                    {
                        filename = recordingList.FirstOrDefault(x => x.RecordingId == recID).FileName;
                    }
                }
                return filename;
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
                return "";
            }
        }
        #endregion




        #endregion
    }
}
