// Stand-in for Glide (Bumptech.Glide): loads a model through its registered loader (by default an HTTP GET of the GlideUrl) into an ImageView (phone stand-in).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Data;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Load.Engine.BitmapRecycle;
using Bumptech.Glide.Load.Engine.Cache;
using Bumptech.Glide.Load.Model;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;
using Java.Lang;

namespace Bumptech.Glide
{
    public sealed class Priority : Java.Lang.Object
    {
        Priority(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static readonly Priority Normal = new Priority("NORMAL");

        public override string ToString() => Name;
    }

    public class Glide : Java.Lang.Object
    {
        static Glide instance;

        internal Glide(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public Registry Registry { get; } = new Registry();

        public static Glide Get(Context context)
        {
            lock (typeof(Glide))
                return instance ??= new Glide(context?.ApplicationContext ?? context);
        }

        /// <summary>Makes the Glide of the app anew once its module has set up the builder (used by the module injector).</summary>
        internal static Glide Init(Context context)
        {
            var glide = new Glide(context);
            lock (typeof(Glide))
                instance = glide;
            return glide;
        }

        public static RequestManager With(Context context) => new RequestManager(Get(context));

        /// <summary>
        /// The fragment's lifecycle is not followed here; Glide pauses and clears the fragment's
        /// requests with it.
        /// </summary>
        public static RequestManager With(AndroidX.Fragment.App.Fragment fragment) => new RequestManager(Get(fragment.RequireContext()));

        /// <summary>Nothing is kept on disk here.</summary>
        public void ClearDiskCache()
        {
        }

    }

    /// <summary>The cache settings a Glide module makes before Glide is created: the phone keeps no cache, so they change nothing.</summary>
    public sealed class GlideBuilder : Java.Lang.Object
    {
        public GlideBuilder SetMemoryCache(IMemoryCache memoryCache) => this;

        public GlideBuilder SetBitmapPool(IBitmapPool bitmapPool) => this;

        public GlideBuilder SetDiskCache(IDiskCacheFactory diskCacheFactory) => this;
    }

    /// <summary>The model loaders per model class; GlideUrl starts with the HTTP loader.</summary>
    public sealed class Registry : Java.Lang.Object
    {
        readonly List<(Class Model, Class Data, IModelLoaderFactory Factory)> entries = new List<(Class, Class, IModelLoaderFactory)>();

        internal Registry()
        {
            entries.Add((Class.FromType(typeof(GlideUrl)), Class.FromType(typeof(byte[])), new HttpUrlLoader.Factory()));
        }

        /// <summary>Drops every loader of the model class (tearing its factory down) and registers this one.</summary>
        public Registry Replace(Class modelClass, Class dataClass, IModelLoaderFactory factory)
        {
            for (int i = entries.Count - 1; i >= 0; i--)
                if (entries[i].Model.Type == modelClass.Type)
                {
                    entries[i].Factory.Teardown();
                    entries.RemoveAt(i);
                }
            entries.Add((modelClass, dataClass, factory));
            return this;
        }

        internal IModelLoader LoaderFor(Java.Lang.Object model)
        {
            foreach (var e in entries.ToArray())
            {
                if (!e.Model.Type.IsInstanceOfType(model))
                    continue;
                var loader = e.Factory.Build(new MultiModelLoaderFactory());
                if (loader != null && loader.Handles(model))
                    return loader;
            }
            return null;
        }
    }

    public class RequestManager : Java.Lang.Object
    {
        readonly Glide glide;

        internal RequestManager(Glide glide)
        {
            this.glide = glide;
        }

        /// <summary>A request whose resource is a Bitmap.</summary>
        public RequestBuilder AsBitmap() => new RequestBuilder(glide);
    }

    /// <summary>One image request: model, options and listener; Into starts it.</summary>
    public class RequestBuilder : Java.Lang.Object
    {
        static readonly ConditionalWeakTable<ImageView, RequestBuilder> current = new ConditionalWeakTable<ImageView, RequestBuilder>();

        readonly Glide glide;
        readonly RequestOptions options = new RequestOptions();
        IRequestListener listener;
        IDataFetcher fetcher;

        internal RequestBuilder(Glide glide)
        {
            this.glide = glide;
        }

        public Java.Lang.Object Model { get; private set; }
        public BaseRequestOptions Options => options;

        public RequestBuilder Load(Java.Lang.Object model)
        {
            Model = model;
            return this;
        }

        public RequestBuilder Listener(IRequestListener requestListener)
        {
            listener = requestListener;
            return this;
        }

        public RequestBuilder Apply(BaseRequestOptions requestOptions)
        {
            requestOptions?.CopyTo(options);
            return this;
        }

        /// <summary>Starts the load into the view; an earlier load into the same view is cancelled.</summary>
        public ImageViewTarget Into(ImageView view)
        {
            // No thread check is made here; Glide's into throws unless it is called on the main
            // thread.
            var target = new ImageViewTarget(view);
            if (current.TryGetValue(view, out var previous))
                previous.fetcher?.Cancel();
            current.AddOrUpdate(view, this);
            Start(target);
            return target;
        }

