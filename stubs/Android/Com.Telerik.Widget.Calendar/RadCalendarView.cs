// Stand-in for Telerik's Com.Telerik.Widget.Calendar: RadCalendarView (selected dates, shown month, cell styles, customization rule) and its cells (phone stand-in).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Com.Telerik.Android.Common;
using Com.Telerik.Widget.Calendar.Decorations;

namespace Com.Telerik.Widget.Calendar
{
    public enum CalendarDisplayMode { Month, Week, Year }

    public enum CalendarSelectionMode { None, Single, Multiple, Range }

    public enum ScrollMode { Plain, Sticky, Overlap, Stack, Combined, Free }

    public enum CalendarCellType { Date, DayName, WeekNumber, Title, Empty }

    /// <summary>
    /// A month calendar. Dates are epoch milliseconds (Java Long). Setting the selected dates tells the
    /// listener; the cells of the shown month are laid out again after every change, with the day cell
    /// styles (in the order added) and then the customization rule applied to each cell.
    /// </summary>
    public class RadCalendarView : View
    {
        List<Java.Lang.Long> selectedDates = new List<Java.Lang.Long>();
        readonly List<CalendarDayCellStyle> dayCellStyles = new List<CalendarDayCellStyle>();
        readonly List<CalendarDayCell> cells = new List<CalendarDayCell>();
        IProcedure customizationRule;
        long displayDate = Millis(DateTime.Today);

        public RadCalendarView(Context context) : base(context) { LayoutCells(); }
        public RadCalendarView(Context context, IAttributeSet attrs) : base(context, attrs) { LayoutCells(); }
        public RadCalendarView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { LayoutCells(); }
        protected RadCalendarView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { LayoutCells(); }

        public interface IOnSelectedDatesChangedListener : IJavaObject
        {
            void OnSelectedDatesChanged(SelectionContext context);
        }

        /// <summary>The selection before and after a change.</summary>
        public class SelectionContext : Java.Lang.Object
        {
            readonly IList<Java.Lang.Long> oldSelection;
            readonly IList<Java.Lang.Long> newSelection;

            public SelectionContext(IList<Java.Lang.Long> oldSelection, IList<Java.Lang.Long> newSelection)
            {
                this.oldSelection = oldSelection;
                this.newSelection = newSelection;
            }

            public IList<Java.Lang.Long> OldSelection() => oldSelection;
            public IList<Java.Lang.Long> NewSelection() => newSelection;
        }

        public IOnSelectedDatesChangedListener OnSelectedDatesChangedListener { get; set; }

        public IList<Java.Lang.Long> SelectedDates
        {
            get => selectedDates.AsReadOnly();
            set
            {
                var old = selectedDates;
                selectedDates = value == null ? new List<Java.Lang.Long>() : new List<Java.Lang.Long>(value);
                LayoutCells();
                OnSelectedDatesChangedListener?.OnSelectedDatesChanged(new SelectionContext(old.AsReadOnly(), selectedDates.AsReadOnly()));
            }
        }

        /// <summary>A tap on the date's cell: in single mode it becomes the selection, in multiple mode it is toggled.</summary>
        public void SelectDate(DateTime date)
        {
            if (SelectionMode == CalendarSelectionMode.None)
                return;
            var tapped = new Java.Lang.Long(Millis(date.Date));
            var next = SelectionMode == CalendarSelectionMode.Single ? new List<Java.Lang.Long>() : new List<Java.Lang.Long>(selectedDates);
            if (!next.Remove(tapped))
                next.Add(tapped);
            DisplayDate = tapped.LongValue();
            SelectedDates = next;
        }

        /// <summary>A date of the shown month or week, in epoch milliseconds.</summary>
        public long DisplayDate
        {
            get => displayDate;
            set { displayDate = value; LayoutCells(); }
        }

        public CalendarDisplayMode DisplayMode { get; set; } = CalendarDisplayMode.Month;
        public CalendarSelectionMode SelectionMode { get; set; } = CalendarSelectionMode.Multiple;
        public ScrollMode ScrollMode { get; set; } = ScrollMode.Combined;
        public bool HorizontalScroll { get; set; }
        public bool ShowGridLines { get; set; } = true;
        public bool ShowCellDecorations { get; set; }
        public CalendarAdapter Adapter { get; } = new CalendarAdapter();
        public Decorator CellDecorator { get; set; }
        public GridLinesLayer GridLinesLayer { get; } = new GridLinesLayer();

        public IProcedure CustomizationRule
        {
            get => customizationRule;
            set { customizationRule = value; LayoutCells(); }
        }

        public void AddDayCellStyle(CalendarDayCellStyle style)
        {
            dayCellStyles.Add(style);
            LayoutCells();
        }

        /// <summary>
        /// The stub jumps straight to the next period; the real view animates the move.
        /// </summary>
        public void AnimateToNext() => DisplayDate = Millis(Step(1));

        public void AnimateToPrevious() => DisplayDate = Millis(Step(-1));

        DateTime Step(int direction)
        {
            var shown = ToDate(displayDate);
            return DisplayMode switch
            {
                CalendarDisplayMode.Week => shown.AddDays(7 * direction),
                CalendarDisplayMode.Year => shown.AddYears(direction),
                _ => new DateTime(shown.Year, shown.Month, 1).AddMonths(direction),
            };
        }

