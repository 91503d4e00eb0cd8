// Stand-in for Android.Graphics: Rect, Bitmap, BitmapFactory, Canvas, PorterDuff, Typeface (phone stand-in).
using System;

namespace Android.Graphics
{
    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    /// <summary>A picture: the encoded bytes it was decoded from and its size.</summary>
    public class Bitmap : Java.Lang.Object
    {
        public Bitmap(int width, int height, byte[] bytes)
        {
            Width = width;
            Height = height;
            Bytes = bytes;
        }

        public int Width { get; }
        public int Height { get; }
        public byte[] Bytes { get; }
    }

    public static class BitmapFactory
    {
        /// <summary>Keeps the bytes and reads the size from a PNG, GIF or JPEG header; null for no bytes.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (data == null || length <= 0)
                return null;
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            var (w, h) = StandIn.ImageSize.Of(bytes);
            return new Bitmap(w, h, bytes);
        }
    }

    /// <summary>The surface a drawable would paint on; nothing is painted on the stand-in's screen.</summary>
    public class Canvas : Java.Lang.Object
    {
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            SrcIn = 5,
            SrcAtop = 9,
            Multiply = 13,
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
    }

    /// <summary>Fonts are placeholders: a family name (or asset path) and a style.</summary>
    public class Typeface : Java.Lang.Object
    {
        Typeface(string family, TypefaceStyle style)
        {
            Family = family;
            Style = style;
        }

        public string Family { get; }
        public TypefaceStyle Style { get; }

        public static Typeface DefaultBold { get; } = new Typeface("sans-serif", TypefaceStyle.Bold);

        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path, TypefaceStyle.Normal);
    }
}
