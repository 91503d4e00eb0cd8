// Stand-in for Android.Content.ISharedPreferences and its editor: values kept in a JSON file per name in the phone's data folder (phone stand-in).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Android.Content
{
    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>One preferences file: &lt;data folder&gt;/shared_prefs/&lt;name&gt;.json.</summary>
    public sealed class SharedPreferencesFile : Java.Lang.Object, ISharedPreferences
    {
        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly object gate = new object();

        public SharedPreferencesFile(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(path));
                foreach (var p in doc.RootElement.EnumerateObject())
                    values[p.Name] = Read(p.Value);
            }
        }

        static object Read(JsonElement e)
        {
            // Stored as {"type": "...", "value": ...} so that ints, longs and floats come back as they were put.
            var type = e.GetProperty("type").GetString();
            var v = e.GetProperty("value");
            switch (type)
            {
                case "string": return v.GetString();
                case "int": return v.GetInt32();
                case "boolean": return v.GetBoolean();
                default: return null;
            }
        }

        static string TypeName(object value)
        {
            switch (value)
            {
                case string _: return "string";
                case int _: return "int";
                default: return "boolean";
            }
        }

        internal void Save(Dictionary<string, object> changes, ISet<string> removed, bool clear)
        {
            lock (gate)
            {
                if (clear)
                    values.Clear();
                foreach (var key in removed)
                    values.Remove(key);
                foreach (var pair in changes)
                    values[pair.Key] = pair.Value;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using var stream = File.Create(path);
                using var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true });
                writer.WriteStartObject();
                foreach (var pair in values)
                {
                    writer.WriteStartObject(pair.Key);
                    writer.WriteString("type", TypeName(pair.Value));
                    writer.WritePropertyName("value");
                    JsonSerializer.Serialize(writer, pair.Value, pair.Value.GetType());
                    writer.WriteEndObject();
                }
                writer.WriteEndObject();
            }
        }

        T Get<T>(string key, T defValue)
        {
            lock (gate)
            {
                if (key == null || !values.TryGetValue(key, out var v))
                    return defValue;
                if (v is T t)
                    return t;
                throw new InvalidCastException("Preference " + key + " is not a " + typeof(T).Name);
            }
        }

        public bool Contains(string key)
        {
            lock (gate)
                return key != null && values.ContainsKey(key);
        }

        public string GetString(string key, string defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferencesFile owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly HashSet<string> removed = new HashSet<string>();
            bool clear;

            public Editor(SharedPreferencesFile owner)
            {
                this.owner = owner;
            }

            ISharedPreferencesEditor Put(string key, object value)
            {
                if (value == null)
                    return Remove(key);
                removed.Remove(key);
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor Remove(string key)
            {
                changes.Remove(key);
                removed.Add(key);
                return this;
            }

            public ISharedPreferencesEditor Clear()
            {
                clear = true;
                return this;
            }

            public bool Commit()
            {
                owner.Save(changes, removed, clear);
                changes.Clear();
                removed.Clear();
                clear = false;
                // Always true; a failed write throws here, where Android's Commit returns false.
                return true;
            }

            /// <summary>
            /// The file is written before this returns, where Android writes it in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }
}
