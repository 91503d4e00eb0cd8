// Stand-in for Glide's Bumptech.Glide.Module.AppGlideModule: the app's Glide settings and registrations (phone stand-in).
using Android.Content;

namespace Bumptech.Glide.Module
{
    public abstract class AppGlideModule : Java.Lang.Object
    {
        public virtual void ApplyOptions(Context context, GlideBuilder builder)
        {
        }

        public virtual void RegisterComponents(Context context, Glide glide, Registry registry)
        {
        }
    }
}
