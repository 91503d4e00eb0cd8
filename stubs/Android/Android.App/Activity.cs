// Stand-in for Android.App.Activity: one screen, with the lifecycle the phone drives and its window of views (phone stand-in).
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Activity : ContextWrapper
    {
        Window window;
        Intent intent;

        public Activity()
        {
        }

        public Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The intent that started this activity (settable, as on the phone).</summary>
        public Intent Intent
        {
            get => intent ??= new Intent();
            set => intent = value;
        }

        public Application Application => StandIn.Device.Application;

        public Window Window => window ??= new Window(this);

        public IWindowManager WindowManager => (IWindowManager)GetSystemService(WindowService);

        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public virtual MenuInflater MenuInflater => new MenuInflater(this);

        public View CurrentFocus => Window.CurrentFocus;

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed => State == StandIn.LifecycleState.Destroyed;

        /// <summary>Where the activity is in its lifecycle.</summary>
        public StandIn.LifecycleState State { get; internal set; }

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public virtual T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        public virtual View FindViewById(int id) => Window.FindViewById(id);

        /// <summary>Runs the action now when called on the UI thread, else queues it there.</summary>
        public void RunOnUiThread(Action action)
        {
            if (StandIn.Device.IsUiThread)
                action();
            else
                StandIn.Device.UiThread.Enqueue(action, 0);
        }

        public override void StartActivity(Intent intent) => StandIn.Device.StartActivity(this, intent, null);

        public virtual void StartActivityForResult(Intent intent, int requestCode) => StandIn.Device.StartActivity(this, intent, requestCode);

        public void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }

        public virtual void Finish() => StandIn.Device.Finish(this);

        public void FinishAffinity() => StandIn.Device.FinishAll();

        public virtual void OnBackPressed() => Finish();

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        /// <summary>
        /// An override that skips the base call goes unnoticed here; Android throws
        /// SuperNotCalledException.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
        }

        // The phone calls these to move the activity through its lifecycle.
        internal void PerformCreate(Bundle state)
        {
            State = StandIn.LifecycleState.Created;
            OnCreate(state);
        }

        internal void PerformStart()
        {
            State = StandIn.LifecycleState.Started;
            OnStart();
        }

        internal void PerformRestart() => OnRestart();

        internal void PerformResume()
        {
            State = StandIn.LifecycleState.Resumed;
            OnResume();
            // Focus follows straight after resume and pause here; on Android focus changes come
            // separately from the window.
            OnWindowFocusChanged(true);
        }

        internal void PerformPause()
        {
            State = StandIn.LifecycleState.Paused;
            OnPause();
            OnWindowFocusChanged(false);
        }

        internal void PerformStop()
        {
            State = StandIn.LifecycleState.Stopped;
            OnStop();
        }

        internal void PerformDestroy()
        {
            State = StandIn.LifecycleState.Destroyed;
            OnDestroy();
        }

        internal void PerformSaveInstanceState(Bundle outState) => OnSaveInstanceState(outState);

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }
}
