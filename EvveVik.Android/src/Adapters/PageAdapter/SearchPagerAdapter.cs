using EvveVik.Android.Common;
using EvveVik.Android.Fragments.Search;
using AndroidX.Fragment.App;
using Java.Lang;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters.PageAdapter
{
    public class SearchPagerAdapter : FragmentPagerAdapter
    {
        #region Declarations

        readonly List<string> titles;
        readonly List<Fragment> fragments;
        int currentTab;
        #endregion

        #region Constructor
        /// <summary>
        /// Only the visible page is moved to resumed; the other pages stay started.
        /// </summary>
        public SearchPagerAdapter(List<string> _titles, FragmentManager fm) : base(fm, BehaviorResumeOnlyCurrentFragment)
        {
            titles = _titles;
            // Built once in this order: student, then staff. GetItem indexes this list by
            // position, so titles must not hold more than two entries.
            fragments = new List<Fragment>
            {
                SearchStaffStudentBaseFragment.NewInstance(string.Empty, 1,"student",true),
                SearchStaffStudentBaseFragment.NewInstance(string.Empty, 2,"staff",true)
            };
        }
        #endregion

        #region Methods

        public override int Count => titles.Count;

        public override Fragment GetItem(int position)
        {
            // The pager also requests neighbouring pages ahead of time, so this is the last page
            // created, not necessarily the page on screen.
            currentTab = position;
            return fragments[position];
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(titles[position]);
        }

        public void UpdateFragment(bool isUpdate)
        { }

        public void UpdateAdvanceSearchStatus(bool value)
        {
           
        }
        public void OpenKeyboard()
        {
           
        }
        #endregion
    }
}
