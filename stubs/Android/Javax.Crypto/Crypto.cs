// Stand-in for Javax.Crypto: Cipher, KeyGenerator and secret keys of the phone's key store (phone stand-in).
using System;
using System.Collections.Generic;
using Java.Security;

namespace Javax.Crypto
{
    public interface ISecretKey : IKey
    {
    }

    public enum CipherMode
    {
        EncryptMode = 1,
        DecryptMode = 2,
    }

    public class BadPaddingException : GeneralSecurityException
    {
    }

    public class IllegalBlockSizeException : GeneralSecurityException
    {
    }

    /// <summary>A key of the key store with the spec it was made with; its material never leaves the store.</summary>
    public class SecretKey : Java.Lang.Object, ISecretKey
    {
        public SecretKey(string algorithm, Android.Security.Keystore.KeyGenParameterSpec spec)
        {
            Algorithm = algorithm;
            Spec = spec;
        }

        public string Algorithm { get; }

        public Android.Security.Keystore.KeyGenParameterSpec Spec { get; }
    }

    public class KeyGenerator : Java.Lang.Object
    {
        readonly string algorithm;
        readonly string provider;
        Android.Security.Keystore.KeyGenParameterSpec spec;

        KeyGenerator(string algorithm, string provider)
        {
            this.algorithm = algorithm;
            this.provider = provider;
        }

        public static KeyGenerator GetInstance(string algorithm, string provider) => new KeyGenerator(algorithm, provider);

        public void Init(Android.Security.Keystore.KeyGenParameterSpec spec) => this.spec = spec;

        /// <summary>Makes a key and stores it in the provider's key store under the spec's alias.</summary>
        public ISecretKey GenerateKey()
        {
            var key = new SecretKey(algorithm, spec);
            lock (KeyStore.Stores)
            {
                if (!KeyStore.Stores.TryGetValue(provider, out var entries))
                    KeyStore.Stores[provider] = entries = new Dictionary<string, IKey>();
                entries[spec.KeystoreAlias] = key;
            }
            return key;
        }
    }

    /// <summary>A cipher for a transformation such as "AES/CBC/PKCS7Padding", made ready with a key of its algorithm.</summary>
    public class Cipher : Java.Lang.Object
    {
        readonly string transformation;

        Cipher(string transformation)
        {
            this.transformation = transformation;
        }

        public static Cipher GetInstance(string transformation)
        {
            if (!transformation.StartsWith("AES/", StringComparison.OrdinalIgnoreCase))
                throw new GeneralSecurityException("Cipher " + transformation + " not found");
            return new Cipher(transformation);
        }

        public CipherMode Mode { get; private set; }

        public void Init(CipherMode opmode, IKey key)
        {
            if (!(key is SecretKey secret) || !transformation.StartsWith(secret.Algorithm + "/", StringComparison.OrdinalIgnoreCase))
                throw new GeneralSecurityException("Unsupported key for " + transformation);
            Mode = opmode;
        }
    }
}
