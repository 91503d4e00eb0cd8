// Stand-in for Glide's Bumptech.Glide.Load.Engine: GlideException, DiskCacheStrategy (phone stand-in).
using System.Collections.Generic;

namespace Bumptech.Glide.Load.Engine
{
    /// <summary>Why a load failed, with the causes behind it.</summary>
    public class GlideException : Java.Lang.Exception
    {
        public GlideException(string message) : base(message)
        {
        }

        public GlideException(string message, System.Exception cause) : base(message + (cause == null ? "" : ": " + cause.Message))
        {
            if (cause != null)
                RootCauses.Add(cause);
        }

        public IList<System.Exception> RootCauses { get; } = new List<System.Exception>();
    }

    public sealed class DiskCacheStrategy : Java.Lang.Object
    {
        DiskCacheStrategy(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// Only AUTOMATIC exists in this stub; Glide also has ALL, NONE, DATA and RESOURCE.
        /// </summary>
        public static readonly DiskCacheStrategy Automatic = new DiskCacheStrategy("AUTOMATIC");

        public override string ToString() => Name;
    }
}
