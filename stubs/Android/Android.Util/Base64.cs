// Stand-in for Android.Util.Base64 (phone stand-in).
using System;

namespace Android.Util
{
    [Flags]
    public enum Base64Flags
    {
        Default = 0,
        UrlSafe = 8,
    }

    public static class Base64
    {
        public static byte[] Decode(string str, Base64Flags flags)
        {
            var s = (str ?? "").Trim().Replace("\n", "").Replace("\r", "");
            if ((flags & Base64Flags.UrlSafe) != 0)
                s = s.Replace('-', '+').Replace('_', '/');
            while (s.Length % 4 != 0)
                s += "=";
            return Convert.FromBase64String(s);
        }

    }
}
