/*
 * Fetches student or staff photos for Glide from the search service: the request headers give the
 * photo type and school code, the cache key gives the id, and the returned base64 image is decoded
 * into a byte buffer. Results and failures are reported through the callback passed to LoadData.
 */
using Android.Util;
using AR = Android.Runtime;
using Bumptech.Glide;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Data;
using Bumptech.Glide.Load.Model;
using Java.Lang;
using System;
using EvveVik.Utility.Factory;
using EvveVik.Entity.Common;
using Android.OS;
using EvveVik.Utility.Contracts;

namespace EvveVik.Android.Common.Glide
{
    public class Base64DataFetcher : Java.Lang.Object, IDataFetcher
    {
        private readonly SearchFactory searchFactory;
        private readonly ISearch searchFacade;
        private readonly GlideUrl url;

        public Base64DataFetcher(GlideUrl _url)
        {
            url = _url;
            searchFactory = SearchFactory.GetInstance;
            searchFacade = searchFactory.CreateSearchInstance(SearchTypeEnum.RS4);
        }

        /// <summary>
        /// Tells Glide this fetcher produces ByteBuffer data, the data type the module registers
        /// the base64 loader for.
        /// </summary>
        public Class DataClass => Class.FromType(typeof(Java.Nio.ByteBuffer));

        public DataSource DataSource => DataSource.Local;

        public async void LoadData(Priority priority, IDataFetcherDataCallback callback)
        {
            try
            {
                var type = url.Headers["Type"];
                var schoolCode = url.Headers["SchoolCode"];
                // The id is everything after the last "=" in the cache key: "…?id=42" gives "42",
                // and with no "=" the whole key is used because LastIndexOf returns -1.
                var id = url.CacheKey.Substring(url.CacheKey.LastIndexOf("=") + 1);

                // Only the first response entry's image is used; an empty response throws and ends
                // in the catch below.
                string base64String = (await searchFacade.GetStudentOrStaffPhoto(schoolCode, type, id)).Response[0].Image;

                if (base64String != null && base64String.Length > 0)
                {
                    Java.Nio.ByteBuffer b = Java.Nio.ByteBuffer.Wrap(Base64.Decode(base64String, Base64Flags.Default));
                    callback.OnDataReady(b);
                }
                else
                {
                    callback.OnLoadFailed(new Java.Lang.Exception("image load fail"));
                }
            }
            catch (System.Exception)
            {
                // Any exception, such as a missing header, becomes a load failure reported to
                // Glide.
                callback.OnLoadFailed(new Java.Lang.Exception("image load fail"));
            }
        }

        public void Cancel()
        {
        }

        public void Cleanup()
        {
        }
    }
}