        void Start(ImageViewTarget target)
        {
            var loader = Model == null ? null : glide.Registry.LoaderFor(Model);
            if (loader == null)
            {
                Failed(target, new GlideException(Model == null ? "Received null model" : "Failed to find any ModelLoaders for model: " + Model));
                return;
            }
            try
            {
                // The options are kept but never used in this stub: no transformation, decode
                // format or cache setting takes effect, unlike in Glide.
                var loadData = loader.BuildLoadData(Model, target.View.Width, target.View.Height, new Load.Options());
                fetcher = loadData.Fetcher;
                fetcher.LoadData(Priority.Normal, new Callback(this, target));
            }
            catch (System.Exception e)
            {
                Failed(target, new GlideException("Failed to load resource", e));
            }
        }

        bool IsCurrent(ImageViewTarget target) => current.TryGetValue(target.View, out var latest) && latest == this;

        void Ready(ImageViewTarget target, Java.Lang.Object data)
        {
            if (!IsCurrent(target))
                return;
            var bytes = data is Java.Nio.ByteBuffer buffer ? buffer.Array() : (data as HttpUrlLoader.Bytes)?.Value;
            // The image is decoded at full size here; Glide downsamples it to the target's size.
            var bitmap = bytes == null ? null : BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
            if (bitmap == null)
            {
                Failed(target, new GlideException("Failed to decode the image data of " + Model));
                return;
            }
            fetcher?.Cleanup();
            if (listener == null || !listener.OnResourceReady(bitmap, Model, target, fetcher?.DataSource ?? DataSource.Remote, true))
                target.OnResourceReady(bitmap);
        }

        void Failed(ImageViewTarget target, GlideException e)
        {
            if (!IsCurrent(target))
                return;
            fetcher?.Cleanup();
            if (listener == null || !listener.OnLoadFailed(e, Model, target, true))
                target.OnLoadFailed(null);
        }

        /// <summary>Brings the fetcher's outcome back to the UI thread.</summary>
        sealed class Callback : Java.Lang.Object, IDataFetcherDataCallback
        {
            readonly RequestBuilder request;
            readonly ImageViewTarget target;

            public Callback(RequestBuilder request, ImageViewTarget target)
            {
                this.request = request;
                this.target = target;
            }

            public void OnDataReady(Java.Lang.Object data) => OnUiThread(() => request.Ready(target, data));

            public void OnLoadFailed(Java.Lang.Exception e) => OnUiThread(() => request.Failed(target, new GlideException("Fetching data failed", e)));

            static void OnUiThread(Action action) => new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(action);
        }
    }

    /// <summary>The default loader of GlideUrl: an HTTP GET of the URL with its headers.</summary>
    sealed class HttpUrlLoader : Java.Lang.Object, IModelLoader
    {
        /// <summary>
        /// Glide's HTTP fetcher times out after 2500 ms by default, not 30 seconds.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public ModelLoaderLoadData BuildLoadData(Java.Lang.Object model, int width, int height, Load.Options options)
        {
            var url = (GlideUrl)model;
            return new ModelLoaderLoadData(url, new Fetcher(url));
        }

        public bool Handles(Java.Lang.Object model) => model is GlideUrl;

        internal sealed class Factory : Java.Lang.Object, IModelLoaderFactory
        {
            public IModelLoader Build(MultiModelLoaderFactory multiFactory) => new HttpUrlLoader();

            public void Teardown()
            {
            }
        }

        internal sealed class Bytes : Java.Lang.Object
        {
            public Bytes(byte[] value)
            {
                Value = value;
            }

            public byte[] Value { get; }
        }

        sealed class Fetcher : Java.Lang.Object, IDataFetcher
        {
            readonly GlideUrl url;
            readonly System.Threading.CancellationTokenSource cancel = new System.Threading.CancellationTokenSource();

            public Fetcher(GlideUrl url)
            {
                this.url = url;
            }

            public Class DataClass => Class.FromType(typeof(byte[]));

            public DataSource DataSource => DataSource.Remote;

            public async void LoadData(Priority priority, IDataFetcherDataCallback callback)
            {
                try
                {
                    using var request = new HttpRequestMessage(HttpMethod.Get, url.ToStringUrl());
                    foreach (var header in url.Headers)
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    using var response = await client.SendAsync(request, cancel.Token);
                    if (!response.IsSuccessStatusCode)
                    {
                        callback.OnLoadFailed(new Java.Lang.Exception("Http request failed, status code: " + (int)response.StatusCode));
                        return;
                    }
                    callback.OnDataReady(new Bytes(await response.Content.ReadAsByteArrayAsync(cancel.Token)));
                }
                catch (System.Exception e)
                {
                    callback.OnLoadFailed(new Java.Lang.Exception(e.Message));
                }
            }

            public void Cancel() => cancel.Cancel();

            public void Cleanup()
            {
            }
        }
    }
}
