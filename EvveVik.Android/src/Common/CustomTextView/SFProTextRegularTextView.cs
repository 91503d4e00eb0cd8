/*
 * A TextView in SF Pro Text Regular, the same font file the matching EditText uses; all
 * constructors apply it through Init.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace EvveVik.Android.Common.CustomTextView
{
    public class SFProTextRegularTextView : TextView
    {
        public SFProTextRegularTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public SFProTextRegularTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public SFProTextRegularTextView(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // Loads the font from assets again for every view created.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/SF-Pro-Text-Regular.otf");
            Typeface = tf;
        }
    }
}
