namespace EvveVik.Entity.Common
{
    public enum SearchTypeEnum
    {
        RegularSearch = 1
    }

    public enum AccountTypeEnum
    {
        RegularAccount = 1
    }

    public enum NotifyTypeEnum
    {
        RegularNotify = 1
    }


    public enum DistrictNotifyTypeEnum
    {
        RegularDistrictNotify = 1
    }


    public enum StaffTypeEnum
    {
        RegularStaff = 1
    }

    public enum StudentTypeEnum
    {
        RegularSearch = 1
    }
   
   
    /// <summary>
    /// Shared display contract for student-like rows.
    /// </summary>
    public interface IStudentBase
	{
		string GetIntials();

		string GetFullName();

		string GetAPIdSubTitle();

		string GetAPID();

        int GetStudentId();
    }
}
