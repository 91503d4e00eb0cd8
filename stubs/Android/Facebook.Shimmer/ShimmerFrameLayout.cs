// Stand-in for Facebook's Shimmer (Facebook.Shimmer.ShimmerFrameLayout): a frame whose shimmer is started or stopped (phone stand-in).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Facebook.Shimmer
{
    public class ShimmerFrameLayout : FrameLayout
    {
        public ShimmerFrameLayout(Context context) : base(context) { }
        public ShimmerFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ShimmerFrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ShimmerFrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool IsShimmerStarted { get; private set; }

        /// <summary>
        /// Only flips the flag here; real Shimmer animates.
        /// </summary>
        public void StartShimmer() => IsShimmerStarted = true;

        public void StopShimmer() => IsShimmerStarted = false;
    }
}
