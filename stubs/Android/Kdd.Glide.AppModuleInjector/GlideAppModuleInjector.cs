// Stand-in for Kdd.Glide.AppModuleInjector: hands the app's Glide module to Glide by hand (phone stand-in).
using Bumptech.Glide;
using Bumptech.Glide.Module;

namespace Kdd.Glide.AppModuleInjector
{
    public static class GlideAppModuleInjector
    {
        /// <summary>Builds Glide anew with the module's options, then lets the module register its components.</summary>
        public static void Inject(AppGlideModule module)
        {
            var context = Android.App.Application.Context;
            var builder = new GlideBuilder();
            module.ApplyOptions(context, builder);
            var glide = Bumptech.Glide.Glide.Init(context);
            module.RegisterComponents(context, glide, glide.Registry);
        }
    }
}
