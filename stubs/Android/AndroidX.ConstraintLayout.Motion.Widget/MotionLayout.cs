// Stand-in for AndroidX.ConstraintLayout.Motion.Widget.MotionLayout: a layout animated by a progress from 0 to 1 (phone stand-in).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace AndroidX.ConstraintLayout.Motion.Widget
{
    public class MotionLayout : AndroidX.ConstraintLayout.Widget.ConstraintLayout
    {
        public MotionLayout(Context context) : base(context) { }
        public MotionLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public MotionLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected MotionLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// This stub only stores the value; MotionLayout moves its children to match it.
        /// </summary>
        public float Progress { get; set; }
    }
}
