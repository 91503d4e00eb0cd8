/*
 * Full description of a notification: identity, scheduling, and draft, favorite and delete state.
 * It holds one optional settings object per channel (email, voice, text) and three lists of
 * recipient rules. Each channel object points back to its parent through NotificationDetailsDto,
 * so a graph linked both ways forms a cycle that a JSON serializer has to deal with. School, year
 * and notification ids are strings here.
 */
using System;
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class NotificationDetails
    {
        public string NotificationId { get; set; }
        public string NotificationName { get; set; }
        public string SchoolCode { get; set; }
        public string SchoolID { get; set; }
        public string YearID { get; set; }
        public string CreatedBy { get; set; }
        public bool IsDraft { get; set; }
        public bool IsFavorite { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// SendAt is a non-nullable DateTime, so an unset value is DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime SendAt { get; set; }
        public string RecipientsDescription { get; set; }
        public string EvveVikUserName { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Only this id is typed as a nullable Guid; NotificationId is a string.
        /// </summary>
        public Guid? ArchiveNotificationId { get; set; }
        public bool IsDistrictNotify { get; set; }

        public NotificationDetailsEmailDto NotificationDetailsEmailDto { get; set; }
        public NotificationDetailsVoiceDto NotificationDetailsVoiceDto { get; set; }
        public NotificationDetailsTextDto NotificationDetailsTextDto { get; set; }
        public List<NotificationRecipientsAllDto> NotificationRecipientsAllDto { get; set; }
        public List<NotificationRecipientsIndividualDto> NotificationRecipientsIndividualDto { get; set; }
        public List<NotificationRecipientsStudentContactDto> NotificationRecipientsStudentContactDto { get; set; }
    }

    public class NotificationDetailsEmailDto
    {
        /// <summary>
        /// AttachmentDto is a public field, not a property; Newtonsoft.Json serializes public
        /// fields by default, but tools that only read properties will skip it.
        /// </summary>
        public List<AttachmentDto> AttachmentDto;
        public string NotificationId { get; set; }
        public string FromAddress { get; set; }
        public string DisplayName { get; set; }
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }

        /// <summary>
        /// RecipientSpec, OrderId, Exception and IsCancelled recur in every channel object, so each
        /// channel keeps its own order id, error text and cancel state.
        /// </summary>
        public string RecipientSpec { get; set; }
        public bool IsEnabled { get; set; }
        public string OrderId { get; set; }
        public string Exception { get; set; }
        public bool IsCancelled { get; set; }

        public NotificationDetails NotificationDetailsDto { get; set; }
    }
    public class AttachmentDto
    {
        public string AttachmentName { get; set; }
        public string Attachment { get; set; }
        public string FilePath { get; set; }
    }
    public class NotificationDetailsVoiceDto
    {
        public string NotificationId { get; set; }
        public string MessageType { get; set; }
        public string VoiceMessage { get; set; }
        public string RecipientSpec { get; set; }
        public bool IsEnabled { get; set; }
        /// <summary>
        /// NoOfRedials is a string, so any count has to be parsed by whoever uses it.
        /// </summary>
        public string NoOfRedials { get; set; }
        public string OrderId { get; set; }
        public string Exception { get; set; }
        public bool IsCancelled { get; set; }

        public NotificationDetails NotificationDetailsDto { get; set; }
    }

    public class NotificationDetailsTextDto
    {
        public string NotificationId { get; set; }
        public string TextMessage { get; set; }
        public string RecipientSpec { get; set; }
        public bool IsEnabled { get; set; }
        public string OrderId { get; set; }
        public string Exception { get; set; }
        public bool IsCancelled { get; set; }

        public NotificationDetails NotificationDetailsDto { get; set; }
    }

    public class NotificationRecipientsAllDto
    {
        public string SchoolCode { get; set; }
        public string SchoolID { get; set; }
        public string YearID { get; set; }
        public bool AllGradeLevels { get; set; }
        public bool AllStaff { get; set; }
        /// <summary>
        /// GradeLevelIDs, StudentList and StaffList each hold several ids as one string; these
        /// types fix no separator.
        /// </summary>
        public string GradeLevelIDs { get; set; }
    }
    public class NotificationRecipientsIndividualDto
    {
        public string SchoolCode { get; set; }
        public string SchoolID { get; set; }
        public string YearID { get; set; }
        public string StudentList { get; set; }
        public string StaffList { get; set; }
    }
    public class NotificationRecipientsStudentContactDto
    {
        public bool SendToStudents { get; set; }
        public bool SendToContacts { get; set; }
        public bool Household { get; set; }
        public bool NonHousehold { get; set; }
        /// <summary>
        /// OnlyToPrimary is nullable, so it has a third, unset state besides true and false.
        /// </summary>
        public bool? OnlyToPrimary { get; set; }
        /// <summary>
        /// Relationships is a single string, unlike NotifyRelationshipRequest, which uses a list.
        /// </summary>
        public string Relationships { get; set; }
    }
}
