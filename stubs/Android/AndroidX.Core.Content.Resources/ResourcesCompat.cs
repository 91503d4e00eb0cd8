// Stand-in for AndroidX.Core.Content.Resources.ResourcesCompat (phone stand-in).
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content.Resources
{
    public sealed class ResourcesCompat : Java.Lang.Object
    {
        /// <summary>
        /// This stub ignores the theme, unlike AndroidX.
        /// </summary>
        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetDrawable(id);
    }
}
