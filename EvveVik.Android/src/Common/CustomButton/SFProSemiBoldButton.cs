/*
 * A Button drawn in the SF Pro Text Semibold font from the app's assets; every constructor calls
 * Init, so the font applies whether the button is inflated from XML or built in code.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvveVik.Android.Common.CustomButton
{
    public class SFProSemiBoldButton : Button
    {
        public SFProSemiBoldButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public SFProSemiBoldButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public SFProSemiBoldButton(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // A new Typeface is loaded for each instance, and a missing asset fails here.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/SF-Pro-Text-Semibold.otf");
            Typeface = tf;
        }
    }
}
