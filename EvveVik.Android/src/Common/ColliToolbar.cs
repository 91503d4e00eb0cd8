/*
 * Drives a MotionLayout transition from the scroll of an enclosing AppBarLayout: once attached
 * inside one, it registers as an offset listener and turns each collapse offset into a progress
 * from 0 to 1.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Motion.Widget;
using Google.Android.Material.AppBar;

namespace EvveVik.Android.Common
{
    public class ColliToolbar : MotionLayout, AppBarLayout.IOnOffsetChangedListener
    {
        public ColliToolbar(Context context) : base(context)
        {
        }

        public ColliToolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ColliToolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset)
        {
            // The offset runs from 0 when fully expanded to minus TotalScrollRange when collapsed,
            // so an offset of -150 with a range of 300 gives progress 0.5.
            Progress = -verticalOffset / (float)appBarLayout.TotalScrollRange;
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Only a direct AppBarLayout parent is hooked up; anywhere else, scrolling never
            // updates Progress.
            if (Parent is AppBarLayout)
            {
                ((AppBarLayout)Parent).AddOnOffsetChangedListener(this);
            }
        }
    }
}
