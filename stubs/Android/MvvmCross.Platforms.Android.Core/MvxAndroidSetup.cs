// Stand-in for MvvmCross.Platforms.Android.Core.MvxAndroidSetup: creates and initializes the MvvmCross application (phone stand-in).
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public class MvxAndroidSetup<TApplication> where TApplication : class, IMvxApplication, new()
    {
        /// <summary>The application made by Initialize.</summary>
        public TApplication App { get; private set; }

        protected virtual TApplication CreateApp() => new TApplication();

        public virtual void Initialize()
        {
            App = CreateApp();
            App.Initialize();
        }
    }
}
