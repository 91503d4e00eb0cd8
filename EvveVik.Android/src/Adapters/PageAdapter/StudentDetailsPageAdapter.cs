using EvveVik.Android.Common;
using EvveVik.Android.Fragments;
using AndroidX.Fragment.App;
using Java.Lang;
using System.Collections.Generic;
using EvveVik.Android.Fragments.StudentStaffDetails;

namespace EvveVik.Android.Adapters.PageAdapter
{
    /// <summary>
    /// Detail pager for either a student or a staff member. The type value chooses the tab set.
    /// </summary>
    public class StudentDetailsPageAdapter : FragmentPagerAdapter
    {
        #region Declarations

        readonly int studentId;
        bool isFragmentUpdate;
        readonly List<string> titles;
        readonly string type;
        StudentDetetailModel studentDetetail;
        #endregion

        #region Constructor

        public StudentDetailsPageAdapter(List<string> _titles, int _studentId, FragmentManager _fragmentManage, string _type, StudentDetetailModel _studentDetetail) : base(_fragmentManage)
        {
            titles = _titles;
            studentId = _studentId;
            type = _type;
            studentDetetail = _studentDetetail;
        }
        #endregion

        #region Methods

        public override int Count => titles.Count;

        /// <summary>
        /// Any type other than exactly "student" (compared with case) gets the staff tabs.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            Fragment fragment;
            if (type == "student")
            {
                fragment = SetStudentTab(position);
            }
            else
            {
                fragment = SetStaffTab(position);
            }

            return fragment;
        }

        /// <summary>
        /// Staff tabs are 0 demographics, 1 attendance, and 2 onward schedule. The type is never
        /// "student" on this path, so the flag passed to attendance and schedule is always false.
        /// </summary>
        Fragment SetStaffTab(int position)
        {
            Fragment fragment;
            switch (position)
            {
                case 0:
                    fragment = StaffDemographicsFragment.NewInstance(studentDetetail.Name, studentDetetail.APID, studentDetetail.ID);
                    break;
                case 1:
                    fragment = AttendanceFragment.NewInstance(studentDetetail.ID, type == "student");
                    break;
                default:
                    fragment = ScheduleFragment.NewInstance(studentDetetail.ID, type == "student");
                    break;
            }

            return fragment;
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(titles[position]);
        }

        /// <summary>
        /// Student tabs are 0 demographics, 1 attendance, 2 grades, 3 schedule, and 4 onward
        /// discipline; the order of titles must match. Here the student flag is always true. Every
        /// tab reads studentDetetail, so it must be set before pages are requested.
        /// </summary>
        Fragment SetStudentTab(int position)
        {
            Fragment fragment;
            switch (position)
            {
                case 0:
                    fragment = DemographicsFragment.NewInstance(studentDetetail.ID, studentDetetail.APID, studentDetetail.Name, studentDetetail.Inital);
                    break;
                case 1:
                    fragment = AttendanceFragment.NewInstance(studentDetetail.ID, type == "student");
                    break;
                case 2:
                    fragment = GradesFragment.NewInstance(studentDetetail.ID);
                    break;
                case 3:
                    fragment = ScheduleFragment.NewInstance(studentDetetail.ID, type == "student");
                    break;
                default:
                    fragment = DisciplineFragment.NewInstance(studentDetetail.ID, studentDetetail.Name, studentDetetail.Inital, studentDetetail.APID);
                    break;
            }
            return fragment;
        }
        #endregion
    }
}
