/*
 * Feeds a ViewPager2 with one day-schedule page for each schedule added, and keeps the page titles
 * in a parallel public list for the tabs. Pages exist only for what AddItem has added, and the
 * page count follows titles.
 */
using EvveVik.Entity;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.ViewPager2.Adapter;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    public class SchedulePageAdapter : FragmentStateAdapter
    {
        private readonly List<AndroidX.Fragment.App.Fragment> fragmentList;
        private readonly List<StudentSchedule> scheduleList;
        public readonly List<string> titles;
        private readonly FragmentManager fragmentManage;

        public SchedulePageAdapter(FragmentManager _fragmentManage, Lifecycle lifecylce) : base(_fragmentManage, lifecylce)
        {
            titles = new List<string>();
            fragmentList = new List<AndroidX.Fragment.App.Fragment>();
            scheduleList = new List<StudentSchedule>();
            fragmentManage = _fragmentManage;
        }

        public override int ItemCount
        {
            get
            {
                return titles.Count;
            }
        }

        public override AndroidX.Fragment.App.Fragment CreateFragment(int position)
        {
            // Returns a new fragment for the schedule at this position each time.
            return Fragments.DayScheduleFragment.NewInstance(scheduleList[position]);
        }

        /// <summary>
        /// Adds to all three lists together so that positions in titles and scheduleList stay
        /// aligned. It raises no change notification, so pages added after the adapter is attached
        /// need one from the caller.
        /// </summary>
        public void AddItem(string title, StudentSchedule studentSchedule)
        {
            fragmentList.Add(Fragments.DayScheduleFragment.NewInstance(studentSchedule));
            scheduleList.Add(studentSchedule);
            titles.Add(title);
        }
    }
}
