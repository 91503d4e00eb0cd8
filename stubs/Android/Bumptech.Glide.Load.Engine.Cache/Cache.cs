// Stand-in for Glide's Bumptech.Glide.Load.Engine.Cache: memory and disk cache settings (phone stand-in).
using Android.Content;
using Android.Runtime;

namespace Bumptech.Glide.Load.Engine.Cache
{
    public interface IMemoryCache : IJavaObject
    {
    }

    public class LruResourceCache : Java.Lang.Object, IMemoryCache
    {
        public LruResourceCache(long size)
        {
        }
    }

    public interface IDiskCacheFactory : IJavaObject
    {
    }

    /// <summary>A disk cache in a folder of the app's cache directory.</summary>
    public class InternalCacheDiskCacheFactory : Java.Lang.Object, IDiskCacheFactory
    {
        public InternalCacheDiskCacheFactory(Context context, string diskCacheName, long diskCacheSize)
        {
        }
    }
}
