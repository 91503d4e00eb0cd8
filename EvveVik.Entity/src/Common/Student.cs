/*
 * Implements IStudentBase over student fields, deriving the display id, full name and initials,
 * with subclasses that add an attendance label or emergency contact details.
 */
using System;
using EvveVik.Entity.Common;

namespace EvveVik.Entity.Common
{
    public class StudentBase : IStudentBase
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// APId
        /// </summary>
        public string APId { get; set; }

        public string Name { get; set; }

        public string Initials { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string MiddleName { get; set; }

        /// <summary>
        /// Prefixes the id with "#", so "1234" gives "#1234"; APId.ToString() throws
        /// NullReferenceException when APId is null.
        /// </summary>
        public string GetAPID()
        {
            return "#" + APId.ToString();
        }

        public virtual string GetAPIdSubTitle()
        {
            return "#" + APId.ToString();
        }

        /// <summary>
        /// Needs both FirstName and LastName; if either is null or empty the whole Name is returned
        /// instead.
        /// </summary>
        public virtual string GetFullName()
        {
            if (string.IsNullOrEmpty(FirstName) || string.IsNullOrEmpty(LastName))
                return Name;
            return FirstName + " " + LastName;

        }

        /// <summary>
        /// A stored Initials value wins; otherwise the first letters of FirstName and LastName are
        /// upper-cased and joined, so "ana" and "lee" give "AL", and a missing part adds nothing.
        /// </summary>
        public virtual string GetIntials()
        {

            if (string.IsNullOrEmpty(Initials)) {
                return (!string.IsNullOrEmpty(FirstName) ? FirstName.Substring(0, 1).ToUpper() : "")
                    + (!string.IsNullOrEmpty(LastName) ? LastName.Substring(0, 1).ToUpper() : "");
            }
            return Initials;
        }
        public int GetStudentId()
        {
            return Id;
        }
    }

    public class DailyAttendanceStudent : StudentBase
    {
        public string Attendance { get; set; }
        /// <summary>
        /// Appends the attendance text, giving "#1234 | Tardy".
        /// </summary>
        public override string GetAPIdSubTitle()
        {
            return "#" + APId.ToString() + " | " + Attendance;
        }
    }

    public class StudentEmergency : StudentBase
    {
        public string Relationship { get; set; }
        public string HomePhone { get; set; }
        public string Mobile { get; set; }
        public string OfficePhone { get; set; }
        public string OfficeEmail { get; set; }
        public string HomeEmail { get; set; }
    }
}
