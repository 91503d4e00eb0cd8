/*
 * Hosts the search screen: school selection views from the base class, plus a pager of student and
 * staff search pages under a tab strip. All setup runs inside a try block in OnViewCreated, so any
 * failure is logged and leaves the view partly built. Touches on the base class's main layout come
 * to OnTouch and are handed to the base handler. OpenKeyboard and UpdateGrades forward to the
 * pager adapter.
 */
using System.Collections.Generic;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.PageAdapter;
using EvveVik.Android.Common;
using Google.Android.Material.Tabs;
using Java.Lang;

namespace EvveVik.Android.Fragments
{
    public class SearchFragment : MainTabBaseFragment, View.IOnTouchListener
    {
        /// <summary>
        /// Null until OnViewCreated builds it; UpdateGrades checks for null, OpenKeyboard does not.
        /// </summary>
        SearchPagerAdapter pageAdpter;
        public static SearchFragment NewInstance()
        {
            return new SearchFragment();
        }

        public SearchFragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.searchFragment, container, false);
            return view;
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            try
            {
                // A failure here or in any later step is caught below and logged, and the
                // remaining setup is skipped.
                InitSchoolSelectionViews(view);
                ViewPager searchPager = view.FindViewById<ViewPager>(Resource.Id.search_ViewPager);
                TabLayout searchTabs = view.FindViewById<TabLayout>(Resource.Id.search_TabLayout);
                searchTabs.TabRippleColor = null;
                // Routes touches on the main layout to OnTouch below.
                fragmentMainLayout.SetOnTouchListener(this);

                // Tab order matters: the pager adapter receives titles in this order, student first
                // and staff second, as its pages are.
                var tabItems = new List<string>();
                tabItems.Add(Resources.GetString(Resource.String.tab_student));
                tabItems.Add(Resources.GetString(Resource.String.tab_staff));
                pageAdpter = new SearchPagerAdapter(tabItems, ChildFragmentManager);
                searchPager.Adapter = pageAdpter;
                // Keeps both pages in memory once they have been created.
                searchPager.OffscreenPageLimit = 2;
                searchTabs.SetupWithViewPager(searchPager);
            }
            catch (System.Exception e)
            {
                Utils.LogException(RequireActivity(), e);
            }
        }

       
        /// <summary>
        /// Returns the base handler's result; true marks the touch as consumed.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e) => OnTouchEventHandle(v, e);

        public void OpenKeyboard()=> pageAdpter.OpenKeyboard();
        

        /// <summary>
        /// Asks the adapter to refresh its pages; it does nothing before the view has been built.
        /// </summary>
        public void UpdateGrades()
        {
            if (pageAdpter != null)
            {
                pageAdpter.UpdateFragment(true);
            }                
        }
    }
}
