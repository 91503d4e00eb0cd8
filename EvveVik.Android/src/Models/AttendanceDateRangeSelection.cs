/*
 * Holds one selectable date-range field with its checked and visible flags and an API key.
 */
using Android.Text;

namespace EvveVik.Android.Models
{
    public class AttendanceDateRangeSelection
    {
        public string Field { get; set; }
        public bool IsChecked { get; set; }
        public bool IsVisible { get; set; }

        public string APIKey { get; set; }
    }
}
