/*
 * Glide request listener built with a profile image view and initials; its callbacks only decide
 * whether Glide's default handling runs after a load ends.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;
using AR = Android.Runtime;
using Bumptech.Glide;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Load.Model;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;
using Java.Lang;
using System;
using Bumptech.Glide.Load;

namespace EvveVik.Android.Common.Glide
{
    public class ImageDownloadWithDrawableListener: Java.Lang.Object, IRequestListener 
    {
        private readonly ImageView profileImage;
        private readonly string initals;

        public ImageDownloadWithDrawableListener(ImageView _profileImage, string _initals) 
        {
            profileImage = _profileImage;
            initals = _initals;
        }

        public bool OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3)
        {
            // True marks a failure as handled, so Glide skips the target's failure handling, such
            // as showing an error drawable.
            return true;
        }

        public bool OnResourceReady(Java.Lang.Object bitmapDrawable, Java.Lang.Object path, ITarget imageView, DataSource p3, bool p4)
        {
            // False lets Glide set the loaded resource on the target as usual.
            return false;
        }
    }
}
