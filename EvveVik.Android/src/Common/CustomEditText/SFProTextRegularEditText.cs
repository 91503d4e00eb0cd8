/*
 * An EditText that uses the SF Pro Text Regular font from the app's assets; all three constructors
 * call Init, so inflated and code-built fields both get the font.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvveVik.Android.Common.CustomEditText
{
    public class SFProTextRegularEditText : EditText
    {
        public SFProTextRegularEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public SFProTextRegularEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public SFProTextRegularEditText(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // Each construction loads the font file again; nothing caches the Typeface between
            // instances.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/SF-Pro-Text-Regular.otf");
            Typeface = tf;
        }
    }
}
