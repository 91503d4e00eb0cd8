// Stand-in for Android.Graphics.Color: an ARGB colour value (phone stand-in).
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public Color(byte r, byte g, byte b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff);
        }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public int ToArgb() => argb;

        public static Color White => new Color(unchecked((int)0xffffffff));
        public static Color Transparent => new Color(0);
        public static Color Red => new Color(unchecked((int)0xffff0000));

        /// <summary>Parses #RRGGBB or #AARRGGBB (and #RGB / #ARGB as in resource files).</summary>
        public static Color ParseColor(string colorString)
        {
            var s = (colorString ?? "").Trim();
            // Colour names such as red are refused here, though Android accepts them; Android
            // refuses #RGB and #ARGB, which this accepts.
            if (!s.StartsWith("#"))
                throw new Java.Lang.IllegalArgumentException("Unknown color");
            s = s.Substring(1);
            if (s.Length == 3 || s.Length == 4)
            {
                var expanded = "";
                foreach (var c in s)
                    expanded += new string(c, 2);
                s = expanded;
            }
            if (s.Length == 6)
                s = "ff" + s;
            if (s.Length != 8 || !uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                throw new Java.Lang.IllegalArgumentException("Unknown color");
            return new Color(unchecked((int)value));
        }

        public static implicit operator int(Color color) => color.argb;

        public bool Equals(Color other) => argb == other.argb;
        public override bool Equals(object obj) => obj is Color c && c.argb == argb;
        public override int GetHashCode() => argb;
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;

        public override string ToString() => "#" + ((uint)argb).ToString("x8", CultureInfo.InvariantCulture);
    }
}
