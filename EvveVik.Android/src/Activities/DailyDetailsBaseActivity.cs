/*
 * Base activity for screens that show details for one day, picked from a pop-up Telerik
 * RadCalendarView. OnCreate sets SelectedDate to today as an invariant "yyyy-MM-dd" string.
 * Subclasses must assign Date, MonthYear, Day and Progress before calling InitCalenderViews,
 * because SetDateHeader and the listeners write into those views. When a date is picked,
 * SelectedDatesChangedListener updates SelectedDate and the headers, restyles the calendar cells
 * and calls UpdateUIOnCalenderEvent so the subclass can reload. CalendarCustomizationRule restyles
 * the day-name row.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Icu.Util;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Com.Telerik.Android.Common;
using Com.Telerik.Widget.Calendar;
using Com.Telerik.Widget.Calendar.Decorations;
using System;
using System.Collections.Generic;
using CultureInfo = System.Globalization.CultureInfo;
using EvveVik.Android.Common;

namespace EvveVik.Android.Activities
{
    public abstract class DailyDetailsBaseActivity : BaseActivity
    {

        /// <summary>
        /// Always kept in invariant "yyyy-MM-dd" form, because SetDateHeader parses it with the
        /// invariant culture.
        /// </summary>
        public string SelectedDate { get; set; }
        public TextView Date { get; set; }
        public TextView MonthYear { get; set; }
        public TextView Day { get; set; }
        public LinearLayout Progress { get; set; }

        public ISharedPreferences Prefs { get; set; }
        public RelativeLayout CalendarDisplay { get; set; }
        public TextView CalendarTodayDat { get; set; }
        public TextView CalendarHeaderPickedDate { get; set; }
        public TextView CalendarTodayDate { get; set; }
        public ImageView CalendarNextMonth { get; set; }
        public ImageView CalendarPreviousMonth { get; set; }
        /// <summary>
        /// ICU calendar that myCalendar_TodayClick moves back to today. It keeps the time of day
        /// from when InitCalenderViews obtained it.
        /// </summary>
        public Calendar Calendar { get; set; }
        public RadCalendarView CalendarView { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SelectedDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            Prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
        }


        /// <summary>
        /// Gets the calendar views, hides the pop-up and shows the current month in its header. It
        /// preselects today by passing the current instant in milliseconds as the only selected
        /// date. The listener, styles and click handlers are attached after that.
        /// </summary>
        public void InitCalenderViews()
        {
            CalendarView = FindViewById<RadCalendarView>(Resource.Id.CalendarView);
            CalendarDisplay = FindViewById<RelativeLayout>(Resource.Id.CalendarDisplay);
            CalendarDisplay.Visibility = ViewStates.Gone;
            CalendarTodayDate = FindViewById<TextView>(Resource.Id.txtCalenderDailyDetails);
            CalendarHeaderPickedDate = FindViewById<TextView>(Resource.Id.CalendarHeaderPickedDate);
            CalendarHeaderPickedDate.Text = $"{ DateTime.Now:MMM yyyy}";
            CalendarNextMonth = FindViewById<ImageView>(Resource.Id.CalendarNextMonth);
            CalendarPreviousMonth = FindViewById<ImageView>(Resource.Id.CalendarPrevMonth);
            CalendarView.CustomizationRule = new CalendarCustomizationRule();
            Calendar = Calendar.Instance;
            var list = new List<Java.Lang.Long> { (Java.Lang.Long)Calendar.TimeInMillis };
            CalendarView.SelectedDates = list;
            SetDateHeader();
            CalendarView.OnSelectedDatesChangedListener = new SelectedDatesChangedListener(this);
            LoadCalendarStyle();
            SetEventListeners();
        }

        private void SetDateHeader()
        {
            // SpecifyKind only marks the parsed value as local and leaves its fields unchanged.
            // The three header views get the day number, the abbreviated month with the year, and
            // the full weekday name.
            var date = DateTime.SpecifyKind(DateTime.Parse(SelectedDate, CultureInfo.InvariantCulture), DateTimeKind.Local);
            Date.Text = date.ToString("dd");
            MonthYear.Text = date.ToString("MMM yyyy");
            Day.Text = date.ToString("dddd");
        }

        private void SetEventListeners()
        {
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (sender, e) => { OnBackPressed(); };
            FindViewById<RelativeLayout>(Resource.Id.dateDisplay).Click += DateSelectedListener;
            CalendarNextMonth.Click += myCalendarView_NextChange;
            CalendarPreviousMonth.Click += myCalendarView_PrevChange;
            CalendarTodayDate.Click += myCalendar_TodayClick;
            // Tapping the month header in the pop-up closes the pop-up.
            CalendarHeaderPickedDate.Click += (sender, e) =>
            {
                CalendarDisplay.Visibility = ViewStates.Gone;
                Progress.Visibility = ViewStates.Visible;
                Progress.Visibility = ViewStates.Gone;
            };
        }
        /// <summary>
        /// Points the calendar back at today without going through the selection listener's code
        /// here. It sets day, month and year on the shared Calendar, where ICU months are
        /// zero-based, so the .NET month minus 1. It then selects that instant and shows its month.
        /// </summary>
        void myCalendar_TodayClick(object sender, EventArgs e)
        {
            try
            {
                CalendarHeaderPickedDate.Text = $"{DateTime.Now:MMM yyyy}";
                CalendarDisplay.Visibility = ViewStates.Gone;
                CalendarView.ClearAnimation();
                var day = 0;
                day = int.Parse($"{DateTime.Now:dd}");
                Calendar.Set(global::Android.Icu.Util.CalendarField.DayOfMonth, day);
                Calendar.Set(global::Android.Icu.Util.CalendarField.Month, DateTime.Now.Month - 1);
                Calendar.Set(global::Android.Icu.Util.CalendarField.Year, DateTime.Now.Year);
                var list = new List<Java.Lang.Long> { (Java.Lang.Long)Calendar.TimeInMillis };
                CalendarView.SelectedDates = list;
                CalendarView.DisplayDate = Calendar.TimeInMillis;
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Moves the shown month and the pop-up header by one month. SelectedDate keeps the picked
        /// day.
        /// </summary>
        void myCalendarView_NextChange(object sender, EventArgs e)
        {
            try
            {
                CalendarView.AnimateToNext();
                // The header was formatted with the current culture, so parsing it back with the
                // same culture and pattern keeps the round trip working. If parsing fails, the
                // error is logged and the header stays as it was, even though the animation has
                // already run.
                var myCalendarViewDate = DateTime.ParseExact(CalendarHeaderPickedDate.Text, "MMM yyyy", CultureInfo.CurrentCulture);
                var nextMonth = myCalendarViewDate.AddMonths(1);
                CalendarHeaderPickedDate.Text = $"{nextMonth:MMM yyyy}";
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Same as the next-month handler in the other direction.
        /// </summary>
        void myCalendarView_PrevChange(object sender, EventArgs e)
        {
            try
            {
                CalendarView.AnimateToPrevious();
                // Parses the header back with the same current-culture pattern it was written
                // with. A parse failure leaves the header unchanged.
                var myCalendarViewDate = DateTime.ParseExact(CalendarHeaderPickedDate.Text, "MMM yyyy", CultureInfo.CurrentCulture);
                var prevMonth = myCalendarViewDate.AddMonths(-1);
                CalendarHeaderPickedDate.Text = $"{prevMonth:MMM yyyy}";
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Toggles the pop-up each time the date header is tapped.
        /// </summary>
        void DateSelectedListener(object sender, EventArgs e)
        {
            if (CalendarDisplay.Visibility == ViewStates.Gone)
            {
                CalendarDisplay.Visibility = ViewStates.Visible;
            }
            else
            {
                CalendarDisplay.Visibility = ViewStates.Gone;
            }
        }

        void LoadCalendarStyle()
        {
            try
            {
                // Places date and day-name text at the top of each cell.
                CalendarView.Adapter.DateTextPosition = (int)GravityFlags.Top;
                CalendarView.Adapter.DayNameTextPosition = (int)GravityFlags.Top;
                CalendarView.Adapter.DayNameBackgroundColor = (int)new Color(ContextCompat.GetColor(this, Resource.Color.calenderTodaysDate));
                CalendarView.Adapter.DayNameTextColor = ContextCompat.GetColor(this, Resource.Color.greywhite);
                // Converts density-independent sizes to pixels. For example, 12 dp on a screen
                // with density 2 gives 24 px.
                CalendarView.Adapter.DayNameTextSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 12, global::Android.App.Application.Context.Resources.DisplayMetrics);
                CalendarView.Adapter.DateTextSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, global::Android.App.Application.Context.Resources.DisplayMetrics);
                CalendarView.Adapter.DateTypeFace = Typeface.DefaultBold;
                CalendarView.Adapter.SetDateCellBackgroundColor((int)new Color(ContextCompat.GetColor(this, Resource.Color.calenderTodaysDate)),
                    (int)new Color(ContextCompat.GetColor(this, Resource.Color.calenderTodaysDate)));
                CalendarView.CanScrollHorizontally(1);
                CalendarView.HorizontalScroll = true;
                CalendarView.CanScrollVertically(0);
                CalendarView.ScrollMode = ScrollMode.Plain;
                CalendarView.ShowGridLines = false;
                CalendarView.ShowCellDecorations = true;
                CalendarView.DisplayMode = CalendarDisplayMode.Month;
                CalendarView.SelectionMode = CalendarSelectionMode.Single;

                // Adds four day-cell styles in turn, for dates in the shown month, for cells whose
                // IsWeekend is false, for today, and for the selected date. Each is matched by the
                // filter it carries.
                var filter = new CalendarDayCellFilter { IsFromCurrentMonth = new Java.Lang.Boolean(true) };
                CalendarDayCellStyle datesBackgroundFromCurrentMonthStyle = new CalendarDayCellStyle
                {
                    Filter = filter,
                    TextColor = new Java.Lang.Integer(GetColor(Resource.Color.greyThin))
                };
                CalendarView.AddDayCellStyle(datesBackgroundFromCurrentMonthStyle);

                var filter1 = new CalendarDayCellFilter { IsWeekend = new Java.Lang.Boolean(false) };
                CalendarDayCellStyle weekend = new CalendarDayCellStyle
                {
                    Filter = filter1,
                    TextColor = new Java.Lang.Integer(GetColor(Resource.Color.menutextcolour))
                };
                CalendarView.AddDayCellStyle(weekend);


                var filter2 = new CalendarDayCellFilter { IsToday = new Java.Lang.Boolean(true) };
                CalendarDayCellStyle customDayCellStyle2 = new CalendarDayCellStyle
                {
                    Filter = filter2,
                    TextColor = new Java.Lang.Integer(GetColor(Resource.Color.calenebeats)),
                    Typeface = Typeface.DefaultBold,
                    BorderColor = new Java.Lang.Integer(GetColor(Resource.Color.calenderTodaysDate)),

                };
                CalendarView.AddDayCellStyle(customDayCellStyle2);


                var filter3 = new CalendarDayCellFilter { IsSelected = new Java.Lang.Boolean(true) };
                CalendarDayCellStyle selection = new CalendarDayCellStyle
                {
                    Filter = filter3,
                    BackgroundColor = new Java.Lang.Integer(GetColor(Resource.Color.calenderTodaysDate)),
                    TextColor = new Java.Lang.Integer(GetColor(Resource.Color.greyThin)),
                    Typeface = Typeface.DefaultBold,
                };
                CalendarView.AddDayCellStyle(selection);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        /// <summary>
        /// Called by SelectedDatesChangedListener after a non-empty selection, once SelectedDate
        /// and the headers are updated.
        /// </summary>
        public abstract void UpdateUIOnCalenderEvent();
        public abstract void SetScreenListeners();
    }

    /// <summary>
    /// Keeps the activity's date state in step with taps on the calendar.
    /// </summary>
    internal class SelectedDatesChangedListener : Java.Lang.Object, RadCalendarView.IOnSelectedDatesChangedListener
    {

        private readonly DailyDetailsBaseActivity activity;

        public SelectedDatesChangedListener(DailyDetailsBaseActivity _activity)
        {
            activity = _activity;
        }

        /// <summary>
        /// For a non-empty selection, each selected instant sets SelectedDate and all the headers.
        /// If there are several, the last one wins. After that the pop-up closes and the subclass
        /// reloads. An empty selection resets the headers and SelectedDate to today, but leaves the
        /// pop-up as it is and does not call UpdateUIOnCalenderEvent.
        /// </summary>
        public void OnSelectedDatesChanged(RadCalendarView.SelectionContext p0)
        {
            if (p0.NewSelection().Count > 0)
            {
                var calendar = Calendar.Instance;
                foreach (var item in p0.NewSelection())
                {
                    long newDateLong = (long)item;
                    calendar.TimeInMillis = newDateLong;
                    // Keeps only the date part of the instant. ICU months are zero-based, so a
                    // Month of 0 becomes .NET month 1.
                    var dateString = new DateTime(calendar.Get(global::Android.Icu.Util.CalendarField.Year), (calendar.Get(global::Android.Icu.Util.CalendarField.Month) + 1), calendar.Get(global::Android.Icu.Util.CalendarField.DayOfMonth));
                    activity.SelectedDate = dateString.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    CompareDates(dateString.Date, DateTime.Now.Date);
                    activity.Date.Text= $"{dateString:dd}";
                    activity.MonthYear.Text = $"{dateString:MMM yyyy}";
                    activity.Day.Text = $"{dateString:dddd}";
                    activity.CalendarHeaderPickedDate.Text = $"{dateString:MMM yyyy}";
                }
                activity.CalendarDisplay.Visibility = ViewStates.Gone;
                activity.UpdateUIOnCalenderEvent();
            }
            else
            {
                activity.SelectedDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                activity.Date.Text = $"{DateTime.Now:dd}";
                activity.MonthYear.Text = $"{DateTime.Now:MMM yyyy}";
                activity.Day.Text = $"{DateTime.Now:dddd}";
                activity.CalendarHeaderPickedDate.Text = $"{DateTime.Now:MMM yyyy}";
            }
        }

        /// <summary>
        /// Restyles the calendar depending on whether the picked date is today, using fixed hex
        /// colors and a filled circular cell decorator. When it is today, today's cell gets white
        /// bold text. Otherwise, separate styles are added for cells that are not today, for today
        /// and for weekend cells.
        /// </summary>
        private void CompareDates(DateTime t1, DateTime t2)
        {
            if (t1 == t2)
            {
                CalendarDayCellFilter filterToday2 = new CalendarDayCellFilter { IsToday = new Java.Lang.Boolean(true) };
                CalendarDayCellStyle customDayCellStylecTODAY2 = new CalendarDayCellStyle
                {
                    Filter = filterToday2,
                    BackgroundColor = new Java.Lang.Integer(Color.ParseColor("#1C2E33")),
                };
                CircularCellDecorator decorator2 = new CircularCellDecorator(activity.CalendarView)
                {
                    Color = Color.ParseColor("#00A1CF"),
                    StrokeWidth = 4.0f,
                    Stroked = false
                };
                activity.CalendarView.CellDecorator = decorator2;
                activity.CalendarView.GridLinesLayer.Color = Color.White;
                customDayCellStylecTODAY2.TextColor = new Java.Lang.Integer(Color.White.ToArgb());
                customDayCellStylecTODAY2.Typeface = Typeface.DefaultBold;
                activity.CalendarView.AddDayCellStyle(customDayCellStylecTODAY2);
            }
            else
            {
                CalendarDayCellFilter filter = new CalendarDayCellFilter { IsToday = new Java.Lang.Boolean(false) };
                CalendarDayCellStyle customDayCellStyle = new CalendarDayCellStyle
                {
                    Filter = filter,
                    BackgroundColor = new Java.Lang.Integer(Color.ParseColor("#1C2E33")),
                };
                CircularCellDecorator decorator = new CircularCellDecorator(activity.CalendarView)
                {
                    Color = Color.ParseColor("#00A1CF"),
                    StrokeWidth = 4.0f,
                    Stroked = false
                };
                CellDecorator cellDecorator = decorator;
                activity.CalendarView.CellDecorator = cellDecorator;
                customDayCellStyle.TextColor = new Java.Lang.Integer(Color.ParseColor("#FFFFFF"));
                activity.CalendarView.AddDayCellStyle(customDayCellStyle);
                var filter2 = new CalendarDayCellFilter { IsToday = new Java.Lang.Boolean(true) };
                CalendarDayCellStyle customDayCellStyle2 = new CalendarDayCellStyle
                {
                    Filter = filter2,
                    BackgroundColor = new Java.Lang.Integer(Color.ParseColor("#1C2E33")),
                    TextColor = new Java.Lang.Integer(Color.ParseColor("#00A1CF")),
                };
                activity.CalendarView.AddDayCellStyle(customDayCellStyle2);
                var filter3 = new CalendarDayCellFilter { IsWeekend = new Java.Lang.Boolean(true) };
                CalendarDayCellStyle weekend = new CalendarDayCellStyle
                {
                    Filter = filter3,
                    TextColor = new Java.Lang.Integer(Color.ParseColor("#CFD6E0")),
                };
                activity.CalendarView.AddDayCellStyle(weekend);
            }
        }

    }

    /// <summary>
    /// Assigned as the calendar's CustomizationRule. Apply receives one cell at a time and changes
    /// only day-name cells.
    /// </summary>
    internal class CalendarCustomizationRule : Java.Lang.Object, IProcedure
    {
        public void Apply(Java.Lang.Object p0)
        {
            CalendarDayCell cell = p0.JavaCast<CalendarDayCell>();
            if (cell.CellType == CalendarCellType.DayName)
            {
                // The Sat/Sun test below uses this text as read before the upper-casing, so it
                // matches the original mixed-case names.
                var current = cell.Text;
                if (current != null)
                    cell.Text = cell.Text.ToUpper();
                if (current == "Sun" || current == "Sat")
                    cell.TextColor = Color.ParseColor("#C8D9DE");
            }
        }
    }
}
