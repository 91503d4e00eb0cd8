// Stand-in for Android.Widget.DatePicker (phone stand-in): the date shown in a date picker dialog (month 0-11, as Android counts).
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }
        public long MinDate { get; set; }
        public long MaxDate { get; set; }

        public DateTime DateTime => new DateTime(Year, Month + 1, DayOfMonth);

        public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
    }
}
