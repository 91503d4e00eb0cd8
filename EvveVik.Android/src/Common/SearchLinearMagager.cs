/*
 * Wraps LinearLayoutManager only to turn off predictive item animations; the constructors pass
 * straight through to the base class.
 */
using Android.Content;
using Android.Runtime;
using Java.Util;
using System;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Common
{
    public class SearchLinearMagager : LinearLayoutManager
    {
        /// <summary>
        /// Returning false makes RecyclerView skip the predictive pre-layout pass, so item changes
        /// animate without it.
        /// </summary>
        public override bool SupportsPredictiveItemAnimations()
        {
            return false;
        }

        public SearchLinearMagager(Context context) : base(context)
        {
        }

        public SearchLinearMagager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
        }

        public SearchLinearMagager(Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// Used by the Android runtime binding when it wraps an existing Java instance of this
        /// manager.
        /// </summary>
        protected SearchLinearMagager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
