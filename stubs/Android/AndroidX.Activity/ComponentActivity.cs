// Stand-in for AndroidX.Activity.ComponentActivity: an activity that owns view models and a lifecycle (phone stand-in).
using System;
using Android.OS;
using Android.Runtime;
using AndroidX.Lifecycle;

namespace AndroidX.Activity
{
    using Lifecycle = global::AndroidX.Lifecycle.Lifecycle;

    public class ComponentActivity : Android.App.Activity, IViewModelStoreOwner, ILifecycleOwner
    {
        readonly Lifecycle lifecycle = new Lifecycle();

        public ComponentActivity() { }
        protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ViewModelStore ViewModelStore { get; } = new ViewModelStore();
        public Lifecycle Lifecycle => lifecycle;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            lifecycle.MoveTo(Lifecycle.State.Created);
        }

        protected override void OnStart()
        {
            base.OnStart();
            lifecycle.MoveTo(Lifecycle.State.Started);
        }

        protected override void OnResume()
        {
            base.OnResume();
            lifecycle.MoveTo(Lifecycle.State.Resumed);
        }

        protected override void OnPause()
        {
            lifecycle.MoveTo(Lifecycle.State.Started);
            base.OnPause();
        }

        protected override void OnStop()
        {
            lifecycle.MoveTo(Lifecycle.State.Created);
            base.OnStop();
        }

        /// <summary>The view models go with the activity when it is finished for good.</summary>
        protected override void OnDestroy()
        {
            lifecycle.MoveTo(Lifecycle.State.Destroyed);
            base.OnDestroy();
            // This stub clears the store on every destroy; AndroidX keeps it across a
            // configuration change.
            ViewModelStore.Clear();
        }
    }
}
