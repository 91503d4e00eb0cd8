/*
 * A TextView that renders in Roboto Bold, loaded from the app's assets by Init, which every
 * constructor calls.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace EvveVik.Android.Common.CustomTextView
{
    public class RobotoBoldTextView : TextView
    {
        public RobotoBoldTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        public RobotoBoldTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public RobotoBoldTextView(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            // The Typeface is created anew for each view; the asset path must exist or creation
            // fails.
            Typeface tf = Typeface.CreateFromAsset(Context.Assets, "fonts/Roboto-Bold.ttf");
            Typeface = tf;
        }
    }
}
