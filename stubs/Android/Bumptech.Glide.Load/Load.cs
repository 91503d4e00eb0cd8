// Stand-in for Glide's Bumptech.Glide.Load: DataSource, DecodeFormat, Options, IKey (phone stand-in).
using Android.Runtime;

namespace Bumptech.Glide.Load
{
    /// <summary>Where a loaded resource came from.</summary>
    public sealed class DataSource : Java.Lang.Object
    {
        DataSource(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static readonly DataSource Local = new DataSource("LOCAL");
        public static readonly DataSource Remote = new DataSource("REMOTE");

        public override string ToString() => Name;
    }

    public sealed class DecodeFormat : Java.Lang.Object
    {
        DecodeFormat(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static readonly DecodeFormat PreferArgb8888 = new DecodeFormat("PREFER_ARGB_8888");
        public static readonly DecodeFormat PreferRgb565 = new DecodeFormat("PREFER_RGB_565");

        public override string ToString() => Name;
    }

    /// <summary>The options of one load, handed to the model loader.</summary>
    public sealed class Options : Java.Lang.Object
    {
    }

    /// <summary>A cache key of a load.</summary>
    public interface IKey : IJavaObject
    {
    }
}
