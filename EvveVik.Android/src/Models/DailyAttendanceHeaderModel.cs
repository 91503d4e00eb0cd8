/*
 * Holds a header's count and title as text, and its color both as an Android Color and as a
 * string.
 */
using Android.Graphics;

namespace EvveVik.Android.Models
{
    public class DailyAttendanceHeaderModel
    {
        public string mCount { get; set; }

        public string mTitle { get; set; }

        public Color ColorCode { get; set; }

        public string ColorCodeString { get; set; }

        public DailyAttendanceHeaderModel()
        {
        }
    }
}