        static long Millis(DateTime localDate) => new DateTimeOffset(DateTime.SpecifyKind(localDate, DateTimeKind.Local)).ToUnixTimeMilliseconds();

        static DateTime ToDate(long millis) => DateTimeOffset.FromUnixTimeMilliseconds(millis).LocalDateTime.Date;

        void LayoutCells()
        {
            cells.Clear();
            var shown = ToDate(displayDate);
            var selected = new HashSet<DateTime>(selectedDates.Where(d => d != null).Select(d => ToDate(d.LongValue())));
            // Year mode still lays out a single month here, while the real view shows the whole
            // year.
            var first = DisplayMode == CalendarDisplayMode.Week ? shown : new DateTime(shown.Year, shown.Month, 1);
            first = first.AddDays(-(int)first.DayOfWeek);
            var last = DisplayMode == CalendarDisplayMode.Week ? first.AddDays(6) : new DateTime(shown.Year, shown.Month, 1).AddMonths(1).AddDays(-1);
            last = last.AddDays(6 - (int)last.DayOfWeek);
            for (int i = 0; i < 7; i++)
                cells.Add(new CalendarDayCell(CalendarCellType.DayName, DateTimeFormatInfo.InvariantInfo.AbbreviatedDayNames[i], 0));
            for (var day = first; day <= last; day = day.AddDays(1))
                cells.Add(new CalendarDayCell(CalendarCellType.Date, day.Day.ToString(CultureInfo.InvariantCulture), Millis(day))
                {
                    IsSelected = selected.Contains(day),
                    IsToday = day == DateTime.Today,
                    IsFromCurrentMonth = day.Month == shown.Month,
                    IsWeekend = day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday,
                });
            foreach (var cell in cells)
            {
                if (cell.CellType == CalendarCellType.Date)
                    foreach (var style in dayCellStyles)
                        if (style.Filter == null || style.Filter.Matches(cell))
                            style.ApplyTo(cell);
                customizationRule?.Apply(cell);
            }
        }
    }

    /// <summary>The look of the calendar's cells.</summary>
    public class CalendarAdapter : Java.Lang.Object
    {
        public int DateTextPosition { get; set; }
        public int DayNameTextPosition { get; set; }
        public int DayNameBackgroundColor { get; set; }
        public int DayNameTextColor { get; set; }
        public float DayNameTextSize { get; set; }
        public float DateTextSize { get; set; }
        public Typeface DateTypeFace { get; set; }

        /// <summary>
        /// Both colours are ignored in this stub; the real adapter paints the date cells of the
        /// current and the other months with them.
        /// </summary>
        public void SetDateCellBackgroundColor(int currentMonthColor, int otherMonthColor)
        {
        }
    }

    public class GridLinesLayer : Java.Lang.Object
    {
        public int Color { get; set; }
    }

    /// <summary>One cell of the calendar: a day name or a date.</summary>
    public class CalendarDayCell : Java.Lang.Object
    {
        public CalendarDayCell(CalendarCellType cellType, string text, long date)
        {
            CellType = cellType;
            Text = text;
            Date = date;
        }

        public CalendarCellType CellType { get; }
        public long Date { get; }
        public string Text { get; set; }
        public int TextColor { get; set; }
        public int BackgroundColor { get; set; }
        public int BorderColor { get; set; }
        public Typeface Typeface { get; set; }
        public int Alpha { get; set; } = 255;
        public bool IsSelected { get; internal set; }
        public bool IsToday { get; internal set; }
        public bool IsFromCurrentMonth { get; internal set; }
        public bool IsWeekend { get; internal set; }

        public override string ToString() => Text;
    }

    /// <summary>Which date cells a style applies to: each condition set must hold.</summary>
    public class CalendarDayCellFilter : Java.Lang.Object
    {
        public Java.Lang.Boolean IsFromCurrentMonth { get; set; }
        public Java.Lang.Boolean IsWeekend { get; set; }
        public Java.Lang.Boolean IsToday { get; set; }
        public Java.Lang.Boolean IsSelected { get; set; }

        public bool Matches(CalendarDayCell cell) =>
            Holds(IsFromCurrentMonth, cell.IsFromCurrentMonth) && Holds(IsWeekend, cell.IsWeekend) &&
            Holds(IsToday, cell.IsToday) && Holds(IsSelected, cell.IsSelected);

        static bool Holds(Java.Lang.Boolean condition, bool value) => condition == null || condition.BooleanValue() == value;
    }

    /// <summary>Colours and typeface given to the date cells its filter matches.</summary>
    public class CalendarDayCellStyle : Java.Lang.Object
    {
        public CalendarDayCellFilter Filter { get; set; }
        public Java.Lang.Integer TextColor { get; set; }
        public Java.Lang.Integer BackgroundColor { get; set; }
        public Java.Lang.Integer BorderColor { get; set; }
        public Typeface Typeface { get; set; }

        internal void ApplyTo(CalendarDayCell cell)
        {
            if (TextColor != null) cell.TextColor = TextColor.IntValue();
            if (BackgroundColor != null) cell.BackgroundColor = BackgroundColor.IntValue();
            if (BorderColor != null) cell.BorderColor = BorderColor.IntValue();
            if (Typeface != null) cell.Typeface = Typeface;
        }
    }
}
