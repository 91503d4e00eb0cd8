/*
 * Turns a GlideUrl model into load data whose fetcher is Base64DataFetcher; the requested width,
 * height and options are not used.
 */
using Android.Runtime;
using AR = Android.Runtime;
using Bumptech.Glide;
using Bumptech.Glide.Load.Model;
using Java.Lang;
using Java.Nio;
using System;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Data;
using EvveVik.Utility.Factory;
using EvveVik.Entity.Common;
using Android.Util;
using EvveVik.Utility.Contracts;

namespace EvveVik.Android.Common.Glide
{
    public class Base64ModelLoader : Java.Lang.Object, IModelLoader
    {
        public ModelLoaderLoadData BuildLoadData(Java.Lang.Object p0, int p1, int p2, Options p3)
        {
            // The same GlideUrl serves as the cache key and as the source the fetcher reads
            // headers and id from.
            GlideUrl gUrl = p0.JavaCast<GlideUrl>();
            return new ModelLoaderLoadData(gUrl, new Base64DataFetcher(gUrl));
        }

        public bool Handles(Java.Lang.Object p0)
        {
            // Accepts every model passed to it.
            return true;
        }
    }
}
