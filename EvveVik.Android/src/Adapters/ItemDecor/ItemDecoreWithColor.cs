/*
 * Draws a divider drawable below each visible child of a RecyclerView. The constructor loads the
 * drawable and the left inset once. OnDrawOver then places one copy under each child on every
 * frame, after the children themselves are drawn.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content.Resources;
using AndroidX.RecyclerView.Widget;
using Java.Interop;
using static EvveVik.Android.Activities.BaseActivity;

namespace EvveVik.Android.Adapters.ItemDecor
{
    /// <summary>
    /// ItemDecoreWithColor - Common class for  set Screen divider
    /// </summary>
    public class ItemDecoreWithColor : RecyclerView.ItemDecoration
    {
        private readonly Drawable divider;
        private int dpValue;
        private int leftPixel;
        public ItemDecoreWithColor(Context context,int _dpValue,int resourceId)
        {
           divider  = ResourcesCompat
                    .GetDrawable(context.Resources, resourceId, context.Theme);

            dpValue = _dpValue;
            // leftPixel holds the result of ConvertToDpPixels for dpValue, and OnDrawOver uses it
            // as the divider's left edge for every child.
            leftPixel = ConvertToDpPixels(context,dpValue);

        }
        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            var left = parent.PaddingLeft;
            var right = parent.Width - parent.PaddingRight;

            for (int i = 0; i < parent.ChildCount; i++)
            {
                var child = parent.GetChildAt(i);

                var lp = child.LayoutParameters.JavaCast<RecyclerView.LayoutParams>();
                // Example: a child whose Bottom is 200, with a bottom margin of 8 and a 2-pixel
                // drawable, gets bounds from 208 to 210. The right edge is the parent width less
                // its right padding, for example 1080 - 16 = 1064.
                var top = child.Bottom + lp.BottomMargin;
                var bottom = top + divider.IntrinsicHeight;

                divider.SetBounds(leftPixel, top, right, bottom);
                divider.Draw(c);
            }
        }

        

    }
}
