// Stand-in for Android.Text.Layout: the lines a text takes on screen (phone stand-in).
using System;
using System.Collections.Generic;

namespace Android.Text
{
    /// <summary>
    /// The lines of a text laid out at a number of characters per line (the stand-in has no fonts), cut at a
    /// maximum number of lines; the last shown line is ellipsized when text remains.
    /// </summary>
    public class Layout : Java.Lang.Object
    {
        readonly List<string> lines = new List<string>();
        readonly int shown;

        public Layout(string text, int maxLines, int charsPerLine)
        {
            foreach (var paragraph in (text ?? "").Split('\n'))
            {
                var rest = paragraph;
                do
                {
                    var take = Math.Min(Math.Max(1, charsPerLine), rest.Length);
                    lines.Add(rest.Substring(0, take));
                    rest = rest.Substring(take);
                }
                while (rest.Length > 0);
            }
            shown = Math.Min(lines.Count, maxLines > 0 ? maxLines : int.MaxValue);
        }

        public int LineCount => shown;

        public int GetEllipsisCount(int line)
        {
            if (line != shown - 1 || shown >= lines.Count)
                return 0;
            var hidden = 0;
            for (var i = shown; i < lines.Count; i++)
                hidden += lines[i].Length;
            return Math.Max(1, hidden);
        }
    }
}
