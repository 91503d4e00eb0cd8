/*
 * Switches a profile row between a text view and an image view according to how a Glide load ends:
 * the text shows until an image arrives, and shows again if loading fails.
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
    public class ImageDownloadListener: Java.Lang.Object, IRequestListener 
    {
        private readonly TextView profileText;
        private readonly ImageView profileImage;

        public ImageDownloadListener(TextView _profileText, ImageView _profileImage) 
        {
            profileText = _profileText;
            profileImage = _profileImage;
            // The text is shown and the image hidden from construction, so the fallback is visible
            // while the load runs.
            profileText.Visibility = global::Android.Views.ViewStates.Visible;
            profileImage.Visibility = global::Android.Views.ViewStates.Gone;
        }

        public bool OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3)
        {
            profileText.Visibility = global::Android.Views.ViewStates.Visible;
            profileImage.Visibility = global::Android.Views.ViewStates.Gone;
            // Returning true marks the failure as handled, so Glide does not pass it on to the
            // target's own failure handling.
            return true;
        }

        public bool OnResourceReady(Java.Lang.Object bitmapDrawable, Java.Lang.Object path, ITarget imageView, DataSource p3, bool p4)
        {
            profileText.Visibility = global::Android.Views.ViewStates.Gone;
            profileImage.Visibility = global::Android.Views.ViewStates.Visible;
            // Returning false lets Glide still deliver the loaded drawable to the target image
            // view.
            return false;
        }
    }
}
