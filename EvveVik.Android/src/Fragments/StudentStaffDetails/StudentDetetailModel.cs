/*
 * Carries four settable values, Name, ID, Inital and APID, with no logic.
 */
namespace EvveVik.Android.Fragments.StudentStaffDetails
{
    public class StudentDetetailModel
    {
        public string Name { get; set; }
        public int ID { get; set; }
        public string Inital { get; set; }
        public string APID { get; set; }
    }
}
