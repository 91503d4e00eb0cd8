/*
 * A TextView shown in Roboto Medium; each constructor, including the XML inflation one, calls Init
 * to load the font from assets.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace EvveVik.Android.Common.CustomTextView
{
    public class RobotMediumTextView : TextView
    {
        public RobotMediumTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public RobotMediumTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public RobotMediumTextView(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // Loads a fresh Typeface per instance; a missing font asset fails at construction.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/Roboto-Medium.ttf");
            Typeface = tf;
        }
    }
}
