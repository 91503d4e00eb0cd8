// Stand-in for AndroidX.ViewPager2.Adapter.FragmentStateAdapter: ViewPager2 pages that are fragments (phone stand-in).
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

namespace AndroidX.ViewPager2.Adapter
{
    using RecyclerView = global::AndroidX.RecyclerView.Widget.RecyclerView;

    /// <summary>Makes the fragment of the page shown (CreateFragment) and runs it through the manager into the page's frame.</summary>
    public abstract class FragmentStateAdapter : RecyclerView.Adapter
    {
        readonly FragmentManager manager;
        readonly Dictionary<long, AndroidX.Fragment.App.Fragment> fragments = new Dictionary<long, AndroidX.Fragment.App.Fragment>();

        protected FragmentStateAdapter(FragmentActivity fragmentActivity) : this(fragmentActivity.SupportFragmentManager, fragmentActivity.Lifecycle) { }

        protected FragmentStateAdapter(AndroidX.Fragment.App.Fragment fragment) : this(fragment.ChildFragmentManager, fragment.Lifecycle) { }

        /// <summary>
        /// The lifecycle is ignored; AndroidX uses it to limit the fragments' states.
        /// </summary>
        protected FragmentStateAdapter(FragmentManager fragmentManager, AndroidX.Lifecycle.Lifecycle lifecycle)
        {
            manager = fragmentManager;
        }

        public abstract AndroidX.Fragment.App.Fragment CreateFragment(int position);

        public override long GetItemId(int position) => position;

        bool ContainsItem(long itemId) => itemId >= 0 && itemId < ItemCount;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) => new FragmentViewHolder(new FrameLayout(parent.Context));

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var frame = (FrameLayout)holder.ItemView;
            long id = GetItemId(position);
            foreach (var stale in new List<long>(fragments.Keys))
                if (!ContainsItem(stale))
                    RemoveFragment(stale);
            if (!fragments.TryGetValue(id, out var fragment))
            {
                fragment = CreateFragment(position);
                fragments[id] = fragment;
            }
            if (manager.IsAdded(fragment))
            {
                fragment.MoveViewTo(frame);
                return;
            }
            manager.ExecutePendingTransactions();
            manager.BeginTransaction().Add(frame, fragment, "f" + id).CommitNowAllowingStateLoss();
        }

        /// <summary>
        /// The fragment stays added, unlike AndroidX, which removes it here and saves its state.
        /// </summary>
        public override void OnViewRecycled(RecyclerView.ViewHolder holder)
        {
            var frame = (FrameLayout)holder.ItemView;
            frame.RemoveAllViews();
        }

        void RemoveFragment(long id)
        {
            var fragment = fragments[id];
            fragments.Remove(id);
            if (manager.IsAdded(fragment))
                manager.BeginTransaction().Remove(fragment).CommitNowAllowingStateLoss();
        }

        sealed class FragmentViewHolder : RecyclerView.ViewHolder
        {
            public FragmentViewHolder(View itemView) : base(itemView) { }
        }
    }
}
