// Stand-in for AndroidX.Fragment.App.FragmentManager and FragmentTransaction: add/replace/remove, back stack (phone stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace AndroidX.Fragment.App
{
    /// <summary>
    /// Runs fragments of an activity (or of a parent fragment) into their container views, keeps the
    /// back stack and moves every added fragment along with its host's lifecycle. Commit and
    /// PopBackStack are queued on the UI thread as on the phone; the *Now/Immediate forms run at once.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<Fragment> detached = new List<Fragment>();
        readonly List<BackStackRecord> backStack = new List<BackStackRecord>();
        readonly List<Action> pending = new List<Action>();
        int hostState;

        internal FragmentManager(FragmentActivity activity) { this.activity = activity; }

        /// <summary>Made on first use, it starts at the state its parent fragment has reached.</summary>
        internal FragmentManager(Fragment parent) { ParentFragment = parent; hostState = parent.State; }

        internal Fragment ParentFragment { get; }
        internal FragmentActivity Host => activity ?? ParentFragment?.Activity;

        public int BackStackEntryCount => backStack.Count;
        public IList<Fragment> Fragments => added.ToList();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentByTag(string tag)
        {
            for (int i = added.Count - 1; i >= 0; i--)
                if (tag != null && added[i].Tag == tag)
                    return added[i];
            return detached.Find(f => tag != null && f.Tag == tag);
        }

        public void PopBackStack() => Enqueue(() => PopOne());

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            return PopOne();
        }

        /// <summary>Runs the queued commits and pops now.</summary>
        public bool ExecutePendingTransactions()
        {
            bool any = false;
            while (pending.Count > 0)
            {
                var next = pending[0];
                pending.RemoveAt(0);
                next();
                any = true;
            }
            return any;
        }

        internal bool IsAdded(Fragment f) => added.Contains(f);

        internal void Enqueue(Action action)
        {
            pending.Add(action);
            if (pending.Count == 1)
                StandIn.Device.UiThread.Enqueue(() => ExecutePendingTransactions(), 0, null);
        }

        /// <summary>The state the fragments follow: the activity's, or the parent fragment's.</summary>
        internal void DispatchState(int state)
        {
            hostState = state;
            foreach (var f in added.ToList())
                MoveToState(f, state);
            foreach (var f in detached.ToList())
                MoveToState(f, Math.Min(state, Fragment.Created));
        }

        internal void MoveToState(Fragment f, int target)
        {
            if (f.State < target)
                f.MoveUpTo(target);
            else if (f.State > target)
                f.MoveDownTo(target);
        }

        /// <summary>The container view of a fragment: its own, or the view with its container id in the host.</summary>
        internal ViewGroup FindContainer(Fragment f)
        {
            if (f.Container != null)
                return f.Container;
            if (f.ContainerId == 0)
                return null;
            View found = ParentFragment != null ? ParentFragment.View?.FindViewById(f.ContainerId) : null;
            if (found == null)
                found = Host?.FindViewById(f.ContainerId);
            if (found == null)
                throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + f.ContainerId.ToString("x") + " (" + StandIn.Device.Registry.NameOf(f.ContainerId) + ") for fragment " + f);
            return found as ViewGroup ?? throw new Java.Lang.IllegalArgumentException("View for id 0x" + f.ContainerId.ToString("x") + " is not a ViewGroup for fragment " + f);
        }

        internal void AddFragment(Fragment f)
        {
            if (f.FragmentManager != null && f.FragmentManager != this)
                throw new Java.Lang.IllegalStateException("Fragment " + f + " is already added to another FragmentManager.");
            f.FragmentManager = this;
            // A second add of an already added fragment is ignored; AndroidX throws "Fragment
            // already added".
            if (!added.Contains(f))
                added.Add(f);
            MoveToState(f, hostState);
        }

        /// <summary>Takes a fragment out: its view goes; it is destroyed unless a back stack entry keeps it.</summary>
        internal void RemoveFragment(Fragment f, bool keptOnBackStack)
        {
            added.Remove(f);
            detached.Remove(f);
            f.DetachedFlag = false;
            if (keptOnBackStack)
                MoveToState(f, Math.Min(hostState, Fragment.Created));
            else
            {
                MoveToState(f, Fragment.Initializing);
                f.FragmentManager = null;
                f.Container = null;
            }
        }

        internal void AttachDetach(Fragment f, bool detach)
        {
            if (f.DetachedFlag == detach)
                return;
            f.DetachedFlag = detach;
            if (detach)
            {
                added.Remove(f);
                detached.Add(f);
                MoveToState(f, Math.Min(hostState, Fragment.Created));
            }
            else
            {
                detached.Remove(f);
                if (!added.Contains(f))
                    added.Add(f);
                MoveToState(f, hostState);
            }
        }

        internal void Run(FragmentTransaction t)
        {
            foreach (var op in t.Ops)
                op.Do(this, t.AddToBack);
            if (t.AddToBack)
                backStack.Add(new BackStackRecord(t));
        }

        bool PopOne()
        {
            if (backStack.Count == 0)
                return false;
            var record = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            record.Undo(this);
            return true;
        }

        sealed class BackStackRecord
        {
            readonly FragmentTransaction transaction;

            public BackStackRecord(FragmentTransaction t)
            {
                transaction = t;
            }

            public void Undo(FragmentManager fm)
            {
                for (int i = transaction.Ops.Count - 1; i >= 0; i--)
                    transaction.Ops[i].Undo(fm);
            }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        internal List<Op> Ops { get; } = new List<Op>();
        internal bool AddToBack { get; private set; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => With(new Op(OpKind.Add, fragment, containerViewId, tag));
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => With(new Op(OpKind.Replace, fragment, containerViewId, tag));
        public FragmentTransaction Remove(Fragment fragment) => With(new Op(OpKind.Remove, fragment, 0, null));
        public FragmentTransaction Attach(Fragment fragment) => With(new Op(OpKind.Attach, fragment, 0, null));
        public FragmentTransaction Detach(Fragment fragment) => With(new Op(OpKind.Detach, fragment, 0, null));

        /// <summary>Adds a fragment into a given container view (the pager adapters use it).</summary>
        internal FragmentTransaction Add(ViewGroup container, Fragment fragment, string tag)
        {
            var op = new Op(OpKind.Add, fragment, container.Id, tag) { Container = container };
            return With(op);
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            AddToBack = true;
            return this;
        }

        /// <summary>Queues the transaction on the UI thread; returns the back stack id or -1.</summary>
        public int Commit()
        {
            MarkCommitted();
            int id = AddToBack ? manager.BackStackEntryCount : -1;
            manager.Enqueue(() => manager.Run(this));
            return id;
        }

        /// <summary>
        /// Commit never checks for saved host state here, so both forms behave alike; AndroidX's
        /// Commit throws after state is saved.
        /// </summary>
        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow()
        {
            if (AddToBack)
                throw new Java.Lang.IllegalStateException("This transaction is already being added to the back stack");
            MarkCommitted();
            manager.ExecutePendingTransactions();
            manager.Run(this);
        }

        public void CommitNowAllowingStateLoss() => CommitNow();

        void MarkCommitted()
        {
            if (committed)
                throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
        }

        FragmentTransaction With(Op op)
        {
            if (op.Fragment == null)
                throw new Java.Lang.IllegalArgumentException("fragment is null");
            Ops.Add(op);
            return this;
        }

        internal enum OpKind { Add, Replace, Remove, Attach, Detach }

        internal sealed class Op
        {
            readonly List<Fragment> replaced = new List<Fragment>();

            public Op(OpKind kind, Fragment fragment, int containerId, string tag)
            {
                Kind = kind;
                Fragment = fragment;
                ContainerId = containerId;
                Tag = tag;
            }

            public OpKind Kind { get; }
            public Fragment Fragment { get; }
            public int ContainerId { get; }
            public string Tag { get; }
            public ViewGroup Container { get; set; }

            public void Do(FragmentManager fm, bool onBackStack)
            {
                var f = Fragment;
                switch (Kind)
                {
                    case OpKind.Replace:
                        replaced.Clear();
                        foreach (var old in fm.Fragments)
                            if (old != f && old.ContainerId == ContainerId)
                            {
                                replaced.Add(old);
                                fm.RemoveFragment(old, onBackStack);
                            }
                        goto case OpKind.Add;
                    case OpKind.Add:
                        if (ContainerId != 0 || Container != null)
                        {
                            // Checked only while the fragment is added; AndroidX throws on any
                            // change of container id.
                            if (f.ContainerId != 0 && f.ContainerId != ContainerId && fm.IsAdded(f))
                                throw new Java.Lang.IllegalStateException("Can't change container ID of fragment " + f);
                            f.ContainerId = ContainerId;
                        }
                        if (Container != null)
                            f.Container = Container;
                        // A new tag silently replaces the old one; AndroidX throws on a change of
                        // tag.
                        if (Tag != null)
                            f.Tag = Tag;
                        fm.AddFragment(f);
                        break;
                    case OpKind.Remove:
                        fm.RemoveFragment(f, onBackStack);
                        break;
                    case OpKind.Attach:
                        fm.AttachDetach(f, false);
                        break;
                    case OpKind.Detach:
                        fm.AttachDetach(f, true);
                        break;
                }
            }

            /// <summary>The reverse, when the back stack entry is popped.</summary>
            public void Undo(FragmentManager fm)
            {
                var f = Fragment;
                switch (Kind)
                {
                    case OpKind.Add:
                    case OpKind.Replace:
                        fm.RemoveFragment(f, false);
                        foreach (var old in replaced)
                            fm.AddFragment(old);
                        break;
                    case OpKind.Remove:
                        fm.AddFragment(f);
                        break;
                    case OpKind.Attach:
                        fm.AttachDetach(f, true);
                        break;
                    case OpKind.Detach:
                        fm.AttachDetach(f, false);
                        break;
                }
            }
        }
    }
}
