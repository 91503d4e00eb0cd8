// Stand-in for Android.Graphics.Drawables: drawables are placeholders that remember their resource id or colour (phone stand-in).
using Android.Graphics;

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        /// <summary>The resource id this drawable came from, or 0.</summary>
        public int ResourceId { get; set; }

        public Rect Bounds { get; private set; } = new Rect();

        /// <summary>A placeholder has no size of its own.</summary>
        public virtual int IntrinsicHeight => -1;

        public virtual void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);

        /// <summary>Nothing is painted on the stand-in's screen.</summary>
        public virtual void Draw(Canvas canvas)
        {
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}
