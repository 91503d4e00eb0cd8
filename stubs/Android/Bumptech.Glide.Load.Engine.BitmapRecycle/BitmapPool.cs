// Stand-in for Glide's Bumptech.Glide.Load.Engine.BitmapRecycle: the bitmap pool setting (phone stand-in).
using Android.Runtime;

namespace Bumptech.Glide.Load.Engine.BitmapRecycle
{
    public interface IBitmapPool : IJavaObject
    {
    }

    public class LruBitmapPool : Java.Lang.Object, IBitmapPool
    {
        public LruBitmapPool(long maxSize)
        {
        }
    }
}
