using EvveVik.Android.Common;
using EvveVik.Android.Fragments;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using AndroidX.Fragment.App;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters.PageAdapter
{
    /// <summary>
    /// Pager with four fixed attendance-code tabs. The fragments are built once here, and the same
    /// instances are returned on every request.
    /// </summary>
    internal class DailyAttendancePagerAdapter : FragmentPagerAdapter
    {
        #region Declarations
        readonly List<Models.DailyAttendanceHeaderModel> titles;
        readonly List<Fragment> fragmentList;
        #endregion

        #region Constructor
        /// <summary>
        /// Precondition: titles must hold at least four entries. Indices 0 to 3 supply each tab's
        /// color in the order Present, Authorized, UnAuthorized, TardyTo; fewer entries throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DailyAttendancePagerAdapter(List<Models.DailyAttendanceHeaderModel> _titles, FragmentManager _fragmentManage, string date) : base(_fragmentManage)
        {
            titles = _titles;
            fragmentList = new List<Fragment>
            {
                DailyAttendanceCodeFragment.NewInstance(date, AttendanceType.Present, titles[0].ColorCodeString),
                DailyAttendanceCodeFragment.NewInstance(date, AttendanceType.Authorized, titles[1].ColorCodeString),
                DailyAttendanceCodeFragment.NewInstance(date, AttendanceType.UnAuthorized, titles[2].ColorCodeString),
               DailyAttendanceCodeFragment.NewInstance(date, AttendanceType.TardyTo, titles[3].ColorCodeString),
            };
        }

        #endregion

        #region Methods

        public override int Count => titles.Count;

        public override Fragment GetItem(int position)
        {
            Fragment fragment;

            // Positions other than 1 to 3 map to the Present fragment.
            switch (position)
            {
                case 1:
                    fragment = fragmentList[1];
                    break;
                case 2:
                    fragment = fragmentList[2];
                    break;
                case 3:
                    fragment = fragmentList[3];
                    break;
                default:
                    fragment = fragmentList[0];
                    break;
            };
            return fragment;
        }

        /// <summary>
        /// Calls the cached fragments directly, not through NotifyDataSetChanged. Fragments that do
        /// not implement IUpdateDailyFragmentListener are skipped.
        /// </summary>
        public void UpdateFragment(bool isUpdate, string date)
        {
            var isFragmentUpdate = isUpdate;
            foreach (var r in fragmentList)
            {
                if (r is IUpdateDailyFragmentListener fragmentListener)
                {
                    fragmentListener.Update(isFragmentUpdate, date);
                }
            }
        }

        #endregion
    }
}
