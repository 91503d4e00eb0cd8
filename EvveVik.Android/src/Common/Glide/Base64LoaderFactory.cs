/*
 * Glide loader factory that returns a new Base64ModelLoader on every Build call and has nothing to
 * release on teardown.
 */
using Android.Runtime;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Model;
using System;

namespace EvveVik.Android.Common.Glide
{
    public class Base64LoaderFactory : Java.Lang.Object, IModelLoaderFactory
    {
        public IModelLoader Build(MultiModelLoaderFactory p0)
        {
            return new Base64ModelLoader();
        }

        public void Teardown()
        {
        }
    }
}
