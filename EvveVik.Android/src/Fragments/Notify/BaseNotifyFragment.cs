/*
 * Prepares stored notification details for the summary step: it resolves recipients, the voice
 * recording and each channel's recipient spec, then writes the results into UserDetails.
 * PrepareDataForSummary drives the flow by awaiting the voice, send-to and individual checks one
 * after another. Each check calls the view model's service lookups and shows its own alert on
 * failure. Each also writes display text such as grade, student or staff names, plus the
 * 'selectedItemInSendToScreen' choice, into UserDetails for the summary screen to read. The
 * recording file-name helpers are separate lookups against the same recording list.
 */
using Android.Content;
using Android.OS;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using MvvmCross;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace EvveVik.Android.Fragments.Notify
{
    public class BaseNotifyFragment : BaseFragment
    {
        /// <summary>
        /// Every service lookup and recipient spec below goes through this property, and it is not
        /// created here, so a caller has to assign it before PrepareDataForSummary or any other
        /// public method runs.
        /// </summary>
        public NotifyViewModel viewModel { get; set; }

        /// <summary>
        /// Runs the voice, send-to and individual checks in that order, then stores the serialized
        /// notification under "summary". The result is true when any one check succeeded, so a
        /// failed lookup can still return true if another check passed. Exceptions are logged and
        /// yield false.
        /// </summary>
        public async Task<bool> PrepareDataForSummary(NotificationDetails notificationDetails, string schoolcode, string loggedinSchoolcode, string EvveVikUserName)
        {
            // Stays false when an exception is thrown before the three check results are combined.
            bool returnStatus = false;
            try
            {

                // The voice check also stamps EvveVikUserName onto the details, so it must run
                // before the serialization below.
                bool voiceCheck = await CheckForVoice(notificationDetails, EvveVikUserName, schoolcode, loggedinSchoolcode);
                // Each check is awaited on its own line before the results are combined, so all
                // three always run and may each show an alert, even when an earlier one failed; an
                // inline || would have skipped the later ones.
                bool sendToCheck = await CheckForSendTo(notificationDetails, schoolcode);
                bool individualCheck = await CheckFroIndividual(notificationDetails, schoolcode);

                returnStatus = voiceCheck || individualCheck || sendToCheck;
                // An empty student-contact list is replaced with null, so the serialized summary
                // carries null rather than an empty array.
                if (notificationDetails.NotificationRecipientsStudentContactDto != null && notificationDetails.NotificationRecipientsStudentContactDto.Count == 0)
                {
                    notificationDetails.NotificationRecipientsStudentContactDto = null;
                }

                // Read with a false default when the key is absent; the flag chooses where every
                // channel's recipient spec comes from, and it is re-saved or removed at the end.
                bool isFromDistrictNotify = UserDetails.GetItem("DistrictNotify", false);

                // For each enabled channel, the spec is fetched for the base school code in
                // district mode or the current school code otherwise, then stored on the DTO as a
                // JSON string, so the summary JSON nests it as text rather than as an object.
                if (notificationDetails.NotificationDetailsTextDto != null && notificationDetails.NotificationDetailsTextDto.IsEnabled)
                {
                    RecipientTextSpecDto recipientTextSpecDto;
                    if (isFromDistrictNotify)
                    {
                        recipientTextSpecDto = viewModel.GetDistrictRecipientSpec(UserDetails.GetItem("baseSchoolCode"), "text").RecipientTextSpecDto;
                    }
                    else
                    {
                        recipientTextSpecDto = viewModel.GetRecipientSpec(UserDetails.GetSchoolCode(), "text").RecipientTextSpecDto;
                    }

                    notificationDetails.NotificationDetailsTextDto.RecipientSpec = Newtonsoft.Json.JsonConvert.SerializeObject(recipientTextSpecDto);
                }

                if (notificationDetails.NotificationDetailsEmailDto != null && notificationDetails.NotificationDetailsEmailDto.IsEnabled)
                {
                    RecipientEmailSpecDto recipientEmailSpecDto;
                    if (isFromDistrictNotify)
                    {
                        recipientEmailSpecDto = viewModel.GetDistrictRecipientSpec(UserDetails.GetItem("baseSchoolCode"), "email").RecipientEmailSpecDto;
                    }
                    else
                    {
                        recipientEmailSpecDto = viewModel.GetRecipientSpec(UserDetails.GetSchoolCode(), "email").RecipientEmailSpecDto;
                    }

                    notificationDetails.NotificationDetailsEmailDto.RecipientSpec = Newtonsoft.Json.JsonConvert.SerializeObject(recipientEmailSpecDto);
                }


                // The voice channel spec is resolved separately from the recording file-name
                // lookup done in CheckForVoice.
                if (notificationDetails.NotificationDetailsVoiceDto != null && notificationDetails.NotificationDetailsVoiceDto.IsEnabled)
                {
                    RecipientVoiceSpecDto recipientVoiceSpecDto;
                    if (isFromDistrictNotify)
                    {
                        recipientVoiceSpecDto = viewModel.GetDistrictRecipientSpec(UserDetails.GetItem("baseSchoolCode"), "voice").RecipientVoiceSpecDto;
                    }
                    else
                    {
                        recipientVoiceSpecDto = viewModel.GetRecipientSpec(UserDetails.GetSchoolCode(), "voice").RecipientVoiceSpecDto;
                    }

                    notificationDetails.NotificationDetailsVoiceDto.RecipientSpec = Newtonsoft.Json.JsonConvert.SerializeObject(recipientVoiceSpecDto);
                }

                // Serialized only after the checks and the spec assignments, because those mutate
                // notificationDetails: the user name, the contact list and the RecipientSpec
                // strings.
                var strSummary = Newtonsoft.Json.JsonConvert.SerializeObject(notificationDetails);
                UserDetails.SaveItem("summary", strSummary);
                UserDetails.SaveItem("isFromFavOrHistory", true);
                // Re-saving or removing the key leaves 'DistrictNotify' present only in district
                // mode, so later reads with a false default see non-district when the key is gone.
                if (isFromDistrictNotify)
                {
                    UserDetails.SaveItem("DistrictNotify", true);
                }
                else
                {
                    if (UserDetails.ContainsKey("DistrictNotify"))
                    {
                        UserDetails.RemoveItem("DistrictNotify");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a spec lookup, replaces an earlier true result
                // with false.
                returnStatus = false;
                Utils.LogException(RequireActivity(), ex);
            }
            return returnStatus;
        }
        /// <summary>
        /// Only the first all-recipients entry decides the mode. With grade IDs, names are resolved
        /// through the school service or, in district mode, built locally from the IDs. With the
        /// all-grades or all-staff flag, only SendTo.All is recorded. A null or empty list returns
        /// false and saves nothing.
        /// </summary>
        private async Task<bool> CheckForSendTo(NotificationDetails notificationDetails, string schoolcode)
        {
            bool returnStatus = false;
            try
            {
                if (notificationDetails.NotificationRecipientsAllDto != null && notificationDetails.NotificationRecipientsAllDto.Count > 0)
                {
                    if (!string.IsNullOrEmpty(notificationDetails.NotificationRecipientsAllDto[0].GradeLevelIDs))
                    {
                        if (!UserDetails.GetItem("DistrictNotify",false))
                        {
                            returnStatus = await PrepareDataForGradeLevel(notificationDetails, schoolcode);
                        }
                        else
                        {
                            // District grade names are built from the raw IDs, with no service
                            // call and no network check.
                            returnStatus = PrepareDataForDistrictGradeLevel(notificationDetails);
                        }                       
                    }
                    else if (notificationDetails.NotificationRecipientsAllDto[0].AllGradeLevels
                        || notificationDetails.NotificationRecipientsAllDto[0].AllStaff)
                    {
                        // Records only the screen choice; the result stays false on this path.
                        UserDetails.SaveItem("selectedItemInSendToScreen", (int)SendTo.All);
                    }
                }
            }
            catch (Exception ex)
            {
                returnStatus = false;
                Utils.LogException(RequireActivity(), ex);
            }
            return returnStatus;
        }

        /// <summary>
        /// Collects grade IDs from every all-recipients entry, not just the first, drops blank
        /// pieces and duplicates, and labels each ID as 'Grade &lt;id&gt;'. Example: entries
        /// '3,5,,3' and '7' split into 3, 5, '', 3, 7; the filter and Distinct leave 3, 5, 7, which
        /// gives 'Grade 3, Grade 5, Grade 7'. Pieces are not trimmed, so ' 5' and '5' stay
        /// distinct. An entry whose GradeLevelIDs is null throws on Split, and that exception is
        /// logged and yields false.
        /// </summary>
        private bool PrepareDataForDistrictGradeLevel(NotificationDetails notificationDetails)
        {
            bool returnStatus = false;
            try
            {
                StringBuilder names = new StringBuilder();
                List<string> gradelevelIds = new List<string>();

                foreach (var item in notificationDetails.NotificationRecipientsAllDto)
                {
                    gradelevelIds.AddRange(item.GradeLevelIDs.Split(",").ToList());
                }
                //Remove duplicates if any
                gradelevelIds = gradelevelIds.Where(x => !string.IsNullOrEmpty(x) && !string.IsNullOrWhiteSpace(x)).Distinct().ToList();

                for (int i = 0; i < gradelevelIds.Count; i++)
                {
                    var name = gradelevelIds[i] ?? "";
                    var gradeName = name.Replace(name, "Grade " + name);
                    names.Append(gradeName);
                    // The separator goes only between items, so the saved text has no trailing
                    // comma.
                    if (i < gradelevelIds.Count - 1)
                    {
                        names.Append(", ");
                    }
                }
                // Empty only when every piece was blank; in that case the user is asked to check
                // the selection.
                if (names.Length > 0)
                {
                    UserDetails.SaveItem("GradeNames", names.ToString());
                    returnStatus = true;
                }
                else
                {
                    returnStatus = false;
                    Utils.AlertMessage(RequireActivity(), RequireActivity().Resources.GetString(Resource.String.checkSelection));
                }

                // Saved even when no names were found, so the send-to screen still opens on the
                // grade-level choice.
                UserDetails.SaveItem("selectedItemInSendToScreen", (int)SendTo.GradeLevel);
            }
            catch (Exception ex)
            {
                returnStatus = false;
                Utils.LogException(RequireActivity(), ex);
            }
            return returnStatus;
        }
        /// <summary>
        /// Returns true only on a successful response. The fetched grade names are saved as
        /// "GradeNames" for the summary.
        /// </summary>
        private async Task<bool> PrepareDataForGradeLevel(NotificationDetails notificationDetails, string schoolcode)
        {
            bool returnStatus;
            try
            {
                if (IsInternetAvailable())
                {
                    // Only the first entry's comma-separated IDs are sent, unlike the district
                    // path, which merges all entries.
                    var gradeLevelResult = await viewModel.GetGradeLevelDetails(notificationDetails.NotificationRecipientsAllDto[0].GradeLevelIDs, schoolcode);
                    if (gradeLevelResult.IsResponseSuccess)
                    {
                        List<GradeLevelResponse> gradeLevelDetails = gradeLevelResult.Response;
                        // A null response becomes an empty list, so 'GradeNames' is saved as an
                        // empty string and the result is still true.
                        if (gradeLevelDetails == null)
                        {
                            gradeLevelDetails = new List<GradeLevelResponse>();
                        }
                        UserDetails.SaveItem("GradeNames", string.Join(", ", gradeLevelDetails.Select(g => g.Name)));
                        UserDetails.SaveItem("selectedItemInSendToScreen", (int)SendTo.GradeLevel);
                        returnStatus = true;
                    }
                    else if (gradeLevelResult.IsUnauthorized)
                    {
                        // Unauthorized responses get their own alert, and other failures show the
                        // service's message; both return false.
                        returnStatus = false;
                        Utils.UnAuthorizedAlert(RequireActivity());
                    }                   
                    else
                    {
                        returnStatus = false;
                        Utils.ServiceResponseAlert(RequireActivity(), gradeLevelResult.ResponseMessage);
                    }
                }
                else
                {
                    returnStatus = false;
                    Utils.NetworkMessage(RequireActivity());
                }

            }
            catch (Exception ex)
            {
                returnStatus = false;
                Utils.LogException(RequireActivity(), ex);
            }
            return returnStatus;
        }
        /// <summary>
        /// Stamps the user name on the details, then, only for a recorded ('REC') voice message,
        /// looks up that recording's file name and saves it as 'voiceFileName'. The method returns
        /// true only when there is no voice DTO or its message type is not 'REC'.
        /// </summary>
        private async Task<bool> CheckForVoice(NotificationDetails notificationDetails, string EvveVikUserName, string schoolcode, string loggedinSchoolcode)
        {
            bool returnStatus = false;
            try
            {
                notificationDetails.EvveVikUserName = EvveVikUserName;
                if (notificationDetails.NotificationDetailsVoiceDto != null && notificationDetails.NotificationDetailsVoiceDto.MessageType == "REC")
                {

                    if (Utils.IsConnected(RequireActivity()))
                    {
                        // For recorded messages, VoiceMessage holds the numeric recording ID; a
                        // non-numeric value throws FormatException, which is logged and yields
                        // false.
                        int recordingID = Convert.ToInt32(notificationDetails.NotificationDetailsVoiceDto.VoiceMessage);
                        // Recordings are listed for the target school as seen from the logged-in
                        // school, the same pair that GetRecordingFileNameDistrictTask takes.
                        var recordingsResult = await viewModel.GetRecordingList(schoolcode, loggedinSchoolcode);
                        if (recordingsResult.IsResponseSuccess)
                        {
                            var recordingList = recordingsResult.Response;
                            // When the list is null or empty, no file name is saved.
                            if (recordingList != null && recordingList.Count > 0)
                            {
                                var recordingFileName = recordingList.FirstOrDefault(x => x.RecordingId == recordingID).FileName;
                                UserDetails.SaveItem("voiceFileName", recordingFileName);
                            }

                        }
                        else if (recordingsResult.IsUnauthorized)
                        {
                            returnStatus = false;
                            Utils.UnAuthorizedAlert(RequireActivity());
                        }
                        else
                        {
                            returnStatus = false;
                            Utils.ServiceResponseAlert(RequireActivity(), recordingsResult.ResponseMessage);
                        }
                    }
                    else
                    {
                        returnStatus = false;
                        Utils.NetworkMessage(RequireActivity());
                    }
                }
                else
                {
                    returnStatus = true;
                }
            }
            catch (Exception ex)
            {
                returnStatus = false;
                Utils.LogException(RequireActivity(), ex);
            }
            return returnStatus;
        }
        /// <summary>
        /// Returns true when there are no individual recipients at all. Otherwise the first entry
        /// picks the path, and a student list takes precedence over a staff list; when both lists
        /// are empty the result is false, with no alert and nothing saved.
        /// </summary>
        private async Task<bool> CheckFroIndividual(NotificationDetails notificationDetails, string schoolcode)
        {
            bool returnStatus = false;
            try
            {
                if (notificationDetails.NotificationRecipientsIndividualDto != null && notificationDetails.NotificationRecipientsIndividualDto.Count > 0)
                {
                    if (!string.IsNullOrEmpty(notificationDetails.NotificationRecipientsIndividualDto[0].StudentList))
                    {
                        returnStatus = await PrepareDataForStudents(notificationDetails, schoolcode);
                    }
                    else if (!string.IsNullOrEmpty(notificationDetails.NotificationRecipientsIndividualDto[0].StaffList))
                    {
                        returnStatus = await PrepareDataForStaff(notificationDetails, schoolcode);
                    }
                }
                else
                {
                    returnStatus = true;
                }
            }
            catch (Exception ex)
            {
                returnStatus = false;
                Utils.LogException(RequireActivity(), ex);
            }
            return returnStatus;
        }
        /// <summary>
        /// Builds the student summary from the first individual entry's student list plus any whole
        /// grades named in the first all-recipients entry. Both service results are merged into one
        /// list, rendered into 'SelectedStudentsNames' and converted into
        /// 'SelectedStudentsDetalsList'. Intermediate results are overwritten, so the returned
        /// value depends on whether any name text was produced, not on the earlier service
        /// outcomes.
        /// </summary>
        private async Task<bool> PrepareDataForStudents(NotificationDetails notificationDetails, string schoolcode)
        {
            bool returnStatus;
            try
            {
                // Starts empty so the merge and rendering steps still work when the student lookup
                // fails or the device is offline.
                List<StudentListResponse> studentListDetails = new List<StudentListResponse>();
                if (IsInternetAvailable())
                {
                    var studentResult = await viewModel.GetStudentDetails(notificationDetails.NotificationRecipientsIndividualDto[0].StudentList, schoolcode, UserDetails.GetUserGuid());
                    if (studentResult.IsResponseSuccess)
                    {
                        studentListDetails = studentResult.Response;
                        if (studentListDetails == null)
                        {
                            studentListDetails = new List<StudentListResponse>();
                        }
                        returnStatus = true;
                    }
                    else if (studentResult.IsUnauthorized)
                    {
                        returnStatus = false;
                        Utils.UnAuthorizedAlert(RequireActivity());
                    }                    
                    else
                    {
                        returnStatus = false;
                        Utils.ServiceResponseAlert(RequireActivity(), studentResult.ResponseMessage);
                    }
                }
                else
                {
                    returnStatus = false;
                    Utils.NetworkMessage(RequireActivity());
                }
                // Stays null unless the grade lookup succeeds, in which case the merge step below
                // adds nothing.
                List<GradeLevelResponse> gradeLevelDetails = null;

                if (notificationDetails.NotificationRecipientsAllDto != null && notificationDetails.NotificationRecipientsAllDto.Count > 0)
                {
                    if (!string.IsNullOrEmpty(notificationDetails.NotificationRecipientsAllDto[0].GradeLevelIDs) && IsInternetAvailable())
                    {
                        var gradeLevelResult = await viewModel.GetGradeLevelDetails(notificationDetails.NotificationRecipientsAllDto[0].GradeLevelIDs, schoolcode);
                        if (gradeLevelResult.IsResponseSuccess)
                        {
                            gradeLevelDetails = gradeLevelResult.Response;
                            if (gradeLevelDetails == null)
                            {
                                gradeLevelDetails = new List<GradeLevelResponse>();
                            }
                            returnStatus = true;
                        }
                        else if (gradeLevelResult.IsUnauthorized)
                        {
                            returnStatus = false;
                            Utils.UnAuthorizedAlert(RequireActivity());
                        }                       
                        else
                        {
                            returnStatus = false;
                            Utils.ServiceResponseAlert(RequireActivity(), gradeLevelResult.ResponseMessage);
                        }
                    }
                    else
                    {
                        returnStatus = false;
                        Utils.NetworkMessage(RequireActivity());
                    }
                }

                if (gradeLevelDetails != null && gradeLevelDetails.Count > 0)
                {
                    foreach (var item in gradeLevelDetails)
                    {
                        // Each fetched grade becomes an entry with TotalStudentsInGrade 0; the
                        // rendering below shows such an entry as 'All Students', and the summary
                        // conversion gives it an empty student list.
                        StudentListResponse studentListResponse = new StudentListResponse() { GradeLevlelId = item.ID, GradeLevelName = item.Name, TotalStudentsInGrade = 0 };
                        studentListDetails.Add(studentListResponse);
                    }
                }

                // Example: grade 'Grade 1' with students S1 and S2, plus whole grade 'Grade 2',
                // renders as 'Grade 1: S1, S2, Grade 2: All Students, ' before the trailing
                // separator is trimmed.
                StringBuilder names = new StringBuilder();
                for (int i = 0; i < studentListDetails.Count; i++)
                {
                    // A non-zero count means explicit students, and the grade label is written
                    // once, before the first student; a non-zero count with an empty Students list
                    // adds nothing.
                    if (studentListDetails[i].TotalStudentsInGrade!=0)
                    {
                        for (int j = 0; j < studentListDetails[i].Students.Count; j++)
                        {
                            if (j==0)
                            {
                                names.Append(studentListDetails[i].GradeLevelName);
                                names.Append(": ");
                            }
                            names.Append(studentListDetails[i].Students[j].StudentName);
                            names.Append(", ");
                        }
                    }
                    else
                    {
                        names.Append(studentListDetails[i].GradeLevelName);
                        names.Append(": ");
                        names.Append("All Students");
                        names.Append(", ");
                    }
                }
                var studentListDetailsForSummary = ConvertStudentListObjectForSummary(studentListDetails);
                if (names.Length > 0)
                {
                    // Every part ends with ', ', so removing the last two characters drops the
                    // trailing separator.
                    names.Length -= 2;
                    UserDetails.SaveItem("SelectedStudentsNames", names.ToString());
                    returnStatus = true;
                }
                else
                {
                    returnStatus = false;
                    Utils.AlertMessage(RequireActivity(), RequireActivity().Resources.GetString(Resource.String.checkSelection));
                }

                // Saved whatever the name result, together with the send-to choice, so the
                // selection reflects whatever was retrieved.
                UserDetails.SaveItem("SelectedStudentsDetalsList", Newtonsoft.Json.JsonConvert.SerializeObject(studentListDetailsForSummary));
                UserDetails.SaveItem("selectedItemInSendToScreen", (int)SendTo.Students);
            }
            catch (Exception ex)
            {
                returnStatus = false;
                Utils.LogException(RequireActivity(), ex);
            }
            return returnStatus;
        }
        /// <summary>
        /// Maps each grade entry to a StudentsByGradeLevel with every student marked selected.
        /// Entries with TotalStudentsInGrade of zero or less get an empty student list and carry
        /// that count as TotalRowCount. If an exception occurs, it is logged and the grades
        /// converted so far are returned.
        /// </summary>
        private List<StudentsByGradeLevel> ConvertStudentListObjectForSummary(List<StudentListResponse> studentListDetails)
        {
            List<StudentsByGradeLevel> studentByGradeLevels = new List<StudentsByGradeLevel>();
            try
            {
                foreach (var gradeLevel in studentListDetails)
                {
                    List<StudentDetails> studentDetails = new List<StudentDetails>();
                    if (gradeLevel.TotalStudentsInGrade > 0)
                    {
                        foreach (var student in gradeLevel.Students)
                        {
                            StudentDetails studentDetail = new StudentDetails()
                            {
                                FullName = student.StudentName,
                                StudentId = student.StudentId,
                                IsSelected = true
                            };
                            studentDetails.Add(studentDetail);
                        }
                    }
                    StudentsByGradeLevel studentByGradeLevel = new StudentsByGradeLevel()
                    {
                        ID = gradeLevel.GradeLevlelId,
                        GradeName = gradeLevel.GradeLevelName,
                        TotalRowCount = gradeLevel.TotalStudentsInGrade,
                        StudentDetails = studentDetails
                    };
                    studentByGradeLevels.Add(studentByGradeLevel);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
            return studentByGradeLevels;
        }

        /// <summary>
        /// Fetches the staff named in the first individual entry's staff list and builds the
        /// summary from the first response entry only. Each staff item becomes a selected
        /// StaffWithSelection, and the names are joined with ', ' and saved together with the
        /// response's TotalCount as text. As with students, the final result depends on whether any
        /// name text was produced.
        /// </summary>
        public async Task<bool> PrepareDataForStaff(NotificationDetails notificationDetails, string schoolcode)
        {
            bool returnStatus = false;
            try
            {
                List<StaffListResponse> staffListDetails = new List<StaffListResponse>();
                if (IsInternetAvailable())
                {
                    var staffResult = await viewModel.GetStaffDetails(notificationDetails.NotificationRecipientsIndividualDto[0].StaffList, schoolcode);
                    if (staffResult.IsResponseSuccess)
                    {
                        staffListDetails = staffResult.Response;
                        if (staffListDetails == null)
                        {
                            staffListDetails = new List<StaffListResponse>();
                        }
                        returnStatus = true;
                    }
                    else if (staffResult.IsUnauthorized)
                    {
                        returnStatus = false;
                        Utils.UnAuthorizedAlert(RequireActivity());
                    }                    
                    else
                    {
                        returnStatus = false;
                        Utils.ServiceResponseAlert(RequireActivity(), staffResult.ResponseMessage);
                    }
                }
                else
                {
                    returnStatus = false;
                    Utils.NetworkMessage(RequireActivity());
                }

                List<EvveVik.Entity.Common.StaffWithSelection> staffList = new List<EvveVik.Entity.Common.StaffWithSelection>();

                foreach (var staffItem in staffListDetails[0].StaffListItems)
                {
                    EvveVik.Entity.Common.StaffWithSelection project = new EvveVik.Entity.Common.StaffWithSelection()
                    {
                        StaffId = staffItem.StaffId,
                        FullName = staffItem.GetStaffFullName(),
                        IsSelected = true,
                    };
                    staffList.Add(project);
                }
                EvveVik.Entity.StaffSelection staffDetails = new EvveVik.Entity.StaffSelection
                {
                    TotalCount = staffListDetails[0].TotalCount,
                    StaffListItems = staffList
                };

                StringBuilder names = new StringBuilder();
                for (int i = 0; i < staffDetails.StaffListItems.Count; i++)
                {
                    names.Append(staffDetails.StaffListItems[i].GetStaffFullName());
                    if (i < staffDetails.StaffListItems.Count - 1)
                    {
                        names.Append(", ");
                    }
                }
                if (names.Length > 0)
                {
                    returnStatus = true;
                    UserDetails.SaveItem("SelectedStaffNames", names.ToString());
                    // TotalCount comes from the service response, not from the number of names
                    // built here.
                    UserDetails.SaveItem("SelectedStaffCount", staffDetails.TotalCount.ToString());
                }
                else
                {
                    returnStatus = false;
                    Utils.AlertMessage(RequireActivity(), RequireActivity().Resources.GetString(Resource.String.checkSelection));
                }

                // Saved even when no names were built, together with the send-to choice.
                UserDetails.SaveItem("SelectedStaffDetalsList", Newtonsoft.Json.JsonConvert.SerializeObject(staffDetails.StaffListItems));
                UserDetails.SaveItem("selectedItemInSendToScreen", (int)SendTo.Staff);

            }
            catch (Exception ex)
            {
                returnStatus = false;
                Utils.LogException(RequireActivity(), ex);
            }
            return returnStatus;
        }

        /// <summary>
        /// Uses the same school code for both the target and the logged-in school. Returns an empty
        /// string when the response fails or the list is empty, and any exception, such as a
        /// non-numeric ID, is logged and also gives an empty string.
        /// </summary>
        public async Task<string> GetRecordingFileName(string recordingId, string schoolcode)
        {
            try
            {
                string filename = "";
                int recID = Convert.ToInt32(recordingId);
                var recordingsResult = await viewModel.GetRecordingList(schoolcode, schoolcode);
                if (recordingsResult.IsResponseSuccess)
                {
                    var recordingList = recordingsResult.Response;
                    if (recordingList != null && recordingList.Count > 0)
                    {
                        filename = recordingList.FirstOrDefault(x => x.RecordingId == recID).FileName;
                    }
                }
                return filename;
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
                return "";
            }
        }
        /// <summary>
        /// Same lookup as GetRecordingFileName, but with a separate logged-in school code, matching
        /// the call that CheckForVoice makes.
        /// </summary>
        public async Task<string> GetRecordingFileNameDistrictTask(string recordingId, string schoolcode, string loggedinSchoolcode)
        {
            try
            {
                string filename = "";
                int recID = Convert.ToInt32(recordingId);
                var recordingsResult = await viewModel.GetRecordingList(schoolcode,loggedinSchoolcode);
                if (recordingsResult.IsResponseSuccess)
                {
                    var recordingList = recordingsResult.Response;
                    if (recordingList != null && recordingList.Count > 0)
                    {
                        filename = recordingList.FirstOrDefault(x => x.RecordingId == recID).FileName;
                    }
                }
                return filename;
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
                return "";
            }
        }
    }
}
