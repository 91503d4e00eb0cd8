// Stand-in for Glide's Bumptech.Glide.Request: request options and the request listener (phone stand-in).
using Android.Runtime;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Request.Target;

namespace Bumptech.Glide.Request
{
    /// <summary>Told of the outcome of a load; returning true means the listener handled it and the target is left alone.</summary>
    public interface IRequestListener : IJavaObject
    {
        bool OnLoadFailed(GlideException e, Java.Lang.Object model, ITarget target, bool isFirstResource);
        bool OnResourceReady(Java.Lang.Object resource, Java.Lang.Object model, ITarget target, DataSource dataSource, bool isFirstResource);
    }

    public abstract class BaseRequestOptions : Java.Lang.Object
    {
        public string Transformation { get; protected set; }
        public DiskCacheStrategy DiskCacheStrategy { get; protected set; } = DiskCacheStrategy.Automatic;
        public bool IsSkipMemoryCache { get; protected set; }
        public DecodeFormat Format { get; protected set; } = DecodeFormat.PreferArgb8888;

        internal void CopyTo(BaseRequestOptions other)
        {
            other.Transformation = Transformation ?? other.Transformation;
            // These three are copied even when left at their defaults. Glide's apply copies only
            // the options the other one set.
            other.DiskCacheStrategy = DiskCacheStrategy;
            other.IsSkipMemoryCache = IsSkipMemoryCache;
            other.Format = Format;
        }
    }

    public class RequestOptions : BaseRequestOptions
    {
        public RequestOptions CircleCrop()
        {
            Transformation = "CircleCrop";
            return this;
        }

        public RequestOptions CenterInside()
        {
            Transformation = "CenterInside";
            return this;
        }

        public RequestOptions DiskCacheStrategy_T(DiskCacheStrategy strategy)
        {
            DiskCacheStrategy = strategy;
            return this;
        }

        public RequestOptions SkipMemoryCache(bool skip)
        {
            IsSkipMemoryCache = skip;
            return this;
        }

        public RequestOptions Format_T(DecodeFormat format)
        {
            Format = format;
            return this;
        }
    }
}
