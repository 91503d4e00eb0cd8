/*
 * Configures the app's Glide instance: GlideUrl loads that want ByteBuffer data go through the
 * base64 loader factory, and three caches get a fixed size.
 */
using Android.Content;
using Android.Util;
using Bumptech.Glide;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Engine.BitmapRecycle;
using Bumptech.Glide.Load.Engine.Cache;
using Bumptech.Glide.Load.Model;
using Bumptech.Glide.Module;
using System.Security.Cryptography.X509Certificates;

namespace EvveVik.Android.Common.Glide
{
    public class MyAppGlideModule : AppGlideModule
    {
        public override void RegisterComponents(Context context, Bumptech.Glide.Glide glide, Bumptech.Glide.Registry registry)
        {
            // Replace drops loaders already registered for this model and data pair, so these
            // requests reach only Base64LoaderFactory.
            registry.Replace(Java.Lang.Class.FromType(typeof(GlideUrl)), Java.Lang.Class.FromType(typeof(Java.Nio.ByteBuffer)), new Base64LoaderFactory());
        }

        public override void ApplyOptions(Context context, GlideBuilder builder)
        {
            // 1024 × 1024 × 10 = 10,485,760 bytes, the limit for memory cache, bitmap pool and
            // disk cache.
            int cacheSize = 1024 * 1024 * 10;
            builder.SetMemoryCache(new LruResourceCache(cacheSize));
            builder.SetBitmapPool(new LruBitmapPool(cacheSize));
            // The disk cache lives in a ".evvevik" folder inside the app's internal cache
            // directory.
            builder.SetDiskCache(new InternalCacheDiskCacheFactory(context, ".evvevik", cacheSize));
        }
    }
}
