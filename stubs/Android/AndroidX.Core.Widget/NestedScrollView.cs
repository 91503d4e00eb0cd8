// Stand-in for AndroidX.Core.Widget.NestedScrollView: a vertical scroll container (phone stand-in).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
