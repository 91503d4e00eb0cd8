// Stand-in for Android.Icu.Util.Calendar: a moment in the phone's time zone with field access (phone stand-in).
using System;

namespace Android.Icu.Util
{
    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        DayOfMonth = 5,
    }

    public class Calendar : Java.Lang.Object
    {
        DateTime local;

        Calendar(DateTime local)
        {
            this.local = local;
        }

        /// <summary>A calendar set to now, in the phone's (this machine's) time zone.</summary>
        public static Calendar Instance => new Calendar(DateTime.Now);

        public long TimeInMillis
        {
            get => new DateTimeOffset(local).ToUnixTimeMilliseconds();
            set => local = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;
        }

        /// <summary>Year, month (0-11) or day of month.</summary>
        public int Get(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Year: return local.Year;
                case CalendarField.Month: return local.Month - 1;
                default: return local.Day;
            }
        }

        /// <summary>Sets a field; values out of range roll over into the next field, as the phone's lenient calendar does.</summary>
        public void Set(CalendarField field, int value)
        {
            var d = local;
            var time = d.TimeOfDay;
            switch (field)
            {
                case CalendarField.Year:
                    local = new DateTime(value, 1, 1).AddMonths(d.Month - 1).AddDays(d.Day - 1) + time;
                    break;
                case CalendarField.Month:
                    local = new DateTime(d.Year, 1, 1).AddMonths(value).AddDays(d.Day - 1) + time;
                    break;
                default:
                    local = new DateTime(d.Year, d.Month, 1).AddDays(value - 1) + time;
                    break;
            }
        }
    }
}
