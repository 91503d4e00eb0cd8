/*
 * A TextView rendered in Source Sans Pro SemiBold from the app's assets; all three constructors
 * call Init, so the font applies whether the view is inflated or built in code.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Common.CustomTextView
{
    public class SourceSanProSemiBoldTextView : TextView
    {
        public SourceSanProSemiBoldTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public SourceSanProSemiBoldTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public SourceSanProSemiBoldTextView(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // A new Typeface is created from assets for each instance; a missing file fails here.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/SourceSansPro-SemiBold.ttf");
            Typeface = tf;
        }
    }
}
