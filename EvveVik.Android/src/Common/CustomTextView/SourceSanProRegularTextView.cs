/*
 * A TextView rendered in Source Sans Pro Regular from the app's assets; every constructor calls
 * Init, so XML and code creation behave alike.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace EvveVik.Android.Common.CustomTextView
{
    public class SourceSanProRegularTextView : TextView
    {
        public SourceSanProRegularTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public SourceSanProRegularTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public SourceSanProRegularTextView(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // Each view loads its own copy of the font; a missing asset path fails at
            // construction.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/SourceSansPro-Regular.ttf");
            Typeface = tf;
        }
    }
}
