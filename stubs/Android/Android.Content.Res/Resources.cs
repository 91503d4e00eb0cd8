// Stand-in for Android.Content.Res: Resources (values by id from the phone's resource registry), Configuration, AssetManager, ColorStateList (phone stand-in).
using Android.Graphics;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        public sealed class Theme : Java.Lang.Object
        {
        }

        readonly StandIn.ResourceRegistry registry;

        public Resources(StandIn.ResourceRegistry registry) : this(registry, new Configuration())
        {
        }

        public Resources(StandIn.ResourceRegistry registry, Configuration configuration)
        {
            this.registry = registry;
            Configuration = configuration;
        }

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; }

        public string GetString(int id) => registry.GetString(id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));

        public string GetString(int id, params Java.Lang.Object[] formatArgs) => StandIn.Format.Java(GetString(id), formatArgs);

        public string[] GetStringArray(int id) => registry.GetStringArray(id) ?? throw new NotFoundException("Array resource ID #0x" + id.ToString("x"));

        public Color GetColor(int id) => new Color(registry.GetColor(id));

        public float GetDimension(int id) => registry.GetDimension(id, DisplayMetrics);

        /// <summary>Drawables are ids only: a blank placeholder that remembers its id.</summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable { ResourceId = id };
    }

    public class Configuration : Java.Lang.Object
    {
        public Configuration()
        {
        }

        public Configuration(Configuration other)
        {
            FontScale = other.FontScale;
        }

        public float FontScale { get; set; } = 1f;

        /// <summary>The phone's settings: font scale 1.</summary>
        public void SetToDefaults() => FontScale = 1f;
    }

    /// <summary>The app's assets; the fonts it names are placeholders, so nothing is read.</summary>
    public class AssetManager : Java.Lang.Object
    {
    }

    public class ColorStateList : Java.Lang.Object
    {
        ColorStateList(Color color)
        {
            DefaultColor = color;
        }

        public Color DefaultColor { get; }

        public static ColorStateList ValueOf(Color color) => new ColorStateList(color);
    }
}
