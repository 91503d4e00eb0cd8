// Stand-in for AndroidX.Fragment.App.Fragment: a part of a screen run through its lifecycle by a FragmentManager (phone stand-in).
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Lifecycle;

namespace AndroidX.Fragment.App
{
    using Lifecycle = global::AndroidX.Lifecycle.Lifecycle;

    public class Fragment : Java.Lang.Object, IViewModelStoreOwner, ILifecycleOwner
    {
        internal const int Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4;

        FragmentManager childManager;
        readonly Lifecycle lifecycle = new Lifecycle();
        ViewLifecycle viewLifecycle;
        FragmentFrame frame;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal int State { get; set; }
        internal int ContainerId { get; set; }
        internal ViewGroup Container { get; set; }
        internal bool DetachedFlag { get; set; }

        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public int Id => ContainerId;
        public View View { get; private set; }
        public FragmentManager FragmentManager { get; internal set; }
        public Fragment ParentFragment => FragmentManager?.ParentFragment;
        public FragmentActivity Activity => FragmentManager?.Host;
        public Context Context => Activity;
        public Resources Resources => RequireContext().Resources;
        public LayoutInflater LayoutInflater => LayoutInflater.From(RequireContext());
        public bool IsAdded => FragmentManager != null && FragmentManager.IsAdded(this);
        /// <summary>
        /// AndroidX also requires the fragment not to be hidden and the view to have a window
        /// token; here a parent is enough.
        /// </summary>
        public bool IsVisible => IsAdded && View != null && View.Parent != null && View.Visibility == ViewStates.Visible;
        public ViewModelStore ViewModelStore { get; } = new ViewModelStore();
        public Lifecycle Lifecycle => lifecycle;
        public ILifecycleOwner ViewLifecycleOwner => viewLifecycle ?? throw new Java.Lang.IllegalStateException("Can't access the Fragment View's LifecycleOwner when getView() is null");

        /// <summary>The manager of the fragments inside this one.</summary>
        public FragmentManager ChildFragmentManager => childManager ??= new FragmentManager(this);

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to an activity.");
        public Context RequireContext() => Context ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to a context.");

        public string GetString(int resId) => RequireContext().GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => RequireContext().GetString(resId, formatArgs);

        public void StartActivity(Intent intent) => RequireActivity().StartActivity(intent);

        /// <summary>Starts for a result that comes back to this fragment's OnActivityResult.</summary>
        public void StartActivityForResult(Intent intent, int requestCode) => RequireActivity().StartActivityFromFragment(this, intent, requestCode);

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroy() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        /// <summary>Moves the fragment up to a state: attach and create, make the view, start, resume.</summary>
        internal virtual void MoveUpTo(int target)
        {
            if (State < Created && target >= Created)
            {
                OnAttach(RequireContext());
                // Always passes null saved state; AndroidX passes the saved Bundle when the
                // fragment is restored.
                OnCreate(null);
                State = Created;
                lifecycle.MoveTo(Lifecycle.State.Created);
                childManager?.DispatchState(Created);
            }
            if (State < ActivityCreated && target >= ActivityCreated && !DetachedFlag)
            {
                CreateView();
                State = ActivityCreated;
                childManager?.DispatchState(ActivityCreated);
            }
            if (State < Started && target >= Started && State == ActivityCreated)
            {
                OnStart();
                State = Started;
                lifecycle.MoveTo(Lifecycle.State.Started);
                if (viewLifecycle != null) viewLifecycle.Lifecycle.MoveTo(Lifecycle.State.Started);
                childManager?.DispatchState(Started);
            }
            if (State < Resumed && target >= Resumed && State == Started)
            {
                OnResume();
                State = Resumed;
                lifecycle.MoveTo(Lifecycle.State.Resumed);
                if (viewLifecycle != null) viewLifecycle.Lifecycle.MoveTo(Lifecycle.State.Resumed);
                childManager?.DispatchState(Resumed);
            }
        }

