/*
 * Holds a person's first and last name, an APId string and a checked flag. Clone copies the three
 * strings and always returns the copy unchecked, so a selection never carries over to it.
 */
using EvveVik.Entity;
using Android.Text;

namespace EvveVik.Android.Models
{
    class IncidentStudentStaffModel
    {

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string APId { get; set; }

        public bool FieldChecked { get; set; }

        public IncidentStudentStaffModel Clone()
        {
            return new IncidentStudentStaffModel
            {
                FirstName=this.FirstName,
                LastName=this.LastName,
                APId=this.APId,
                FieldChecked=false
            };
        }

    }
}
