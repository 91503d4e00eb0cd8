/*
 * A TextView that renders in Roboto Regular; all three constructors run Init so the font applies
 * however the view is created.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Graphics;

namespace EvveVik.Android.Common.CustomTextView
{
    public class RobotoRegularTextView: TextView
    {
        public RobotoRegularTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public RobotoRegularTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public RobotoRegularTextView(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // Each instance loads its own Typeface from assets; a missing file fails here.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/Roboto-Regular.ttf");
            Typeface = tf;
        }
    }
}
