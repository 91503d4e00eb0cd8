// Stand-in for AndroidX.Fragment.App.FragmentContainerView: the layout view that holds fragments (phone stand-in).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace AndroidX.Fragment.App
{
    public class FragmentContainerView : FrameLayout
    {
        public FragmentContainerView(Context context) : base(context) { }
        /// <summary>
        /// android:name adds no fragment here, unlike AndroidX.
        /// </summary>
        public FragmentContainerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FragmentContainerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FragmentContainerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
