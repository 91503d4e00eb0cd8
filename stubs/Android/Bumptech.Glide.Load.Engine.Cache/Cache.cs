// Stand-in for Glide's Bumptech.Glide.Load.Engine.Cache: memory and disk cache settings (phone stand-in).
using Android.Content;
using Android.Runtime;

namespace Bumptech.Glide.Load.Engine.Cache
{
    public interface IMemoryCache : IJavaObject
    {
        long MaxSize { get; }
    }

    public class LruResourceCache : Java.Lang.Object, IMemoryCache
    {
        public LruResourceCache(long size)
        {
            MaxSize = size;
        }

        public long MaxSize { get; }
    }

    public interface IDiskCacheFactory : IJavaObject
    {
    }

    /// <summary>A disk cache in a folder of the app's cache directory.</summary>
    public class InternalCacheDiskCacheFactory : Java.Lang.Object, IDiskCacheFactory
    {
        public InternalCacheDiskCacheFactory(Context context, string diskCacheName, long diskCacheSize)
        {
            Context = context;
            DiskCacheName = diskCacheName;
            DiskCacheSize = diskCacheSize;
        }

        public Context Context { get; }
        public string DiskCacheName { get; }
        public long DiskCacheSize { get; }
    }
}
