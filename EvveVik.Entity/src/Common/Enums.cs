/*
 * Numbered enums for search, account, notify, district notify, staff and student kinds, int
 * constants for grade selection state, attendance tab kinds, and the interface that student rows
 * expose for display.
 */
namespace EvveVik.Entity.Common
{
    /// <summary>
    /// SearchTypeEnum and the next five enums start at 1, so an unset value of 0 matches no named
    /// member.
    /// </summary>
    public enum SearchTypeEnum
    {
        RegularSearch = 1,
        Standard,
        SEARCH,
        RS4
    }

    public enum AccountTypeEnum
    {
        RegularAccount = 1,
        Standard,
        EVVEVIK,
        Revere,
        Service,
        Remote,
        AndroidApp
    }

    public enum NotifyTypeEnum
    {
        RegularNotify = 1,
        Standard,
        EVVEVIK,
        General,
        Default,
        Notification,
        Student,
        SendNotify,
        APNotify,
        SchoolNotify,
        GetRelationship
    }


    public enum DistrictNotifyTypeEnum
    {
        RegularDistrictNotify = 1,
        Standard,
        General,
        Default,
        Remote,
        AndroidApp,
        SendNotify,
        DistrictNotify,
        RecipientRelationships
    }


    public enum StaffTypeEnum
    {
        RegularStaff = 1,
        Standard,
        Revere
    }

    public enum StudentTypeEnum
    {
        RegularSearch = 1,
        /// <summary>
        /// Student repeats the value 1 of RegularSearch, so the two compare equal and Standard
        /// continues at 2.
        /// </summary>
        Student = 1,
        Standard,
        EVVEVIK,
        Revere,
        Settings,
        Active
    }

    /// <summary>
    /// Values of StudentsByGradeLevel.GradeSelectionState: 0 none, 1 all, 2 some students.
    /// </summary>
    public static class GradeLevelEnum
    {
        public const int Deselected = 0;
        public const int SelectedAll = 1;
        public const int SelectedIndividual = 2;
    }

    /// <summary>
    /// Implicit values run Present 0, Tardy 1, Absent 2, which do not match the codes of
    /// AttendanceType, so casting between the two enums mixes up states.
    /// </summary>
    public enum AttendanceTabType
    {
        Present,
        Tardy,
        Absent
    }
   
   
    public interface IStudentBase
	{
		string GetIntials();

		string GetFullName();

		string GetAPIdSubTitle();

		string GetAPID();

        int GetStudentId();
    }
}
