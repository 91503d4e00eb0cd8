/*
 * A TextView in SF Pro Display Bold, loaded from the app's assets by Init, which each constructor
 * calls, including the one used for XML inflation.
 */
using Android.Content;
using Android.Graphics;
using Android.Text.Style;
using Android.Util;
using Android.Widget;

namespace EvveVik.Android.Common.CustomTextView
{
    public class SFProDisplayBoldTextView : TextView
    {
        public SFProDisplayBoldTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public SFProDisplayBoldTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public SFProDisplayBoldTextView(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // The font is read from assets on every construction, with no shared cache.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/SF-Pro-Display-Bold.otf");
            Typeface = tf;
        }
    }
}
