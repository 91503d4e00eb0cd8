/*
 * Serves a fixed pair of fragments for one student to a pager: student info on the first page and
 * contact details on the second, with tab titles taken from the supplied list. UpdateFragment
 * stores a flag and asks the pager to re-check its pages, which pushes that flag into each live
 * fragment that implements IUpdateDailyFragmentListener rather than rebuilding it.
 */
using AndroidX.Fragment.App;
using Java.Lang;
using System.Collections.Generic;
using Object = Java.Lang.Object;

namespace EvveVik.Android.Adapters
{
    public class DemographicsPagerAdapter : FragmentPagerAdapter
    {
        private readonly int studentId;
        private bool isFragmentUpdate;
        private readonly List<string> titles;

        public DemographicsPagerAdapter(List<string> _titles, int _studentId, FragmentManager _fragmentManage) : base(_fragmentManage)
        {
            titles = _titles;
            studentId = _studentId;

        }

        public override int Count
        {
            get
            {
                // The page count is fixed at two, so titles needs at least two entries for
                // GetPageTitleFormatted to find a title for each page.
                return 2;
            }
        }

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            AndroidX.Fragment.App.Fragment fragment;

            if (position == 0)
            {
                fragment = Fragments.StudentInfoFragment.NewInstance(studentId);
            }
            else
            {
                fragment = Fragments.StudentContactFragment.NewInstance(studentId);
            }
            return fragment;
        }

        public void UpdateFragment(bool isUpdate)
        {
            isFragmentUpdate = isUpdate;
            // NotifyDataSetChanged makes the pager call GetItemPosition for each existing
            // fragment, which is where the stored flag gets delivered.
            NotifyDataSetChanged();
        }

        public override int GetItemPosition(Object @object)
        {
            // this is to avoid the unnecessary duplication
            if (@object is IUpdateDailyFragmentListener)
            {
                ((IUpdateDailyFragmentListener)@object).Update(isFragmentUpdate);
            }
            return base.GetItemPosition(@object);
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(titles[position]);
        }
    }
}
