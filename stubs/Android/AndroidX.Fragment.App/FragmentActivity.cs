// Stand-in for AndroidX.Fragment.App.FragmentActivity: an activity that hosts fragments (phone stand-in).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        FragmentManager manager;
        readonly List<Fragment> requestFragments = new List<Fragment>();

        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => manager ??= new FragmentManager(this);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.DispatchState(Fragment.Created);
        }

        protected override void OnStart()
        {
            SupportFragmentManager.DispatchState(Fragment.ActivityCreated);
            base.OnStart();
            SupportFragmentManager.DispatchState(Fragment.Started);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SupportFragmentManager.DispatchState(Fragment.Resumed);
        }

        protected override void OnPause()
        {
            SupportFragmentManager.DispatchState(Fragment.Started);
            base.OnPause();
        }

        protected override void OnStop()
        {
            SupportFragmentManager.DispatchState(Fragment.ActivityCreated);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            SupportFragmentManager.DispatchState(Fragment.Initializing);
            base.OnDestroy();
        }

        /// <summary>Back pops the fragment back stack first; with none left the activity finishes.</summary>
        public override void OnBackPressed()
        {
            var fm = SupportFragmentManager;
            fm.ExecutePendingTransactions();
            if (fm.BackStackEntryCount > 0)
            {
                fm.PopBackStackImmediate();
                return;
            }
            base.OnBackPressed();
        }

        internal void StartActivityFromFragment(Fragment fragment, Intent intent, int requestCode)
        {
            if (requestCode == -1)
            {
                StartActivity(intent);
                return;
            }
            if ((requestCode & unchecked((int)0xffff0000)) != 0)
                throw new Java.Lang.IllegalArgumentException("Can only use lower 16 bits for requestCode");
            // A fragment keeps its slot for the activity's life; AndroidX frees the request slot
            // once its result arrives.
            int index = requestFragments.IndexOf(fragment);
            if (index < 0)
            {
                requestFragments.Add(fragment);
                index = requestFragments.Count - 1;
            }
            StartActivityForResult(intent, ((index + 1) << 16) + (requestCode & 0xffff));
        }

        /// <summary>A result for a request a fragment made goes to that fragment.</summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            int index = (requestCode >> 16) - 1;
            if (index >= 0)
            {
                if (index < requestFragments.Count)
                    requestFragments[index].OnActivityResult(requestCode & 0xffff, (int)resultCode, data);
                return;
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
