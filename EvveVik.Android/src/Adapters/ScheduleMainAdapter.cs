/*
 * Binds one day's class periods into schedule cards that show block, time, room, course and
 * teacher. When the adapter is built for the current day, each bound card also compares the device
 * clock with the period's start and end. The running period's number badge and card switch to the
 * highlighted backgrounds, and the last period stays highlighted once it has ended.
 */
using Android.App;
using EvveVik.Android.Common;
using EvveVik.Entity;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    public class ScheduleMainAdapter : RecyclerView.Adapter
    {
        private readonly List<SchedulePeriod> scheduleList;
        private readonly Activity activity;
        /// <summary>
        /// Fixed at construction. When false, no period is checked against the clock and binding
        /// sets no backgrounds.
        /// </summary>
        private readonly bool isCurrentDay;

        public ScheduleMainAdapter(List<SchedulePeriod> _scheduleList, Activity _activity, bool _isCurrentDay)
        {
            activity = _activity;
            scheduleList = _scheduleList;
            isCurrentDay = _isCurrentDay;
        }

        public override int ItemCount => scheduleList.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var viewHolder = holder as ScheduleMainHolder;
                var item = scheduleList[position];

                viewHolder.PeriodNumber.Text = item.Block;
                viewHolder.FromTime.Text = item.PeriodTime;
                viewHolder.RoomNo.Text = item.GetRoomName();

                viewHolder.Subject.Text = item.CourseName;
                viewHolder.ProfessorName.Text = item.TeacherName;

                if (isCurrentDay)
                    CheckForCurrentPeriod(viewHolder.PeriodNumberLayout, viewHolder.Main, item, position);
            }
            catch (Exception ex)
            {
                // Binding failures, such as a missing holder view, are logged through the activity
                // and do not stop the list.
                Utils.LogException(activity, ex);
            }
        }

        private void CheckForCurrentPeriod(global::Android.Widget.LinearLayout periodNumber, global::Android.Widget.RelativeLayout main, SchedulePeriod item, int position)
        {
            try
            {
                // Each time is expected as an hour part followed by a minute part, both integer
                // strings. Anything that fails to parse drops to the catch below.
                var start = item.GetPeriodStartByTime();
                var end = item.GetPeriodEndByTime();

                var start_span = new TimeSpan(int.Parse(start[0]), int.Parse(start[1]), 0);
                var end_span = new TimeSpan(int.Parse(end[0]), int.Parse(end[1]), 0);

                var AMConversion = new TimeSpan(12, 0, 0); // to convert 12-hrs time format to 24-hrs format

                // Hours 0 to 5 are treated as afternoon times: 02:15 becomes 14:15, while 08:30 or
                // 11:45 stay as they are.
                if (Math.Truncate(start_span.TotalHours) < 6)
                    start_span = start_span.Add(AMConversion);

                if (Math.Truncate(end_span.TotalHours) < 6)
                    end_span = end_span.Add(AMConversion);

                // Only the time of day is compared, so the schedule's date plays no part here.
                var now = DateTime.Now.TimeOfDay;

                //checking-out the current period no.
                if ((now > start_span) && (now < end_span))
                {
                    // Both bounds are strict, so at exactly the start or end time the period is
                    // not treated as running.
                    periodNumber.SetBackgroundResource(Resource.Drawable.periodNumberCurrent);
                    main.SetBackgroundResource(Resource.Drawable.scheduleItemBackground_current);
                }
                else if ((position == (scheduleList.Count - 1)) && (now > end_span))// for last period, we need to add extra timing to highlight period no.
                {
                    // Example: if the last period ends at 15:10, any later time keeps it
                    // highlighted, because the strict check above no longer matches.
                    periodNumber.SetBackgroundResource(Resource.Drawable.periodNumberCurrent);
                    main.SetBackgroundResource(Resource.Drawable.scheduleItemBackground_current);
                }
                else
                {
                    // Every branch sets both backgrounds, so a recycled card never keeps another
                    // period's highlight.
                    periodNumber.SetBackgroundResource(Resource.Drawable.periodNumberBackground);
                    main.SetBackgroundResource(Resource.Drawable.scheduleItemBackground);
                }
            }
            catch (Exception)
            {
                // A parse failure or a missing minute part falls back to the plain backgrounds
                // instead of failing the bind.
                periodNumber.SetBackgroundResource(Resource.Drawable.periodNumberBackground);
                main.SetBackgroundResource(Resource.Drawable.scheduleItemBackground);
            }

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(global::Android.Views.ViewGroup parent, int viewType)
        {
            return new ScheduleMainHolder(global::Android.Views.LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_schedule_item, parent, false));
        }
    }

    /// <summary>
    /// Holds the schedule card's views. They are found once when the holder is created, so binding
    /// only has to set values.
    /// </summary>
    public class ScheduleMainHolder : RecyclerView.ViewHolder
    {
        public global::Android.Widget.TextView PeriodNumber { get; set; }
        public global::Android.Widget.TextView FromTime { get; set; }
        public global::Android.Widget.TextView ToTime { get; set; }
        public global::Android.Widget.TextView RoomNo { get; set; }
        public global::Android.Widget.TextView Subject { get; set; }
        public global::Android.Widget.TextView ProfessorName { get; set; }
        public global::Android.Widget.RelativeLayout Main { get; set; }
        public global::Android.Widget.LinearLayout PeriodNumberLayout { get; set; }

        public ScheduleMainHolder(global::Android.Views.View itemView) : base(itemView)
        {
            PeriodNumber = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.periodNumber);
            FromTime = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.fromTime);
            ToTime = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.toTime);
            RoomNo = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.roomNumber);
            Subject = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.subject);
            ProfessorName = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.professorName);
            Main = itemView.FindViewById<global::Android.Widget.RelativeLayout>(Resource.Id.main);
            PeriodNumberLayout = itemView.FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.periodNumberLayout);
        }
    }
}
