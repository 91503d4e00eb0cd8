/*
 * Which contact channels receive a notification, with one flag set per delivery type covering
 * student, staff and contact targets. Email splits by school or personal and primary or alternate
 * addresses. Voice splits by mobile, household, home and office phones, and text offers mobile
 * numbers only. RecipientDto bundles the three sets.
 */
namespace EvveVik.Entity
{
    public class RecipientDto
    {
        /// <summary>
        /// No argument is checked, so a null spec is stored as null; the setters allow replacing
        /// any of the three later.
        /// </summary>
        public RecipientDto(RecipientEmailSpecDto recipientEmailSpecDto, RecipientVoiceSpecDto recipientVoiceSpecDto, RecipientTextSpecDto recipientTextSpecDto)
        {
            this.RecipientEmailSpecDto = recipientEmailSpecDto;
            this.RecipientVoiceSpecDto = recipientVoiceSpecDto;
            this.RecipientTextSpecDto = recipientTextSpecDto;
        }
        public RecipientEmailSpecDto RecipientEmailSpecDto { get; set; }
        public RecipientVoiceSpecDto RecipientVoiceSpecDto { get; set; }
        public RecipientTextSpecDto RecipientTextSpecDto { get; set; }
    }

    public class RecipientEmailSpecDto
    {
        public bool StudentEmail { get; set; }
        public bool StaffSchoolEmail { get; set; }
        public bool StaffPersonalEmail { get; set; }
        public bool ContactPrimaryEmail { get; set; }
        public bool ContactAlternateEmail { get; set; }
    }

    public class RecipientVoiceSpecDto
    {
        public bool StudentMobile { get; set; }
        public bool StudentHouseholdPhone { get; set; }
        public bool StaffMobile { get; set; }
        public bool StaffHomePhone { get; set; }
        public bool ContactMobile { get; set; }
        public bool ContactHouseholdPhone { get; set; }
        public bool ContactOfficePhone { get; set; }
    }

    public class RecipientTextSpecDto
    {
        public bool StudentMobile { get; set; }
        public bool StaffMobile { get; set; }
        public bool ContactMobile { get; set; }
    }
}
