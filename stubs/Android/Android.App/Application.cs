// Stand-in for Android.App.Application and the manifest attributes of the app's classes (phone stand-in).
using System;
using Android.Content;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The application's context, set by the phone when it creates the application.</summary>
        public static Context Context { get; internal set; }

        public override Context ApplicationContext => this;

        public virtual void OnCreate()
        {
        }

    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }
}
