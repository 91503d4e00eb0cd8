/*
 * A TextView drawn in SF Pro Text Bold; every constructor calls Init so inflated and code-built
 * views share the same font.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace EvveVik.Android.Common.CustomTextView
{
    public class SFProTextBoldTextView : TextView
    {
        public SFProTextBoldTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public SFProTextBoldTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public SFProTextBoldTextView(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // A new Typeface comes from assets for each instance; a missing asset fails at
            // construction.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/SF-Pro-Text-Bold.otf");
            Typeface = tf;
        }
    }
}
