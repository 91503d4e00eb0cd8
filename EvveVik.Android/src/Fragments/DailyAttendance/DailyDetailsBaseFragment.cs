/*
 * Gives daily-attendance detail screens a shared date header and a pop-up month calendar built on
 * Telerik's RadCalendarView. The picked day is stored in SelectedDate as invariant "yyyy-MM-dd"
 * text. OnCreate seeds it with today, and InitCalenderViews selects today in the calendar and
 * fills the header from it. When the user picks a day, SelectedDatesChangedListener rewrites
 * SelectedDate and the header texts, then hands control to the subclass through
 * UpdateUIOnCalenderEvent. Before calling InitCalenderViews, a subclass must set fragmentView and
 * the Date, MonthYear and Day views, and Progress must be set before the pop-up's month label is
 * tapped. CalendarCustomizationRule restyles the weekday-name cells as the view builds them.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Com.Telerik.Android.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using EvveVik.Android.Common;
using Android.Util;
using Android.Icu.Util;
using Com.Telerik.Widget.Calendar.Decorations;
using Android.Runtime;
using Com.Telerik.Widget.Calendar;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.SwipeRefreshLayout.Widget;

namespace EvveVik.Android.Fragments.DailyAttendance
{
	public abstract class DailyDetailsBaseFragment : BaseFragment
	{

		/// <summary>
		/// Each format comes in two forms: a bare pattern for ToString and ParseExact, and a
		/// "{0:...}" form for string.Format. The month-year pair must stay in step, because the
		/// pop-up label is written with the "{0:MMM yyyy}" form and parsed back with "MMM yyyy".
		/// </summary>
		public const string DATE_FORMATE = "yyyy-MM-dd";
		public const string DATE_FORMATE_STRING = "{0:yyyy-MM-dd}";
		public const string DATE_FORMATE_DAY = "dd";
		public const string DATE_FORMATE_DAY_STRING = "{0:dd}";
		public const string DATE_FORMATE_MONTH_YEAR = "MMM yyyy";
		public const string DATE_FORMATE_MONTH_YEAR_STRING = "{0:MMM yyyy}";
		public const string DATE_FORMATE_WEEK_DAY = "dddd";
		public const string DATE_FORMATE_WEEK_DAY_STRING = "{0:dddd}";

		/// <summary>
		/// This is the root view that every FindViewById in this class searches, so the subclass
		/// must assign it before InitCalenderViews runs.
		/// </summary>
		public View fragmentView;
		public string SelectedDate { get; set; }

		#region calendercomponents & variables.
		/// <summary>
		/// Date, MonthYear and Day are never looked up in this class. The subclass assigns them,
		/// and both SetDateHeader and the selection listener write into them.
		/// </summary>
		public TextView Date { get; set; }
		public TextView MonthYear { get; set; }
		public TextView Day { get; set; }
		public LinearLayout Progress { get; set; }
		public RelativeLayout CalendarDisplay { get; set; }
		public TextView CalendarTodayDat { get; set; }
		public TextView CalendarHeaderPickedDate { get; set; }
		public TextView CalendarTodayDate { get; set; }
		public ImageView CalendarNextMonth { get; set; }
		public ImageView CalendarPreviousMonth { get; set; }
		/// <summary>
		/// This ICU calendar is created in InitCalenderViews and reused by the Today button. It is
		/// null until InitCalenderViews has run, so an earlier Today tap fails and is only logged.
		/// </summary>
		public global::Android.Icu.Util.Calendar Calendar { get; set; }
		public RadCalendarView CalendarView { get; set; }
		#endregion
		/// <summary>
		/// The selection listener calls this after a non-empty pick, once SelectedDate and the
		/// header texts already hold the new day, so an override can read SelectedDate directly.
		/// </summary>
		public abstract void UpdateUIOnCalenderEvent();
		public abstract void SetScreenListeners();
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Holds the picked day as "yyyy-MM-dd" text in the invariant culture, for example
			// "2024-03-05". The date header parses it back, so it must stay in a form
			// DateTime.Parse accepts.
			SelectedDate = DateTime.Now.ToString(DATE_FORMATE, CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// The steps must run in this order: find the views, install the cell rule and select
		/// today, fill the header, then attach the listener, apply the styles and wire the taps.
		/// Any exception skips the remaining steps and is only logged, so a missing view leaves the
		/// later handlers unattached.
		/// </summary>
		public void InitCalenderViews()
		{
			try
			{
				CalendarView = fragmentView.FindViewById<RadCalendarView >(Resource.Id.calendarView);
				CalendarDisplay = fragmentView.FindViewById<RelativeLayout>(Resource.Id.calendarDisplay);
				// The pop-up starts hidden, and DateSelectedListener toggles it.
				CalendarDisplay.Visibility = ViewStates.Gone;
				CalendarTodayDate = (TextView)fragmentView.FindViewById(Resource.Id.tvTodayDate);
				CalendarHeaderPickedDate = fragmentView.FindViewById<TextView>(Resource.Id.tvDateHeader);
				// The label is formatted with the current culture, and the arrow handlers parse it
				// back with that same culture.
				CalendarHeaderPickedDate.Text = string.Format(DATE_FORMATE_MONTH_YEAR_STRING, DateTime.Now);
				CalendarNextMonth = fragmentView.FindViewById<ImageView>(Resource.Id.ivRightArrow);
				CalendarPreviousMonth = fragmentView.FindViewById<ImageView>(Resource.Id.ivLeftArrow);

				CalendarView.CustomizationRule = new CalendarCustomizationRule(this);
				// Calendar.Instance holds the current moment, so selecting its millisecond value
				// highlights today's cell.
				Calendar = global::Android.Icu.Util.Calendar.Instance;
				List<Java.Lang.Long> temp = new List<Java.Lang.Long>()
				{
				   (Java.Lang.Long)Calendar.TimeInMillis
				};
				CalendarView.SelectedDates = temp;
				// This reads the SelectedDate seeded in OnCreate, so the header shows today on the
				// first display.
				SetDateHeader();
				CalendarView.OnSelectedDatesChangedListener = new SelectedDatesChangedListener(this);
				LoadCalendarStyle();
				SetEventListeners();

			}
			catch (Exception ex)
			{
				Common.Utils.LogException(RequireActivity(), ex);
			}
		}
		/// <summary>
		/// Parses SelectedDate with the invariant culture, then formats it with the current culture
		/// because ToString here gets no provider. For example, "2024-03-05" under an English
		/// culture gives "05", "Mar 2024" and "Tuesday".
		/// </summary>
		private void SetDateHeader()
		{
			try
			{
				// SpecifyKind only tags the parsed value as local time and does not shift it, so
				// the displayed day is unchanged.
				var date = DateTime.SpecifyKind(DateTime.Parse(SelectedDate, CultureInfo.InvariantCulture), DateTimeKind.Local);
				Date.Text = date.ToString(DATE_FORMATE_DAY);
				MonthYear.Text = date.ToString(DATE_FORMATE_MONTH_YEAR);
				Day.Text = date.ToString(DATE_FORMATE_WEEK_DAY);
			}
			catch (Exception ex)
			{
				Common.Utils.LogException(RequireActivity(), ex);
			}
		}
		/// <summary>
		/// Each call adds handlers with +=, so running this twice would make every tap run twice.
		/// InitCalenderViews should therefore be called once per fragmentView.
		/// </summary>
		private void SetEventListeners()
		{
			try
			{
				fragmentView.FindViewById<ImageView>(Resource.Id.ivBack).Click += (c, e) =>
				{
					PopCurrentFragment();
				};
				// Tapping the calendar holder opens or closes the pop-up.
				fragmentView.FindViewById<RelativeLayout>(Resource.Id.calendar_holder).Click += DateSelectedListener;
				CalendarNextMonth.Click += myCalendarView_NextChange;
				CalendarPreviousMonth.Click += myCalendarView_PrevChange;
				CalendarTodayDate.Click += myCalendar_TodayClick;
				// Tapping the pop-up's month label closes the pop-up. Progress is shown and hidden
				// within the same call, so it ends up hidden and must not be null when the label
				// is tapped.
				CalendarHeaderPickedDate.Click += (c, e) =>
				{
					CalendarDisplay.Visibility = ViewStates.Gone;
					Progress.Visibility = ViewStates.Visible;
					Progress.Visibility = ViewStates.Gone;

				};
			}
			catch (Exception ex)
			{
				Common.Utils.LogException(RequireActivity(), ex);
			}
		}
		/// <summary>
		/// Rebuilds today's date in the shared Calendar, then selects it and scrolls the view to
		/// it. Only day, month and year are set, so the time of day keeps whatever Calendar held
		/// before.
		/// </summary>
		private void myCalendar_TodayClick(object sender, EventArgs e)
		{
			try
			{
				CalendarHeaderPickedDate.Text = string.Format(DATE_FORMATE_MONTH_YEAR_STRING, DateTime.Now);
				CalendarDisplay.Visibility = ViewStates.Gone;
				CalendarView.ClearAnimation();
				// Formatting with "dd" and parsing turns a day such as "05" into 5.
				int date = int.Parse(string.Format(DATE_FORMATE_DAY_STRING,DateTime.Now));
				Calendar.Set(global::Android.Icu.Util.CalendarField.DayOfMonth, date);
				// ICU months count from zero, so a DateTime.Now.Month of 3 becomes 2 here.
				Calendar.Set(global::Android.Icu.Util.CalendarField.Month, DateTime.Now.Month - 1);
				Calendar.Set(global::Android.Icu.Util.CalendarField.Year, DateTime.Now.Year);
				List<Java.Lang.Long> temp = new List<Java.Lang.Long>()
				{
				   (Java.Lang.Long)Calendar.TimeInMillis
				};
				CalendarView.SelectedDates = temp;
				CalendarView.DisplayDate = Calendar.TimeInMillis;
			}
			catch (Exception ex)
			{
				Common.Utils.LogException(RequireActivity(), ex);
			}
		}
		/// <summary>
		/// The view animates before the label is parsed. If parsing fails, for example because the
		/// culture changed after the label was written, the calendar has moved but the label stays
		/// and the exception is only logged. AddMonths rolls the year, so a December label becomes
		/// January of the next year.
		/// </summary>
		private void myCalendarView_NextChange(object sender, System.EventArgs e)
		{
			try
			{
				CalendarView.AnimateToNext();
				// Steps the shown month in the pop-up header by one month, so the next arrow press
				// starts from the new month. SelectedDate keeps the picked day.
				var indexDate = DateTime.ParseExact(CalendarHeaderPickedDate.Text, DATE_FORMATE_MONTH_YEAR, CultureInfo.CurrentCulture);
				var nextDate = indexDate.AddMonths(1);
				CalendarHeaderPickedDate.Text = string.Format(DATE_FORMATE_MONTH_YEAR_STRING, nextDate);
			}
			catch (Exception ex)
			{
				Common.Utils.LogException(RequireActivity(), ex);
			}
		}
		/// <summary>
		/// Mirrors the Next handler. Here AddMonths(-1) turns a January label into December of the
		/// year before.
		/// </summary>
		private void myCalendarView_PrevChange(object sender, System.EventArgs e)
		{
			try
			{
				CalendarView.AnimateToPrevious();
				var indexDate = DateTime.ParseExact(CalendarHeaderPickedDate.Text, DATE_FORMATE_MONTH_YEAR, CultureInfo.CurrentCulture);
				// Same month step as Next, going back.
				var backDate = indexDate.AddMonths(-1);
				CalendarHeaderPickedDate.Text = string.Format(DATE_FORMATE_MONTH_YEAR_STRING, backDate);
			}
			catch (Exception ex)
			{
				Common.Utils.LogException(RequireActivity(), ex);
			}
		}
		/// <summary>
		/// Any state other than Gone, including Invisible, becomes Gone. Gone becomes Visible.
		/// </summary>
		private void DateSelectedListener(object sender, EventArgs e)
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
		/// <summary>
		/// Configures the adapter text, colours and scrolling, then adds four filtered cell styles
		/// in turn: current-month cells, non-weekend cells, today, and the selected cell.
		/// </summary>
		private void LoadCalendarStyle()
		{
			try
			{
				CalendarView.Adapter.DateTextPosition = (int)GravityFlags.Top;
				CalendarView.Adapter.DayNameTextPosition = (int)GravityFlags.Top;
				CalendarView.Adapter.DayNameBackgroundColor = new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.cal_section_bg)).ToArgb();
				CalendarView.Adapter.DayNameTextColor = ContextCompat.GetColor(RequireActivity(), Resource.Color.cal_txt_clr);
				// ApplyDimension converts dips to pixels through the display density. For example,
				// 12 dip at a density of 2.0 gives 24 px.
				CalendarView.Adapter.DayNameTextSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 12f, RequireActivity().Resources.DisplayMetrics);
				CalendarView.Adapter.DateTextSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 16f, RequireActivity().Resources.DisplayMetrics);
				CalendarView.Adapter.DateTypeFace = Typeface.DefaultBold;
				// The same colour resource is passed for both cell background arguments.
				CalendarView.Adapter.SetDateCellBackgroundColor(new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.cal_section_bg)).ToArgb(), new Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.cal_section_bg)).ToArgb());
				CalendarView.CanScrollHorizontally(1);
				CalendarView.HorizontalScroll = true;
				CalendarView.CanScrollVertically(0);
				CalendarView.ScrollMode = ScrollMode.Plain;
				CalendarView.ShowGridLines = false;
				CalendarView.ShowCellDecorations = true;
				CalendarView.DisplayMode = CalendarDisplayMode.Month;
				CalendarView.SelectionMode = CalendarSelectionMode.Single;
				// Each style pairs a filter with its look, and the view applies that look only to
				// cells the filter matches.
				CalendarDayCellFilter current_monthcalendarCellFilter = new CalendarDayCellFilter
				{
					IsFromCurrentMonth = new Java.Lang.Boolean(true)
				};
				CalendarDayCellStyle current_monthcalendarCellStyle = new CalendarDayCellStyle
				{
					TextColor = new Java.Lang.Integer(RequireActivity().GetColor(Resource.Color.cal_sat_sun_txt_clr)),
					Filter = current_monthcalendarCellFilter
				};
				CalendarView.AddDayCellStyle(current_monthcalendarCellStyle);
				// IsWeekend = false limits this style to cells that are not weekend days.
				CalendarDayCellFilter weekdayCalendarCellFilter = new CalendarDayCellFilter
				{
					IsWeekend = new Java.Lang.Boolean(false)
				};
				CalendarDayCellStyle weekdayCalendarCellStyle = new CalendarDayCellStyle
				{
					TextColor = new Java.Lang.Integer(RequireActivity().GetColor(Resource.Color.txt_clr_1)),
					Filter = weekdayCalendarCellFilter
				};
				CalendarView.AddDayCellStyle(weekdayCalendarCellStyle);
				CalendarDayCellFilter todayCalendarCellFilter = new CalendarDayCellFilter
				{

					IsToday = new Java.Lang.Boolean(true)
				};
				CalendarDayCellStyle todayCalendarCellStyle = new CalendarDayCellStyle
				{
					TextColor = new Java.Lang.Integer(RequireActivity().GetColor(Resource.Color.cal_sat_sun_txt_clr)),
					Typeface = Typeface.DefaultBold,
					BorderColor = new Java.Lang.Integer(RequireActivity().GetColor(Resource.Color.tool_bar_end_color)),
					BackgroundColor = new Java.Lang.Integer(RequireActivity().GetColor(Resource.Color.cal_section_bg)),
					Filter = todayCalendarCellFilter
				};
				CalendarView.AddDayCellStyle(todayCalendarCellStyle);
				// The selected-cell style sets a bold face and a text colour but no background.
				CalendarDayCellFilter selectedCalendarCellfilter = new CalendarDayCellFilter
				{
					IsSelected = new Java.Lang.Boolean(true)
				};
				CalendarDayCellStyle selectedCalendarCellStyle = new CalendarDayCellStyle
				{
					TextColor = new Java.Lang.Integer(RequireActivity().GetColor(Resource.Color.cal_sat_sun_txt_clr)),
					Typeface = Typeface.DefaultBold,

					Filter = selectedCalendarCellfilter
				};
				CalendarView.AddDayCellStyle(selectedCalendarCellStyle);


			}
			catch (Exception ex)
			{
				Common.Utils.LogException(RequireActivity(), ex);
			}
		}
	}
	/// <summary>
	/// Bridges the Telerik selection callback back to the owning fragment, whose public views and
	/// SelectedDate it rewrites directly.
	/// </summary>
	class SelectedDatesChangedListener : Java.Lang.Object, RadCalendarView.IOnSelectedDatesChangedListener
	{
		private readonly DailyDetailsBaseFragment fragment;

		public SelectedDatesChangedListener(DailyDetailsBaseFragment _fragment)
		{
			fragment = _fragment;
		}
		/// <summary>
		/// A non-empty selection stores the picked day, restyles the cells, refreshes every header
		/// text, hides the pop-up and notifies the subclass. An empty selection resets the texts to
		/// today but does not hide the pop-up or call UpdateUIOnCalenderEvent.
		/// </summary>
		public void OnSelectedDatesChanged(RadCalendarView.SelectionContext eventArgs)
		{
			if (eventArgs.NewSelection().Count > 0)
			{
				// This fresh ICU calendar only splits each millisecond value into local year,
				// month and day. Its Month is zero-based, so a March value reads 2 and becomes 3
				// in the DateTime.
				global::Android.Icu.Util.Calendar calendar = global::Android.Icu.Util.Calendar.Instance;
				// If several entries arrive, each pass overwrites SelectedDate and the texts, so
				// the last entry wins.
				foreach (Java.Lang.Long candidate in eventArgs.NewSelection())
				{
					long newTime = (long)candidate;
					calendar.TimeInMillis = newTime;
					var date = new DateTime(calendar.Get(global::Android.Icu.Util.CalendarField.Year), calendar.Get(global::Android.Icu.Util.CalendarField.Month) + 1,
						calendar.Get(global::Android.Icu.Util.CalendarField.DayOfMonth));
					// This writes the same invariant "yyyy-MM-dd" form as OnCreate, so
					// SetDateHeader and subclasses can parse it back.
					fragment.SelectedDate = string.Format(CultureInfo.InvariantCulture, DailyDetailsBaseFragment.DATE_FORMATE_STRING, date);
					// CompareDates compares date parts only, so the time of day on either side
					// cannot change which branch runs.
					CompareDates(date.Date,DateTime.Now.Date);
						fragment.Date.Text = string.Format(DailyDetailsBaseFragment.DATE_FORMATE_DAY_STRING, date);
					fragment.MonthYear.Text = string.Format(DailyDetailsBaseFragment.DATE_FORMATE_MONTH_YEAR_STRING, date);
					fragment.Day.Text = string.Format(DailyDetailsBaseFragment.DATE_FORMATE_WEEK_DAY_STRING, date);
					// Keeps the pop-up label on the picked month, so the arrow handlers step from
					// there.
					fragment.CalendarHeaderPickedDate.Text = string.Format(DailyDetailsBaseFragment.DATE_FORMATE_MONTH_YEAR_STRING, date);
				}
				fragment.CalendarDisplay.Visibility = ViewStates.Gone;

				// Runs once after the loop, when SelectedDate already holds the final pick.
				fragment.UpdateUIOnCalenderEvent();
			}
			else
			{
				fragment.SelectedDate = string.Format(CultureInfo.InvariantCulture, DailyDetailsBaseFragment.DATE_FORMATE_STRING, DateTime.Now);
				fragment.Date.Text = string.Format(DailyDetailsBaseFragment.DATE_FORMATE_DAY_STRING, DateTime.Now);
				fragment.MonthYear.Text = string.Format(DailyDetailsBaseFragment.DATE_FORMATE_MONTH_YEAR_STRING, DateTime.Now);
				fragment.Day.Text = string.Format(DailyDetailsBaseFragment.DATE_FORMATE_WEEK_DAY_STRING, DateTime.Now);
				fragment.CalendarHeaderPickedDate.Text = string.Format(DailyDetailsBaseFragment.DATE_FORMATE_MONTH_YEAR_STRING, DateTime.Now);
			}
		}
		/// <summary>
		/// Chooses cell styles based on whether the picked day is today. Each call adds more styles
		/// with AddDayCellStyle and replaces CellDecorator. Nothing here removes styles added
		/// earlier, so they build up across selections. Exceptions are logged through the
		/// fragment's activity.
		/// </summary>
		private void CompareDates(DateTime t1, DateTime t2)
		{
			try
			{
				// When the picked day is today, this styles today's cell with bold white text and
				// sets the grid lines to white.
				if (t1 == t2)
				{
					CalendarDayCellFilter todayCalendarCellFilter = new CalendarDayCellFilter
					{
						IsToday = new Java.Lang.Boolean(true)
					};
					CalendarDayCellStyle todayCalendarCellStyle = new CalendarDayCellStyle
					{
						BackgroundColor = new Java.Lang.Integer(Color.ParseColor("#223450")),
						Filter = todayCalendarCellFilter
					};

					CircularCellDecorator dayCellDecorator = new CircularCellDecorator(fragment.CalendarView) { Color = Color.ParseColor("#00A1CF"), StrokeWidth = 4, Stroked = false };
					var decoractor = dayCellDecorator as Decorator;
					fragment.CalendarView.CellDecorator = decoractor;
					fragment.CalendarView.GridLinesLayer.Color = Color.White;
					todayCalendarCellStyle.TextColor = new Java.Lang.Integer(Color.White.ToArgb());
					todayCalendarCellStyle.Typeface = Typeface.DefaultBold;
					fragment.CalendarView.AddDayCellStyle(todayCalendarCellStyle);
				}
				else
				{
					// IsToday = false matches every cell except today, giving them a background
					// and text colour. Today's cell then gets its own style, and weekend cells get
					// a text colour.
					CalendarDayCellFilter todayCalendarCellFilter = new CalendarDayCellFilter
					{
						IsToday = new Java.Lang.Boolean(false)
					};
					CalendarDayCellStyle todayCalendarCellStyle = new CalendarDayCellStyle
					{
						BackgroundColor = new Java.Lang.Integer(Color.ParseColor("#223450")),
						Filter = todayCalendarCellFilter
					};

					CircularCellDecorator dayCellDecorator = new CircularCellDecorator(fragment.CalendarView) { Color = Color.ParseColor("#00A1CF"), StrokeWidth = 4, Stroked = false };
					var decoractor = dayCellDecorator as Decorator;
					fragment.CalendarView.CellDecorator = decoractor;
					todayCalendarCellStyle.TextColor = new Java.Lang.Integer((int)Color.ParseColor("#FFFFFF"));
					fragment.CalendarView.AddDayCellStyle(todayCalendarCellStyle);
					// to remove color from current date
					CalendarDayCellFilter curDateCalendarCellFilter = new CalendarDayCellFilter
					{
						IsToday = new Java.Lang.Boolean(true)
					};
					CalendarDayCellStyle curDateCalendarCellStyle = new CalendarDayCellStyle
					{
						BackgroundColor = new Java.Lang.Integer(Color.ParseColor("#00A1CF")),
						TextColor = new Java.Lang.Integer(Color.ParseColor("#FFFFFF")),
						Filter = curDateCalendarCellFilter
					};
					fragment.CalendarView.AddDayCellStyle(curDateCalendarCellStyle);
					CalendarDayCellFilter sundayCalendarCellFilter = new CalendarDayCellFilter
					{
						IsWeekend = new Java.Lang.Boolean(true)
					};
					CalendarDayCellStyle sundayCalendarCellStyle = new CalendarDayCellStyle
					{
						TextColor = new Java.Lang.Integer(Color.ParseColor("#FFFFFF")),
						Filter = sundayCalendarCellFilter
					};
					fragment.CalendarView.AddDayCellStyle(sundayCalendarCellStyle);
				}
			}
			catch (Exception ex)
			{
				Utils.LogException((fragment.RequireActivity()), ex);
			}
		}
	}
	/// <summary>
	/// Assigned as the calendar's CustomizationRule, so the view calls Apply with the cells it
	/// builds. Only day-name cells are changed.
	/// </summary>
	class CalendarCustomizationRule : Java.Lang.Object, IProcedure
	{
		private DailyDetailsBaseFragment fragment;
		public CalendarCustomizationRule(DailyDetailsBaseFragment _fragment)
		{
			fragment = _fragment;
		}
		public void Apply(Java.Lang.Object p0)
		{
			try
			{
				// JavaCast throws if the object is not a CalendarDayCell. That exception is caught
				// and logged like any other.
				var dayCell = p0.JavaCast<CalendarDayCell>();
				if (dayCell.CellType == CalendarCellType.DayName)
				{
					string day = dayCell.Text;
					if (day != null)
					{
						dayCell.Text = day.ToUpper();
					}
					// These checks use the text read before it was uppercased, so they match the
					// abbreviation exactly as the view produced it, such as "Sun". Day names in
					// another language never match.
					if (day == "Sun")
					{
						dayCell.Alpha = 50;
						dayCell.TextColor = Color.ParseColor("#FFFFFF");
					}
					if (day == "Sat")
					{
						dayCell.Alpha = 50;
						dayCell.TextColor = Color.ParseColor("#FFFFFF");
					}
				}
			}
			catch(Exception ex)
			{
				Common.Utils.LogException((fragment.RequireActivity()), ex);
			}
		}
	}
}
