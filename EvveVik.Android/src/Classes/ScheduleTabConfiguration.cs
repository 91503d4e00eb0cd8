/*
 * Titles each tab paged by a TabLayoutMediator with the string at the same position in the given
 * list; the list needs an entry for every position, or indexing throws.
 */
using Android.Util;
using Google.Android.Material.Tabs;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Classes
{
    public class ScheduleTabConfiguration : Java.Lang.Object, TabLayoutMediator.ITabConfigurationStrategy
    {
        readonly List<string> list;

        public ScheduleTabConfiguration(List<string> _list)
        {
            list = _list;
        }

        public void OnConfigureTab(TabLayout.Tab tab, int position)
        {
            tab.SetText(list[position]);
        }
    }
}
