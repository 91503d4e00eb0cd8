// Stand-in for MvvmCross.Platforms.Android.Views.MvxAndroidApplication: the Android application that runs the MvvmCross setup (phone stand-in).
using System;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : global::Android.App.Application
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected MvxAndroidApplication()
        {
        }

        protected MvxAndroidApplication(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The setup made by OnCreate; its App is the MvvmCross application.</summary>
        public TMvxAndroidSetup Setup { get; private set; }

        public override void OnCreate()
        {
            base.OnCreate();
            Setup = new TMvxAndroidSetup();
            Setup.Initialize();
        }
    }
}
