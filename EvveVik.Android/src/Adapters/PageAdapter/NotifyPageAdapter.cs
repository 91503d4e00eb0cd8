using EvveVik.Android.Fragments;
using EvveVik.Entity;
using AndroidX.Fragment.App;
using Java.Lang;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters.PageAdapter
{
    /// <summary>
    /// State pager, so page fragments can be destroyed and re-created as the user swipes away and
    /// back.
    /// </summary>
    public class NotifyPageAdapter : FragmentStatePagerAdapter
    {
        #region Declarations

        readonly List<string> titles;
        readonly bool showDistrictView;
        bool isFragmentUpdate;
        int tabType;
        readonly NotifyPermissionResponse notifyPermissionResponse;
        #endregion

        #region Constructor

        public NotifyPageAdapter(List<string> _titles, FragmentManager _fragmentManage, bool _showDistrictView, NotifyPermissionResponse _notifyPermissionResponse) : base(_fragmentManage)
        {
            titles = _titles;
            showDistrictView = _showDistrictView;
            notifyPermissionResponse = _notifyPermissionResponse;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Fixed at three pages. titles needs at least three entries, because GetItem and
        /// GetPageTitleFormatted index it by position.
        /// </summary>
        public override int Count => 3;

        public override Fragment GetItem(int position)
        {
            return NotifyHistoryFragment.NewInstance(titles[position], showDistrictView, notifyPermissionResponse);
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(titles[position]);
        }

        /// <summary>
        /// Stores the flags first. NotifyDataSetChanged then makes the pager call GetItemPosition
        /// for each live fragment, and that is where the flags are delivered.
        /// </summary>
        public void UpdateFragment(bool isUpdate, int _tabType)
        {
            isFragmentUpdate = isUpdate;
            tabType = _tabType;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Forwards the stored flags as a side effect. It returns the base result, so existing
        /// fragments keep their places.
        /// </summary>
        public override int GetItemPosition(Java.Lang.Object @object)
        {
            if (@object is IUpdateNotifyFragmentListener fragmentListener)
            {
                fragmentListener.Update(isFragmentUpdate, tabType);
            }

            return base.GetItemPosition(@object);
        }
        #endregion
    }
}
