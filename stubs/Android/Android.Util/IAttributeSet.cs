// Stand-in for Android.Util.IAttributeSet: the attributes of a layout element (phone stand-in).
using System.Collections.Generic;

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    /// <summary>A plain attribute set: names (with prefix, e.g. "android:text") and values of one element.</summary>
    public class AttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>();

        public void Add(string name, string value) => attributes.Add(new KeyValuePair<string, string>(name, value));

        public int AttributeCount => attributes.Count;

        public string GetAttributeName(int index) => attributes[index].Key;

        public string GetAttributeValue(int index) => attributes[index].Value;

        /// <summary>
        /// The namespace is ignored, so any prefix matches; Android compares namespaces.
        /// </summary>
        public string GetAttributeValue(string namespaceUri, string name)
        {
            foreach (var pair in attributes)
            {
                var local = pair.Key.Contains(':') ? pair.Key.Substring(pair.Key.IndexOf(':') + 1) : pair.Key;
                if (local == name)
                    return pair.Value;
            }
            return null;
        }
    }
}
