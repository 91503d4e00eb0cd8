// Stand-in for Android.Widget.ImageView and ProgressBar (phone stand-in): keeps the image set on it and the progress.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The drawable resource id last set, 0 when the image came from a bitmap or drawable.</summary>
        public int ImageResourceId { get; private set; }
        public Bitmap ImageBitmap { get; private set; }
        public Drawable Drawable { get; private set; }
        public Color? ColorFilter { get; private set; }

        public virtual void SetImageResource(int resId) { ImageResourceId = resId; ImageBitmap = null; Drawable = null; }
        public virtual void SetImageBitmap(Bitmap bm) { ImageBitmap = bm; ImageResourceId = 0; Drawable = null; }
        public virtual void SetImageDrawable(Drawable drawable) { Drawable = drawable; ImageResourceId = 0; ImageBitmap = null; }
        public void SetColorFilter(Color color) { ColorFilter = color; }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Max { get; set; } = 100;
        public int Progress { get; set; }
        public ColorStateList ProgressTintList { get; set; }

        /// <summary>
        /// The value is stored unclamped and never animated here; Android clamps it to 0..Max and
        /// can animate.
        /// </summary>
        public void SetProgress(int progress, bool animate) { Progress = progress; }
    }
}
