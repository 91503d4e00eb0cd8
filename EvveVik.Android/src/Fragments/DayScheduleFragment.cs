/*
 * Shows one day of a student's schedule as a list of periods. NewInstance packs the schedule and
 * its periods into the arguments bundle. Once the view exists, GetArgument unpacks them and
 * InitView sets up the list, its divider, the swipe-to-refresh control and the adapter. A swipe is
 * passed on to the parent fragment through the ScheduleRefresh reference taken in OnAttach.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Entity;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace EvveVik.Android.Fragments
{
    public class DayScheduleFragment : BaseFragment
    {
        public const string DAY = "day";
        /// <summary>
        /// The schedule and its period list are stored under separate keys because
        /// StudentScheduleParceble writes only Id, Name and IsSelected.
        /// </summary>
        public const string STUDENT_SCHEDULE = "studentSchedule";
        public const string SCHEDULE_PERIOD = "schedulePeriod";

        RecyclerView recyclerView;
        StudentSchedule StudentSchedule;
        SwipeRefreshLayout swipeRefreshLayout;
        /// <summary>
        /// Set in OnAttach from the parent fragment; it stays null when the cast fails.
        /// </summary>
        ScheduleRefresh refreshListener;

        public static DayScheduleFragment NewInstance(StudentSchedule studentSchedule)
        {
            var dayScheduleFragment = new DayScheduleFragment();
            var bundle = new Bundle();
            bundle.PutParcelable(STUDENT_SCHEDULE, new StudentScheduleParceble { StudentSchedule = studentSchedule });
            // Periods go in as a list of SchedulePeriodParceble, one per period and in the same
            // order. GetArgument reattaches them to the schedule.
            bundle.PutParcelableArrayList(SCHEDULE_PERIOD, GetSchedulePeriodsParcebleList(studentSchedule.SchedulePeriods));
            
            dayScheduleFragment.Arguments = bundle;
            return dayScheduleFragment;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            try
            {
                // The refresh callback comes from the parent fragment. If the parent does not
                // implement ScheduleRefresh, the cast throws, the exception is logged and
                // refreshListener stays null.
                var activity = this.ParentFragment;
                refreshListener = (ScheduleRefresh)activity;
            }
            catch (System.Exception e)
            {
                Utils.LogDebug("TAG", "class not found" + e.Message);
            }
        }

        /// <summary>
        /// Wraps each period in its own parcelable. A null list throws, and an empty list gives an
        /// empty result.
        /// </summary>
        public static List<IParcelable> GetSchedulePeriodsParcebleList(List<SchedulePeriod> SchedulePeriods)
        {
            List<IParcelable> lstSchedulePeriodParceble = new List<IParcelable>();
            foreach (var item in SchedulePeriods)
            {
                lstSchedulePeriodParceble.Add(new SchedulePeriodParceble { SchedulePeriod = item });
            }
            return lstSchedulePeriodParceble;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_day_schedule, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Arguments must be read before InitView, because SetAdapter builds the adapter from
            // StudentSchedule.
            GetArgument();
            InitView(view);
        }

        private void GetArgument()
        {
            try
            {
                if (Arguments != null)
                {
                    // The schedule comes back without its periods because its parcel omits them.
                    // They are rebuilt from the separate list below and assigned to it.
                    var studentScheduleParceble = (StudentScheduleParceble)Arguments.GetParcelable(STUDENT_SCHEDULE);
                    this.StudentSchedule = studentScheduleParceble.StudentSchedule;

                    var lstSchedulePeriodParceble = Arguments.GetParcelableArrayList(SCHEDULE_PERIOD);

                    List<SchedulePeriod> lstSchedulePeriod = new List<SchedulePeriod>();
                    foreach (SchedulePeriodParceble item in lstSchedulePeriodParceble)
                    {
                        lstSchedulePeriod.Add(item.SchedulePeriod);
                    }
                    this.StudentSchedule.SchedulePeriods = lstSchedulePeriod;
                }
            }
            catch (Exception e)
            {
                // Any failure here, such as a missing key, is logged and leaves the schedule unset
                // or without its periods for SetAdapter.
                Utils.LogException(RequireActivity(), e);
            }
        }

        private void InitView(View view)
        {
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            this.recyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
            var dividerItemDecoration = new DividerItemDecoration(RequireActivity(), DividerItemDecoration.Vertical);
            dividerItemDecoration.Drawable = ContextCompat.GetDrawable(RequireActivity(), Resource.Drawable.divider);
            recyclerView.AddItemDecoration(dividerItemDecoration);

            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.color_primary);
            swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.color_background);
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
            SetAdapter();
        }

        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                // Asks the parent to reload, passing true. Any exception, including one from a
                // null listener, is logged instead of escaping the swipe handler.
                swipeRefreshLayout.Refreshing = true;
                refreshListener.Refresh(true);
            }
            catch (System.Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }

        }

        private void SetAdapter()
        {
            try
            {
                bool isCurrentDay = false;
                // Today is detected by comparing the schedule name with the current culture's
                // abbreviated day name, ignoring case. For example, on a Monday under an English
                // culture "ddd" gives "Mon", so a schedule named "MON" is marked as today.
                if (string.Equals(StudentSchedule.Name, DateTime.Today.ToString("ddd"), StringComparison.OrdinalIgnoreCase))
                {
                    isCurrentDay = true;
                }

                var scheduleMainAdapter = new ScheduleMainAdapter(this.StudentSchedule.SchedulePeriods, this.Activity, isCurrentDay);
                recyclerView.SetAdapter(scheduleMainAdapter);
            }
            catch (System.Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }

        }
    }
}
