// Stand-in for AndroidX.Core.Content.ContextCompat and FileProvider (phone stand-in).
using System;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        /// <summary>The color value of a color resource (Resources/values), as an ARGB int.</summary>
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id).ToArgb();

        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);

        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    /// <summary>Hands out content:// addresses for the app's own files.</summary>
    public class FileProvider : Java.Lang.Object
    {
    }
}
