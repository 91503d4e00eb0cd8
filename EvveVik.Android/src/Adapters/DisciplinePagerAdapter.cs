/*
 * Supplies the pages of a discipline view pager. Page 0 is an incident history fragment and every
 * other page is an incident submittal fragment, both created with the same student id, name,
 * initials and apId. The page count and page titles come from the titles list. UpdateFragment
 * stores a flag and calls NotifyDataSetChanged; during that refresh, GetItemPosition passes the
 * flag to each page that implements IUpdateDailyFragmentListener.
 */
using Android.Content;
using EvveVik.Android.Fragments;
using AndroidX.Fragment.App;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    public class DisciplinePagerAdapter : FragmentPagerAdapter
    {
        readonly int studentId;
        bool isFragmentUpdate;
        readonly List<string> titles;
        readonly string studentName;
        readonly string studentInit;
        readonly string apId;

        public DisciplinePagerAdapter(List<string> _titles, int _studentId, string _studentName, string _studentInit, string _apId, FragmentManager _fragmentManage) : base(_fragmentManage)
        {
            studentName = _studentName;
            studentInit = _studentInit;
            titles = _titles;
            studentId = _studentId;
            apId = _apId;
        }

        /// <summary>
        /// The count follows the titles list, so with three titles the third page is also a
        /// submittal fragment.
        /// </summary>
        public override int Count => titles.Count;

        /// <summary>
        /// FragmentPagerAdapter calls this only when a page's fragment has to be created.
        /// </summary>
        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            AndroidX.Fragment.App.Fragment fragment;
            if (position == 0)
            {
                fragment = IncidentHistoryFragment.NewInstance(studentId, studentName, studentInit, apId);
                return fragment;
            }
            else
            {
                fragment = IncidentSubmittalFragment.NewInstance(studentId, studentName, studentInit, apId);
                return fragment;
            }
        }


        public void UpdateFragment(bool isUpdate)
        {
            this.isFragmentUpdate = isUpdate;
            this.NotifyDataSetChanged();
        }

        /// <summary>
        /// The pager calls this for each current fragment after NotifyDataSetChanged. Here it is
        /// used to push isFragmentUpdate into those fragments, and the page position itself is left
        /// to the base class.
        /// </summary>
        public override int GetItemPosition(Java.Lang.Object @object)
        {
            if (@object is IUpdateDailyFragmentListener)
            {
                ((IUpdateDailyFragmentListener)@object).Update(isFragmentUpdate);
            }
            return base.GetItemPosition(@object);
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // Wraps the title in a Java string, as the pager's tab strip expects.
            return new Java.Lang.String(titles[position]);
        }

    }

}