        /// <summary>Moves the fragment down to a state: pause, stop, drop the view, destroy and detach.</summary>
        internal virtual void MoveDownTo(int target)
        {
            if (State >= Resumed && target < Resumed)
            {
                childManager?.DispatchState(Started);
                OnPause();
                State = Started;
                lifecycle.MoveTo(Lifecycle.State.Started);
            }
            if (State >= Started && target < Started)
            {
                childManager?.DispatchState(ActivityCreated);
                OnStop();
                State = ActivityCreated;
                lifecycle.MoveTo(Lifecycle.State.Created);
            }
            if (State >= ActivityCreated && target < ActivityCreated)
            {
                childManager?.DispatchState(Created);
                // There is no OnDestroyView callback here; AndroidX calls onDestroyView before the
                // view is dropped.
                DestroyView();
                State = Created;
            }
            if (State >= Created && target < Created)
            {
                childManager?.DispatchState(Initializing);
                // AndroidX calls onDetach after onDestroy; this stub has no such callback.
                OnDestroy();
                ViewModelStore.Clear();
                lifecycle.MoveTo(Lifecycle.State.Destroyed);
                State = Initializing;
                childManager = null;
            }
        }

        internal virtual void CreateView()
        {
            var container = FragmentManager.FindContainer(this);
            var inflater = LayoutInflater.From(RequireContext());
            var view = OnCreateView(inflater, container, null);
            View = view;
            if (view == null)
                return;
            viewLifecycle = new ViewLifecycle();
            viewLifecycle.Lifecycle.MoveTo(Lifecycle.State.Created);
            if (container != null)
            {
                frame = new FragmentFrame(RequireContext());
                frame.AddView(view);
                container.AddView(frame);
                FragmentFrame.UpdateCovering(container);
            }
            else
                PlaceViewWithoutContainer(view);
            OnViewCreated(view, null);
        }

        /// <summary>Shows the fragment's view in another container (a ViewPager2 page it comes back to).</summary>
        internal void MoveViewTo(ViewGroup container)
        {
            Container = container;
            if (View == null)
                return;
            if (frame == null)
            {
                if (View.Parent is ViewGroup parent)
                    parent.RemoveView(View);
                frame = new FragmentFrame(RequireContext());
                frame.AddView(View);
            }
            var old = frame.Parent as ViewGroup;
            if (old == container)
                return;
            if (old != null)
            {
                old.RemoveView(frame);
                FragmentFrame.UpdateCovering(old);
            }
            container.AddView(frame);
            FragmentFrame.UpdateCovering(container);
        }

        /// <summary>A fragment added without a container keeps its view off the screen (a dialog fragment shows it).</summary>
        internal virtual void PlaceViewWithoutContainer(View view) { }

        internal virtual void DestroyView()
        {
            if (View?.Parent is ViewGroup parent)
                parent.RemoveView(View);
            if (frame?.Parent is ViewGroup container)
            {
                container.RemoveView(frame);
                FragmentFrame.UpdateCovering(container);
            }
            frame = null;
            if (viewLifecycle != null)
                viewLifecycle.Lifecycle.MoveTo(Lifecycle.State.Destroyed);
            viewLifecycle = null;
            View = null;
        }

        public override string ToString() => GetType().Name + "{" + Handle.ToString("x") + (Tag != null ? " tag=" + Tag : "") + (ContainerId != 0 ? " id=0x" + ContainerId.ToString("x") : "") + "}";

        /// <summary>
        /// Holds a fragment's view in its container. Fragments added on top of others in one container cover
        /// them: only the frame added last is shown on the screen.
        /// </summary>
        sealed class FragmentFrame : Android.Widget.FrameLayout
        {
            public FragmentFrame(Context context) : base(context) { }

            /// <summary>
            /// AndroidX leaves stacked fragment views all drawn; this stub sets every frame but the
            /// last to Gone.
            /// </summary>
            public static void UpdateCovering(ViewGroup container)
            {
                FragmentFrame top = null;
                for (int i = 0; i < container.ChildCount; i++)
                    if (container.GetChildAt(i) is FragmentFrame f)
                        top = f;
                for (int i = 0; i < container.ChildCount; i++)
                    if (container.GetChildAt(i) is FragmentFrame f)
                        f.Visibility = f == top ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        sealed class ViewLifecycle : Java.Lang.Object, ILifecycleOwner
        {
            public Lifecycle Lifecycle { get; } = new Lifecycle();
        }
    }
}
