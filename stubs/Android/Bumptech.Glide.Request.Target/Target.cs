// Stand-in for Glide's Bumptech.Glide.Request.Target: the target a load puts its image into (phone stand-in).
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;

namespace Bumptech.Glide.Request.Target
{
    public interface ITarget : IJavaObject
    {
        void OnResourceReady(Java.Lang.Object resource);
        void OnLoadFailed(Drawable errorDrawable);
    }

    /// <summary>Puts the loaded bitmap or drawable into an ImageView.</summary>
    public class ImageViewTarget : Java.Lang.Object, ITarget
    {
        public ImageViewTarget(ImageView view)
        {
            View = view;
        }

        public ImageView View { get; }

        public void OnResourceReady(Java.Lang.Object resource)
        {
            if (resource is Bitmap bitmap)
                View.SetImageBitmap(bitmap);
            else if (resource is Drawable drawable)
                View.SetImageDrawable(drawable);
        }

        public void OnLoadFailed(Drawable errorDrawable)
        {
            if (errorDrawable != null)
                View.SetImageDrawable(errorDrawable);
        }
    }
}
