// Stand-in for Glide's Bumptech.Glide.Load.Model: GlideUrl, LazyHeaders, model loaders and their factories (phone stand-in).
using System.Collections.Generic;
using Android.Runtime;
using Bumptech.Glide.Load.Data;

namespace Bumptech.Glide.Load.Model
{
    public interface IHeaders : IJavaObject
    {
        IDictionary<string, string> Headers { get; }
    }

    /// <summary>Request headers, built once by the Builder.</summary>
    public sealed class LazyHeaders : Java.Lang.Object, IHeaders
    {
        readonly Dictionary<string, string> headers;

        LazyHeaders(Dictionary<string, string> headers)
        {
            this.headers = headers;
        }

        public IDictionary<string, string> Headers => new Dictionary<string, string>(headers);

        public sealed class Builder : Java.Lang.Object
        {
            readonly Dictionary<string, string> headers = new Dictionary<string, string>();

            /// <summary>Adds a value to the header; a second value of the same header is joined with a comma.</summary>
            public Builder AddHeader(string key, string value)
            {
                headers[key] = headers.TryGetValue(key, out var old) ? old + "," + value : value;
                return this;
            }

            public LazyHeaders Build() => new LazyHeaders(new Dictionary<string, string>(headers));
        }
    }

    /// <summary>An image URL with its request headers; the URL is its cache key.</summary>
    public class GlideUrl : Java.Lang.Object, IKey
    {
        readonly string url;
        readonly IHeaders headers;

        public GlideUrl(string url) : this(url, null)
        {
        }

        public GlideUrl(string url, IHeaders headers)
        {
            this.url = url;
            this.headers = headers;
        }

        public IDictionary<string, string> Headers => headers?.Headers ?? new Dictionary<string, string>();

        public string CacheKey => url;

        public string ToStringUrl() => url;

        public override string ToString() => url;

        public override bool Equals(object obj) => obj is GlideUrl other && other.url == url;

        public override int GetHashCode() => url?.GetHashCode() ?? 0;
    }

    public interface IModelLoader : IJavaObject
    {
        ModelLoaderLoadData BuildLoadData(Java.Lang.Object model, int width, int height, Options options);
        bool Handles(Java.Lang.Object model);
    }

    /// <summary>What a model loader makes for one load: its key and the fetcher of its data.</summary>
    public class ModelLoaderLoadData : Java.Lang.Object
    {
        public ModelLoaderLoadData(IKey sourceKey, IDataFetcher fetcher)
        {
            SourceKey = sourceKey;
            Fetcher = fetcher;
        }

        public IKey SourceKey { get; }
        public IDataFetcher Fetcher { get; }
    }

    public interface IModelLoaderFactory : IJavaObject
    {
        IModelLoader Build(MultiModelLoaderFactory multiFactory);
        void Teardown();
    }

    /// <summary>Handed to the model loader factories when they build their loader.</summary>
    public class MultiModelLoaderFactory : Java.Lang.Object
    {
    }
}
