/*
 * Draws a divider drawable below each visible child of a RecyclerView, on top of the item views.
 * The left edge is a fixed inset converted once from the constructor's dp value. The right edge
 * follows the parent's width less its right padding, and the height is the drawable's own
 * intrinsic height.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using EvveVik.Android.Activities;
using Android.Graphics;
using Android.Views;
using Java.Interop;

namespace EvveVik.Android.Adapters
{
    public class ItemDecoreLine : RecyclerView.ItemDecoration
    {
        private readonly global::Android.Graphics.Drawables.Drawable divider;
        private int dpValue;
        private int leftPixel;

        public ItemDecoreLine(Context context, int _dpValue)
        {
            divider = ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.divider, context.Theme);
            dpValue = _dpValue;
            leftPixel = BaseActivity.ConvertToDpPixels(context, dpValue);
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            int right = parent.Width - parent.PaddingRight;

            for (int i = 0; i < parent.ChildCount; i++)
            {
                View child = parent.GetChildAt(i);

                var parms = child.LayoutParameters.JavaCast<RecyclerView.LayoutParams>();

                // Starts just past the child's bottom margin. Example: a child with bottom 200 and
                // margin 4 and a 1px-high drawable gives a divider from 204 to 205.
                int top = child.Bottom + parms.BottomMargin;
                int bottom = top + divider.IntrinsicHeight;

                divider.SetBounds(leftPixel, top, right, bottom);
                divider.Draw(c);
            }
        }
    }

}
