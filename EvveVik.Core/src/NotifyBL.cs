using EvveVik.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvveVik.Core
{
    /// <summary>
    /// Formats grade names and notification settings for display and for sending.
    /// </summary>
    public class NotifyBL
    {
        #region Public Methods
        /// <summary>
        /// Api response is supposed contain only numbers to identify grade levels
        ///Identifier will be used while sending push to EvveVik server
        ///This function is to append Grade before Number as value (e.g. Grade 1)
        /// </summary>
        /// <param name="gradeLevelResponses"></param>
        /// <returns>Grades with Grade Identifier</returns>
        public List<GradeLevelResponse> AppendGradeText(List<GradeLevelResponse> gradeLevelResponses)
        {
            // The list is changed in place. Calling this twice gives "Grade Grade 1".
            for (var i = 0; i < gradeLevelResponses.Count; i++)
            {
                // A null name becomes "Grade " with nothing after it.
                var value = (gradeLevelResponses[i].Name ?? "");
                gradeLevelResponses[i].Name = "Grade " + value;
            }
            return gradeLevelResponses;
        }

        /// <summary>
        /// Api response is supposed contain only numbers to identify grade levels
        ///Identifier will be used while sending push to EvveVik server
        ///This function is to append Grade before Number as value (e.g. Grade 1)
        /// </summary>
        /// <param name="studentListResponses"></param>
        /// <returns>Students List with Grades with Grade Identifier</returns>
        public List<StudentListResponse> AppendGradeTextToStudentResponse(List<StudentListResponse> studentListResponses)
        {
            // The list is changed in place. It must run only once per response, or the prefix is
            // doubled.
            for (var i = 0; i < studentListResponses.Count; i++)
            {
                var value = (studentListResponses[i].GradeLevelName ?? "");
                studentListResponses[i].GradeLevelName = "Grade " + value;
            }
            return studentListResponses;
        }

        /// <summary>
        /// This function format the notify setting response to fill and display the notify settings in UI
        /// </summary>
        /// <param name="notifySettingsTable"></param>
        /// <param name="schoolCode"></param>
        /// <returns>Notify Setting list</returns>
        public BaseEntity<List<NotifySettingsResponse>> GetNotifySettings(List<NotifySettingsTable> notifySettingsTable, string schoolCode)
        {
            var baseResponse = new BaseEntity<List<NotifySettingsResponse>>();
            // A null or empty table, or no rows for the school, returns a response whose Response
            // is left unset and whose success flag is not set by this method.
            if (notifySettingsTable != null && notifySettingsTable.Count > 0)
            {
                var notifyList = notifySettingsTable
                    .Where(x=>x.SchoolCode == schoolCode)
                    .ToList();
                if (notifyList != null && notifyList.Count != 0)
                {
                    baseResponse.Response = notifyList.Select(x =>
                    new NotifySettingsResponse
                    {
                        ID = x.ID,
                        MessageType = x.MessageType,
                        NotificationTo = x.NotificationTo,
                        RecipientType = x.RecipientType,
                        SendNotification = x.SendNotification
                    }).ToList();
                    baseResponse.IsResponseSuccess = true;
                }
            }
            return baseResponse;
        }

        /// <summary>
        /// This function format the notify setting response for Send Notify as per the notify setting selected by user
        /// </summary>
        /// <param name="notifySettings"></param>
        /// <param name="type"></param>
        /// <returns>Notify Setting list</returns>
        public RecipientDto GetFilteredRecipientSpec(List<NotifySettingsResponse> notifySettings, string type)
        {
            RecipientDto recipientDto = null;
            // The type must be exactly "email", "voice" or "text", matched case-sensitively. Any
            // other value returns null.
            switch (type)
            {
                case "email":
                    // Each First call throws InvalidOperationException if the matching row is
                    // missing, so the settings must hold every listed combination for the type.
                    var emailNotifySettings = notifySettings.Where(x => x.MessageType == "E-Mail").ToList();
                    recipientDto = new RecipientDto(
                        new RecipientEmailSpecDto
                        {
                            StudentEmail = emailNotifySettings.First(x => x.RecipientType == "Student" && x.NotificationTo == "Student E-Mail").SendNotification == "Y",
                            ContactAlternateEmail = emailNotifySettings.First(x => x.RecipientType == "Contact" && x.NotificationTo == "Alternate E-Mail").SendNotification == "Y",
                            ContactPrimaryEmail = emailNotifySettings.First(x => x.RecipientType == "Contact" && x.NotificationTo == "Primary E-Mail").SendNotification == "Y",
                            StaffPersonalEmail = emailNotifySettings.First(x => x.RecipientType == "Staff" && x.NotificationTo == "Personal E-Mail").SendNotification == "Y",
                            StaffSchoolEmail = emailNotifySettings.First(x => x.RecipientType == "Staff" && x.NotificationTo == "School E-Mail").SendNotification == "Y",
                        }, null, null
                        );
                    break;

                case "voice":
                    var voiceNotifySettings = notifySettings.Where(x => x.MessageType == "Voice").ToList();
                    var recipientVoiceSpecDto = new RecipientVoiceSpecDto
                    {
                        StudentMobile = voiceNotifySettings.First(x => x.RecipientType == "Student" && x.NotificationTo == "Mobile").SendNotification == "Y",
                        StudentHouseholdPhone = voiceNotifySettings.First(x => x.RecipientType == "Student" && x.NotificationTo == "Household Phone").SendNotification == "Y",
                        ContactHouseholdPhone = voiceNotifySettings.First(x => x.RecipientType == "Contact" && x.NotificationTo == "Household Phone").SendNotification == "Y",
                        ContactOfficePhone = voiceNotifySettings.First(x => x.RecipientType == "Contact" && x.NotificationTo == "Office Phone").SendNotification == "Y",
                        ContactMobile = voiceNotifySettings.First(x => x.RecipientType == "Contact" && x.NotificationTo == "Mobile").SendNotification == "Y",
                        StaffMobile = voiceNotifySettings.First(x => x.RecipientType == "Staff" && x.NotificationTo == "Mobile").SendNotification == "Y",
                        StaffHomePhone = voiceNotifySettings.First(x => x.RecipientType == "Staff" && x.NotificationTo == "Home Phone").SendNotification == "Y"
                    };
                    // Only the spec for the chosen type is filled in. The other two are passed as
                    // null.
                    recipientDto = new RecipientDto(null, recipientVoiceSpecDto, null);
                    break;

                case "text":
                    var textNotifySettings = notifySettings.Where(x => x.MessageType == "Text").ToList();
                    var recipientTextSpecDto = new RecipientTextSpecDto
                    {
                        StudentMobile = textNotifySettings.First(x => x.RecipientType == "Student" && x.NotificationTo == "Mobile").SendNotification == "Y",
                        ContactMobile = textNotifySettings.First(x => x.RecipientType == "Contact" && x.NotificationTo == "Mobile").SendNotification == "Y",
                        StaffMobile = textNotifySettings.First(x => x.RecipientType == "Staff" && x.NotificationTo == "Mobile").SendNotification == "Y"
                    };
                    recipientDto = new RecipientDto(null, null, recipientTextSpecDto);
                    break;
            }

            return recipientDto;
        }

        /// <summary>
        /// Sort function to Set Parents at the top
        /// </summary>
        /// <param name="relationshipResponses"></param>
        /// <returns>Notify Setting to show type list</returns>
        public List<RelationshipResponse> SortRelationshipOrder(List<RelationshipResponse> relationshipResponses)
        {
            // The match ignores case and surrounding spaces. Only the first "father" and first
            // "mother" entries are moved. A null Name makes this throw.
            var father = relationshipResponses.FirstOrDefault(x => x.Name.ToLower().Trim() == "father");
            var mother = relationshipResponses.FirstOrDefault(x => x.Name.ToLower().Trim() == "mother");
            var listtoresponse = new List<RelationshipResponse>();
            if (father != null)
            {
                // Removing these items also changes the caller's list.
                relationshipResponses.Remove(father);
                listtoresponse.Add(father);
            }
            if (mother != null)
            {
                relationshipResponses.Remove(mother);
                listtoresponse.Add(mother);
            }
            // All remaining entries are sorted by name, with the default comparer, after father
            // and then mother.
            relationshipResponses = relationshipResponses.OrderBy(s => s.Name).ToList();
            listtoresponse.AddRange(relationshipResponses);
            return listtoresponse;
        }
        #endregion

    }
}
