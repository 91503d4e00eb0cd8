// Stand-in for Java.Security.KeyStore and IKey: the phone's key store, keys kept by alias while the phone runs (phone stand-in).
using System.Collections.Generic;

namespace Java.Security
{
    public interface IKey : Android.Runtime.IJavaObject
    {
    }

    public class GeneralSecurityException : Java.Lang.Exception
    {
        public GeneralSecurityException()
        {
        }

        public GeneralSecurityException(string message) : base(message)
        {
        }
    }

    public class KeyStore : Java.Lang.Object
    {
        public interface ILoadStoreParameter
        {
        }

        /// <summary>The keys of each key store type (e.g. "AndroidKeyStore") by alias.</summary>
        internal static readonly Dictionary<string, Dictionary<string, IKey>> Stores = new Dictionary<string, Dictionary<string, IKey>>();

        readonly string type;
        bool loaded;

        KeyStore(string type)
        {
            this.type = type;
        }

        /// <summary>
        /// Accepts any type; Java throws KeyStoreException for an unknown one.
        /// </summary>
        public static KeyStore GetInstance(string type) => new KeyStore(type);

        public void Load(ILoadStoreParameter param)
        {
            lock (Stores)
                if (!Stores.ContainsKey(type))
                    Stores[type] = new Dictionary<string, IKey>();
            loaded = true;
        }

        /// <summary>
        /// Java throws KeyStoreException, a subclass, when not loaded.
        /// </summary>
        Dictionary<string, IKey> Entries => loaded ? Stores[type] : throw new GeneralSecurityException("KeyStore not initialized");

        public bool IsKeyEntry(string alias)
        {
            lock (Stores)
                return Entries.ContainsKey(alias);
        }

        public IKey GetKey(string alias, char[] password)
        {
            lock (Stores)
                return Entries.TryGetValue(alias, out var key) ? key : null;
        }

        public void DeleteEntry(string alias)
        {
            lock (Stores)
                Entries.Remove(alias);
        }
    }
}
