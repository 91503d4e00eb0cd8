// Stand-in machinery: the app's resources by id and name, read from its Resource class and Resources/values/*.xml (phone stand-in).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace StandIn
{
    /// <summary>
    /// Ids and names per kind (string, id, layout, color, drawable, menu...) read by reflection from the nested classes
    /// of the app's Resource class; values (strings, colors, string-arrays, dimens) read from
    /// the values folder. Drawables, styles, animations, fonts and themes are ids only.
    /// </summary>
    public sealed class ResourceRegistry
    {
        readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        readonly Dictionary<string, string> colors = new Dictionary<string, string>();
        readonly Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();
        readonly Dictionary<string, string> dimens = new Dictionary<string, string>();

        /// <summary>The folder holding layout/, menu/ and values/ (the app's Resources folder).</summary>
        public string Folder { get; private set; }

        public ResourceRegistry(Type resourceClass, string resourcesFolder)
        {
            Folder = resourcesFolder;
            if (resourceClass != null)
                ReadIds(resourceClass);
            var values = resourcesFolder == null ? null : Path.Combine(resourcesFolder, "values");
            if (values != null && Directory.Exists(values))
                foreach (var file in Directory.GetFiles(values, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                    ReadValues(file);
        }

        void ReadIds(Type resourceClass)
        {
            foreach (var nested in resourceClass.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
            {
                var kind = nested.Name.ToLowerInvariant();
                if (!ids.TryGetValue(kind, out var map))
                    ids[kind] = map = new Dictionary<string, int>();
                if (!names.TryGetValue(kind, out var byId))
                    names[kind] = byId = new Dictionary<int, string>();
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(int))
                        continue;
                    var id = (int)field.GetValue(null);
                    map[field.Name] = id;
                    if (!byId.ContainsKey(id))
                        byId[id] = field.Name;
                }
            }
        }

        void ReadValues(string file)
        {
            XDocument doc;
            try
            {
                doc = XDocument.Load(file);
            }
            catch (System.Xml.XmlException e)
            {
                Console.Error.WriteLine("resources: " + file + ": " + e.Message);
                return;
            }
            foreach (var e in doc.Root.Elements())
            {
                var name = (string)e.Attribute("name");
                if (name == null)
                    continue;
                switch (e.Name.LocalName)
                {
                    case "string":
                        strings[name] = Text(e);
                        break;
                    case "color":
                        colors[name] = e.Value.Trim();
                        break;
                    case "string-array":
                    case "array":
                    case "integer-array":
                        arrays[name] = e.Elements("item").Select(Text).ToArray();
                        break;
                    case "dimen":
                        dimens[name] = e.Value.Trim();
                        break;
                    case "item":
                        var type = (string)e.Attribute("type");
                        if (type == "string")
                            strings[name] = Text(e);
                        else if (type == "color")
                            colors[name] = e.Value.Trim();
                        else if (type == "dimen")
                            dimens[name] = e.Value.Trim();
                        break;
                }
            }
        }

        /// <summary>The text of a string resource as the phone shows it: escapes undone, outer quotes dropped.</summary>
        static string Text(XElement e)
        {
            var s = string.Concat(e.Nodes().Select(n => n is XText t ? t.Value : n is XElement x ? x.Value : ""));
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
                s = s.Substring(1, s.Length - 2);
            return s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@").Replace("\\?", "?");
        }

        /// <summary>The id of a name of a kind (e.g. "string", "app_name"), 0 when there is none.</summary>
        public int IdOf(string kind, string name) => kind != null && name != null && ids.TryGetValue(kind, out var map) && map.TryGetValue(name, out var id) ? id : 0;

        /// <summary>The name of an id of any kind, or null.</summary>
        public string NameOf(int id)
        {
            foreach (var byId in names.Values)
                if (byId.TryGetValue(id, out var name))
                    return name;
            return null;
        }

        /// <summary>The name of an id looked up in one kind (ids may repeat across kinds).</summary>
        public string NameOf(string kind, int id) => names.TryGetValue(kind, out var byId) && byId.TryGetValue(id, out var name) ? name : null;

        public string GetString(int id)
        {
            var name = NameOf("string", id);
            if (name == null)
                return null;
            return strings.TryGetValue(name, out var s) ? Resolve(s) : name;
        }

        /// <summary>The text of a string by name ("@string/x" references resolved).</summary>
        public string GetString(string name) => strings.TryGetValue(name, out var s) ? Resolve(s) : null;

        string Resolve(string value)
        {
            for (var i = 0; i < 10 && value != null && value.StartsWith("@string/"); i++)
                value = strings.TryGetValue(value.Substring(8), out var s) ? s : value.Substring(8);
            return value;
        }

        /// <summary>Resolves a value reference as layouts use it: @string/x to its text, a plain text as is.</summary>
        public string ResolveText(string value)
        {
            if (value != null && value.StartsWith("@string/"))
                return GetString(value.Substring(8)) ?? value.Substring(8);
            if (value != null && value.StartsWith("@android:string/"))
                return value.Substring(16);
            return value;
        }

        public string[] GetStringArray(int id)
        {
            var name = NameOf("array", id);
            return name != null && arrays.TryGetValue(name, out var a) ? a.Select(Resolve).ToArray() : null;
        }

        public int GetColor(int id)
        {
            var name = NameOf("color", id);
            if (name == null || !colors.TryGetValue(name, out var value))
                return unchecked((int)0xff000000);
            return ParseColor(value);
        }

        /// <summary>Parses a colour value (#RGB, #ARGB, #RRGGBB, #AARRGGBB or @color/x).</summary>
        public int ParseColor(string value)
        {
            for (var i = 0; i < 10 && value.StartsWith("@color/"); i++)
                value = colors.TryGetValue(value.Substring(7), out var v) ? v : "#000000";
            if (value.StartsWith("@android:color/"))
                return value.EndsWith("white") ? -1 : value.EndsWith("transparent") ? 0 : unchecked((int)0xff000000);
            return Android.Graphics.Color.ParseColor(value).ToArgb();
        }

        public float GetDimension(int id, Android.Util.DisplayMetrics metrics)
        {
            var name = NameOf("dimen", id);
            if (name == null || !dimens.TryGetValue(name, out var value))
                return 0;
            return ParseDimension(value, metrics);
        }

        /// <summary>Converts "16dp", "14sp", "2px" or "@dimen/x" to pixels.</summary>
        public float ParseDimension(string value, Android.Util.DisplayMetrics metrics)
        {
            for (var i = 0; i < 10 && value.StartsWith("@dimen/"); i++)
                value = dimens.TryGetValue(value.Substring(7), out var v) ? v : "0";
            var unit = new string(value.Reverse().TakeWhile(char.IsLetter).Reverse().ToArray());
            var number = float.TryParse(value.Substring(0, value.Length - unit.Length), NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : 0;
            switch (unit)
            {
                case "dp":
                case "dip": return Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, number, metrics);
                case "sp": return Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Sp, number, metrics);
                case "pt": return Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Pt, number, metrics);
                case "in": return Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.In, number, metrics);
                case "mm": return Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Mm, number, metrics);
                default: return number;
            }
        }

        /// <summary>The path of a layout or menu file by id (e.g. kind "layout" → Resources/layout/name.xml), or null.</summary>
        public string FileOf(string kind, int id)
        {
            var name = NameOf(kind, id);
            if (name == null || Folder == null)
                return null;
            var path = Path.Combine(Folder, kind, name + ".xml");
            return File.Exists(path) ? path : null;
        }
    }
}
