// Stand-in for Android.OS.Bundle: a keyed store of values (phone stand-in).
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            foreach (var pair in other.values)
                values[pair.Key] = pair.Value;
        }

        public ICollection<string> KeySet() => values.Keys.ToList();

        public bool IsEmpty => values.Count == 0;

        public bool ContainsKey(string key) => key != null && values.ContainsKey(key);

        internal void PutRaw(string key, object value) => values[key] = value;

        internal IEnumerable<KeyValuePair<string, object>> Entries => values;

        T Read<T>(string key, T defaultValue) => key != null && values.TryGetValue(key, out var value) && value is T t ? t : defaultValue;

        /// <summary>
        /// A null key throws here; Android's Bundle accepts null keys.
        /// </summary>
        public void PutString(string key, string value) => values[key] = value;
        public string GetString(string key) => Read<string>(key, null);
        public void PutInt(string key, int value) => values[key] = value;
        public int GetInt(string key) => Read(key, 0);
        public int GetInt(string key, int defaultValue) => Read(key, defaultValue);
        public void PutBoolean(string key, bool value) => values[key] = value;
        public bool GetBoolean(string key) => Read(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Read(key, defaultValue);
        public void PutStringArray(string key, string[] value) => values[key] = value;
        public void PutParcelable(string key, IParcelable value) => values[key] = value;
        public Java.Lang.Object GetParcelable(string key) => Read<IParcelable>(key, null) as Java.Lang.Object;
        public void PutParcelableArrayList(string key, IList<IParcelable> value) => values[key] = value?.ToList();
        public System.Collections.IList GetParcelableArrayList(string key) => Read<List<IParcelable>>(key, null);

        public override string ToString() => "Bundle[" + string.Join(", ", values.Select(p => p.Key + "=" + p.Value)) + "]";
    }
}
