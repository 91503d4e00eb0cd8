// Stand-in for Android.Content.Context and ContextWrapper: the app's access to the phone (phone stand-in).
using System;
using Android.Content.Res;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string WindowService = "window";
        public const string ConnectivityService = "connectivity";

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public virtual Resources Resources => StandIn.Device.Resources;

        public virtual AssetManager Assets => StandIn.Device.Assets;

        public virtual string PackageName => StandIn.Device.PackageName;

        public virtual Resources.Theme Theme { get; } = new Resources.Theme();

        public virtual Android.Content.PM.PackageManager PackageManager => StandIn.Device.PackageManager;

        public string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public Android.Graphics.Color GetColor(int id) => Resources.GetColor(id);

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => StandIn.Device.Preferences(name);

        public virtual void StartActivity(Intent intent) => StandIn.Device.StartActivity(this, intent, null);

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public virtual Java.Lang.Object GetSystemService(string name) => StandIn.Device.GetSystemService(this, name);

        public virtual Android.Content.PM.Permission CheckSelfPermission(string permission) => StandIn.Device.CheckPermission(permission);

        /// <summary>A context whose resources use the given configuration.</summary>
        public virtual Context CreateConfigurationContext(Configuration overrideConfiguration) => new ConfigurationContext(this, overrideConfiguration);
    }

    sealed class ConfigurationContext : ContextWrapper
    {
        readonly Resources resources;

        public ConfigurationContext(Context @base, Configuration configuration) : base(@base)
        {
            resources = new Resources(StandIn.Device.Registry, new Configuration(configuration));
        }

        public override Resources Resources => resources;
    }

    public class ContextWrapper : Context
    {
        Context baseContext;

        public ContextWrapper(Context @base)
        {
            baseContext = @base;
        }

        protected ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context BaseContext => baseContext;

        /// <summary>
        /// With no base context this gives the device's resources, where Android's ContextWrapper
        /// throws NullPointerException.
        /// </summary>
        public override Resources Resources => baseContext != null ? baseContext.Resources : base.Resources;

        protected virtual void AttachBaseContext(Context @base)
        {
            baseContext = @base;
        }

        /// <summary>Lets the phone attach the base context while it creates an activity or the application.</summary>
        internal void Attach(Context @base) => AttachBaseContext(@base);
    }
}
