// Stand-in for AndroidX.Fragment.App.FragmentPagerAdapter and FragmentStatePagerAdapter: pager pages that are fragments (phone stand-in).
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace AndroidX.Fragment.App
{
    /// <summary>Keeps each page's fragment in the manager; a page leaving the pager is detached, not destroyed.</summary>
    public abstract class FragmentPagerAdapter : PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0;
        public const int BehaviorResumeOnlyCurrentFragment = 1;

        readonly FragmentManager manager;
        FragmentTransaction transaction;

        protected FragmentPagerAdapter(FragmentManager fm) : this(fm, BehaviorSetUserVisibleHint) { }

        /// <summary>
        /// Behavior is ignored: no fragment is capped at Started or given a visibility hint, unlike
        /// AndroidX.
        /// </summary>
        protected FragmentPagerAdapter(FragmentManager fm, int behavior)
        {
            manager = fm;
        }

        protected FragmentPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Fragment GetItem(int position);

        public virtual long GetItemId(int position) => position;

        public override void StartUpdate(ViewGroup container)
        {
            if (container.Id == 0 || container.Id == -1)
                throw new Java.Lang.IllegalStateException("ViewPager with adapter " + this + " requires a view id");
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            transaction ??= manager.BeginTransaction();
            string name = "android:switcher:" + container.Id + ":" + GetItemId(position);
            var fragment = manager.FindFragmentByTag(name);
            if (fragment != null)
            {
                fragment.MoveViewTo(PageContainer(container, position));
                transaction.Attach(fragment);
            }
            else
            {
                fragment = GetItem(position);
                transaction.Add(PageContainer(container, position), fragment, name);
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            transaction ??= manager.BeginTransaction();
            transaction.Detach((Fragment)@object);
        }


        public override void FinishUpdate(ViewGroup container)
        {
            if (transaction == null)
                return;
            var t = transaction;
            transaction = null;
            t.CommitNowAllowingStateLoss();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;

        internal static ViewGroup PageContainer(ViewGroup container, int position) => container is ViewPager.Widget.ViewPager pager ? pager.FrameFor(position) : container;
    }

    /// <summary>Makes each page's fragment when shown and removes it when it leaves the pager.</summary>
    public abstract class FragmentStatePagerAdapter : PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0;
        public const int BehaviorResumeOnlyCurrentFragment = 1;

        readonly FragmentManager manager;
        readonly List<Fragment> fragments = new List<Fragment>();
        FragmentTransaction transaction;

        protected FragmentStatePagerAdapter(FragmentManager fm) : this(fm, BehaviorSetUserVisibleHint) { }

        protected FragmentStatePagerAdapter(FragmentManager fm, int behavior)
        {
            manager = fm;
        }

        protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (fragments.Count > position && fragments[position] != null)
                return fragments[position];
            transaction ??= manager.BeginTransaction();
            var fragment = GetItem(position);
            while (fragments.Count <= position)
                fragments.Add(null);
            fragments[position] = fragment;
            transaction.Add(FragmentPagerAdapter.PageContainer(container, position), fragment, null);
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var fragment = (Fragment)@object;
            transaction ??= manager.BeginTransaction();
            for (int i = 0; i < fragments.Count; i++)
                if (fragments[i] == fragment)
                    fragments[i] = null;
            // None of the fragment's state is kept; AndroidX saves it and restores it when the
            // page returns.
            transaction.Remove(fragment);
        }


        public override void FinishUpdate(ViewGroup container)
        {
            if (transaction == null)
                return;
            var t = transaction;
            transaction = null;
            t.CommitNowAllowingStateLoss();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}
