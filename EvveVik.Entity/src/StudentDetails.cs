/*
 * A student row with names, initials, photo bytes and a selection flag.
 */
namespace EvveVik.Entity
{
    public class StudentDetails
    {
        public int StudentId { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Initials { get; set; }
        public byte[] Photo { get; set; }
        public bool IsSelected { get; set; }

        public StudentDetails()
        {
        }

        /// <summary>
        /// Sets every field except Initials, which stays null; the photo array is stored by
        /// reference, not copied.
        /// </summary>
        public StudentDetails(
            int studentID,
            string fullName,
            string firstName,
            string lastName,
            byte[] photo,
            bool isSelected
            )
        {
            StudentId = studentID;
            FullName = fullName;
            FirstName = firstName;
            LastName = lastName;
            Photo = photo;
            IsSelected = isSelected;
        }
    }
}
