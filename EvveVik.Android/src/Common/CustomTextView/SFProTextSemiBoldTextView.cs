/*
 * A TextView in SF Pro Text Semibold, the same font file the matching button uses; each
 * constructor applies it through Init.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace EvveVik.Android.Common.CustomTextView
{
    public class SFProTextSemiBoldTextView : TextView
    {
        public SFProTextSemiBoldTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public SFProTextSemiBoldTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public SFProTextSemiBoldTextView(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // The Typeface is built per instance from assets, and a missing file fails here.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/SF-Pro-Text-Semibold.otf");
            Typeface = tf;
        }
    }
}
