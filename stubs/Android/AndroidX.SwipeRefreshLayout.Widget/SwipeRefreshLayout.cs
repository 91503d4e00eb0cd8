// Stand-in for AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout: pull-to-refresh around a list (phone stand-in).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.SwipeRefreshLayout.Widget
{
    /// <summary>Keeps the refreshing state; the user's pull (PerformRefresh, the phone's `refresh ID`) shows the spinner and raises Refresh.</summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler Refresh;

        public bool Refreshing { get; set; }

        public void SetColorSchemeColors(params int[] colors) { }
        public void SetColorSchemeResources(params int[] colorResIds) { }
        public void SetProgressBackgroundColorSchemeColor(int color) { }
        public void SetProgressBackgroundColorSchemeResource(int colorRes) { }

        /// <summary>The user pulls the list down: when enabled and not already refreshing, the spinner shows and the app hears Refresh.</summary>
        public bool PerformRefresh()
        {
            if (!Enabled || Refreshing)
                return false;
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }
}
