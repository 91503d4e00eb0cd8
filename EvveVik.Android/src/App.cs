/*
 * Android application class that starts MvvmCross with its default setup and CommandCenter as the
 * core app. On startup it forces the light theme and injects a custom Glide module.
 */
using Android.App;
using AndroidX.AppCompat.App;
using EvveVik.Android.Common.Glide;
using Bumptech.Glide;
using Kdd.Glide.AppModuleInjector;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using System;

namespace EvveVik.Android
{
    [Application]
    internal class App : MvxAndroidApplication<MvxAndroidSetup<CommandCenter>, CommandCenter>
    {
        public App() { }
        /// <summary>
        /// The Xamarin runtime calls this constructor when it wraps an existing Java-side
        /// application object.
        /// </summary>
        public App(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Set after base setup so activities created later use the day theme whatever the
            // system dark mode is.
            AppCompatDelegate.DefaultNightMode = AppCompatDelegate.ModeNightNo;
            GlideAppModuleInjector.Inject(new MyAppGlideModule());
        }
    }
}
