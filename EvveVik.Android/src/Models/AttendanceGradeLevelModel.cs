/*
 * Holds a student's name, a TextPic string and a description for one grade-level row.
 */
namespace EvveVik.Android.Models
{
    public class AttendanceGradeLevelModel
    {
        public string StudentName { get; set; }

        public string TextPic { get; set; }

        public string StudentDesc { get; set; }

        public AttendanceGradeLevelModel()
        {
        }
    }
}
