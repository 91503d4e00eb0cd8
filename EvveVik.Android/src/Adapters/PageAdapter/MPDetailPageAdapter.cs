using EvveVik.Android.Fragments;
using EvveVik.Entity.Grades;
using AndroidX.Fragment.App;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters.PageAdapter
{
    /// <summary>
    /// One tab per MPGrade in titles. Every page shows the same student and section.
    /// </summary>
    public class MPDetailPageAdapter : FragmentPagerAdapter
    {
        #region Declarations

        readonly List<MPGrade> titles;
        readonly int studentId;
        readonly int sectionId;
        #endregion

        #region Constructor

        public MPDetailPageAdapter(List<MPGrade> _titles, FragmentManager _fragmentManage, int _studentId, int _sectionId) : base(_fragmentManage)
        {
            titles = _titles;
            studentId = _studentId;
            sectionId = _sectionId;
        }
        #endregion

        #region Methods

        public override int Count => titles.Count;

        /// <summary>
        /// Builds a new fragment on each call. The grade's Id at this position picks the page
        /// content.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            return MPSkillFragment.NewInstance(studentId, sectionId, titles[position].Id);
        }

        #endregion
    }
}
