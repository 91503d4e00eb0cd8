// Stand-in for the school's web API server: the shape of data.json, the school database it serves.
using System.Collections.Generic;
using EvveVik.Entity;
using Newtonsoft.Json;

namespace EvveVik.SchoolApi
{
    public class SchoolData
    {
        public DistrictRow District { get; set; }
        public List<SchoolRow> Schools { get; set; }
        public CommonData Common { get; set; }
        public List<UserRow> Users { get; set; }
        public List<StudentRow> Students { get; set; }
        public List<StaffRow> Staff { get; set; }
        public List<SectionRow> Sections { get; set; }
        public List<IncidentRow> Incidents { get; set; }
        public List<NotificationRow> Notifications { get; set; }
    }

    public class DistrictRow
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string BaseSchool { get; set; }
    }

    public class SchoolRow
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int SchoolId { get; set; }
        public int YearId { get; set; }
        public string DistrictCode { get; set; }
        public bool APNotify { get; set; }
        public bool APNotifyEnabled { get; set; }
        public bool SendNotifications { get; set; }
        public string CallerId { get; set; }
        public List<GradeLevelResponse> Grades { get; set; }
        /// <summary>The school's own recordings; when absent the common ones are listed.</summary>
        public List<RecordingResponse> Recordings { get; set; }
    }

    public class CommonData
    {
        public List<Infraction> Infractions { get; set; }
        public List<BaseInfraction> Places { get; set; }
        public List<BaseInfraction> Actions { get; set; }
        public List<RelationshipResponse> Relationships { get; set; }
        public List<GradeMarkingPeroid> MarkingPeriods { get; set; }
        public List<string> Skills { get; set; }
        public List<RotationRow> Rotations { get; set; }
        public List<ScheduleRotationDto> CourseLengths { get; set; }
        public List<RecordingResponse> Recordings { get; set; }
        /// <summary>Rows of [ID, RecipientType, MessageType, NotificationTo, SendNotification].</summary>
        public List<object[]> NotifySettings { get; set; }
        public Dictionary<string, string> Pages { get; set; }
    }

    public class RotationRow
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<ScheduleRotationDto> Days { get; set; }
    }

    public class UserRow
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public bool TwoFactor { get; set; }
        public bool Enrolled { get; set; }
        public bool DistrictNotify { get; set; }
        public List<UserSchoolRow> Schools { get; set; }
    }

    /// <summary>The user's account in one school database; schools sharing an RS4Guid share its password.</summary>
    public class UserSchoolRow
    {
        public string SchoolCode { get; set; }
        public string UserGuid { get; set; }
        public string ApUserName { get; set; }
        public string RS4Guid { get; set; }
        public string Password { get; set; }
        public bool Notify { get; set; }
        public ModuleRights Rights { get; set; }
    }

    public class PersonRow
    {
        public int Id { get; set; }
        public string APId { get; set; }
        public string School { get; set; }
        public string First { get; set; }
        public string Last { get; set; }
        public string Middle { get; set; }
        public string Gender { get; set; }
        public string Status { get; set; }
        public string BirthDate { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public List<AttendanceRow> Attendance { get; set; } = new List<AttendanceRow>();
        public string FullName => First + " " + Last;
        public string Initials => (First ?? " ").Substring(0, 1) + (Last ?? " ").Substring(0, 1);
    }

    public class StudentRow : PersonRow
    {
        public int Grade { get; set; }
        public string HomeRoom { get; set; }
        public string Language { get; set; }
        public string Ethnicity { get; set; }
        public string Bus { get; set; }
        public int EntryDays { get; set; }
        public List<ContactRow> Contacts { get; set; } = new List<ContactRow>();
        public List<int> Sections { get; set; } = new List<int>();
        /// <summary>Section id → grade per grading marking period (ApMarkingPeriodId 1..4).</summary>
        public Dictionary<string, List<string>> Marks { get; set; } = new Dictionary<string, List<string>>();
        /// <summary>Section id → comment marking period id → comment.</summary>
        public Dictionary<string, Dictionary<string, string>> Comments { get; set; } = new Dictionary<string, Dictionary<string, string>>();
        public List<PenaltyRow> Penalties { get; set; } = new List<PenaltyRow>();
    }

    public class StaffRow : PersonRow
    {
        public string Position { get; set; }
        public string Department { get; set; }
    }

    public class ContactRow
    {
        public int Id { get; set; }
        public string First { get; set; }
        public string Last { get; set; }
        public string Relationship { get; set; }
        public bool Emergency { get; set; }
        public bool Household { get; set; }
        public bool Primary { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Office { get; set; }
        public string Email { get; set; }
        public string AltEmail { get; set; }
        public string Employer { get; set; }
    }

    /// <summary>One attendance mark; D is the day relative to today (0 = today, -1 = yesterday).</summary>
    public class AttendanceRow
    {
        public int D { get; set; }
        /// <summary>Absent, Tardy, Dismissal or Other.</summary>
        public string Type { get; set; }
        public string Code { get; set; }
        public string Time { get; set; }
        public string Comment { get; set; }
    }

    public class PenaltyRow
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public double Outstanding { get; set; }
        public double Served { get; set; }
    }

    public class SectionRow
    {
        public int Id { get; set; }
        public string School { get; set; }
        public string Course { get; set; }
        public string Name { get; set; }
        public bool Honors { get; set; }
        public int Teacher { get; set; }
        public string Room { get; set; }
        public string Period { get; set; }
        public string Time { get; set; }
        /// <summary>Rotation id → ids of the rotation days the section meets.</summary>
        public Dictionary<string, List<int>> Meets { get; set; }
        /// <summary>Course length id (CourseLengths).</summary>
        public int Length { get; set; }
    }

    /// <summary>
    /// An incident. Official ones are the school's discipline history; the others were entered
    /// through the app and wait in the submittal list until submitted or removed.
    /// </summary>
    public class IncidentRow
    {
        public int Id { get; set; }
        public string School { get; set; }
        public List<int> StudentIds { get; set; } = new List<int>();
        public int D { get; set; }
        public List<int> Infractions { get; set; } = new List<int>();
        public List<int> Places { get; set; } = new List<int>();
        public List<ActionRow> Actions { get; set; } = new List<ActionRow>();
        public List<int> Teachers { get; set; } = new List<int>();
        public string Comments { get; set; }
        public string FollowUp { get; set; }
        public bool Submitted { get; set; }
        public bool Official { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>The incident's lines with their own ids, made from the lists above when loading.</summary>
        [JsonIgnore] public List<IncidentLine> InfractionLines { get; set; }
        [JsonIgnore] public List<IncidentLine> PlaceLines { get; set; }
        [JsonIgnore] public List<IncidentLine> ActionLines { get; set; }
        [JsonIgnore] public List<IncidentLine> TeacherLines { get; set; }
    }

    public class IncidentLine
    {
        public int Id { get; set; }
        public int ListId { get; set; }
        public int D { get; set; }
    }

    public class ActionRow
    {
        public int Id { get; set; }
        public int D { get; set; }
    }

    /// <summary>A seeded notification. Kind holds F (favorite), H (history) and/or D (draft).</summary>
    public class NotificationRow
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string School { get; set; }
        public string Kind { get; set; }
        public int D { get; set; }
        public string Text { get; set; }
        public string Subject { get; set; }
        public string Voice { get; set; }
        public string CreatedBy { get; set; }
        public bool District { get; set; }
        public string Recipients { get; set; }
    }
}
