// Stand-in machinery: Java's String.format for resource strings with arguments (phone stand-in).
using System.Globalization;
using System.Text;

namespace StandIn
{
    public static class Format
    {
        /// <summary>Formats %s, %d, %f (with width/precision), %n, %% and positional %1$s as Java does.</summary>
        public static string Java(string format, params object[] args)
        {
            // A null format gives null here; Java's String.format throws NullPointerException.
            if (format == null)
                return null;
            var sb = new StringBuilder();
            var next = 0;
            for (var i = 0; i < format.Length; i++)
            {
                var c = format[i];
                if (c != '%' || i + 1 >= format.Length)
                {
                    sb.Append(c);
                    continue;
                }
                var j = i + 1;
                var spec = new StringBuilder();
                while (j < format.Length && "0123456789$.-+,#".IndexOf(format[j]) >= 0)
                    spec.Append(format[j++]);
                if (j >= format.Length)
                {
                    sb.Append(format, i, format.Length - i);
                    break;
                }
                var conv = format[j];
                i = j;
                if (conv == '%')
                {
                    sb.Append('%');
                    continue;
                }
                if (conv == 'n')
                {
                    sb.Append('\n');
                    continue;
                }
                var s = spec.ToString();
                int index;
                var dollar = s.IndexOf('$');
                if (dollar > 0)
                {
                    index = int.Parse(s.Substring(0, dollar), CultureInfo.InvariantCulture) - 1;
                    s = s.Substring(dollar + 1);
                }
                else
                {
                    index = next++;
                }
                // A missing argument prints as null here, where Java throws
                // MissingFormatArgumentException.
                var arg = args != null && index < args.Length ? args[index] : null;
                int? precision = null;
                var dot = s.IndexOf('.');
                if (dot >= 0)
                {
                    precision = int.Parse(s.Substring(dot + 1), CultureInfo.InvariantCulture);
                    s = s.Substring(0, dot);
                }
                var leftAlign = s.Contains("-");
                var zeroPad = s.StartsWith("0");
                // The + and , flags are dropped, so no sign or digit grouping is added as Java
                // would add.
                var widthText = s.Replace("-", "").Replace("+", "").Replace(",", "").Replace("#", "").TrimStart('0');
                var width = widthText.Length > 0 ? int.Parse(widthText, CultureInfo.InvariantCulture) : 0;
                string text;
                switch (char.ToLowerInvariant(conv))
                {
                    case 'd':
                        text = arg is global::Java.Lang.Number n ? n.LongValue().ToString(CultureInfo.InvariantCulture) : System.Convert.ToString(arg, CultureInfo.InvariantCulture);
                        break;
                    case 'f':
                        var d = arg is global::Java.Lang.Number num ? num.DoubleValue() : System.Convert.ToDouble(arg, CultureInfo.InvariantCulture);
                        text = d.ToString("F" + (precision ?? 6), CultureInfo.InvariantCulture);
                        break;
                    default:
                        text = arg?.ToString() ?? "null";
                        if (precision.HasValue && text.Length > precision.Value)
                            text = text.Substring(0, precision.Value);
                        if (char.IsUpper(conv))
                            text = text.ToUpperInvariant();
                        break;
                }
                if (text.Length < width)
                    text = leftAlign ? text.PadRight(width) : text.PadLeft(width, zeroPad ? '0' : ' ');
                sb.Append(text);
            }
            return sb.ToString();
        }
    }

    /// <summary>Reads the pixel size from PNG, GIF or JPEG bytes (1×1 when unknown).</summary>
    public static class ImageSize
    {
        public static (int Width, int Height) Of(byte[] b)
        {
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                return (b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
            if (b.Length >= 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
                return (b[6] | b[7] << 8, b[8] | b[9] << 8);
            if (b.Length >= 4 && b[0] == 0xff && b[1] == 0xd8)
            {
                var i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xff)
                        break;
                    var marker = b[i + 1];
                    var len = b[i + 2] << 8 | b[i + 3];
                    if (marker >= 0xc0 && marker <= 0xc3)
                        return (b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
                    i += 2 + len;
                }
            }
            return (1, 1);
        }
    }
}
