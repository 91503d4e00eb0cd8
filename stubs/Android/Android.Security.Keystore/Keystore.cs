// Stand-in for Android.Security.Keystore: key properties and the spec a key store key is made with (phone stand-in).
using System;

namespace Android.Security.Keystore
{
    [Flags]
    public enum KeyStorePurpose
    {
        Encrypt = 1,
        Decrypt = 2,
    }

    public static class KeyProperties
    {
        public const string KeyAlgorithmAes = "AES";
        public const string BlockModeCbc = "CBC";
        public const string EncryptionPaddingPkcs7 = "PKCS7Padding";
    }

    public class KeyPermanentlyInvalidatedException : Java.Security.GeneralSecurityException
    {
    }

    public sealed class KeyGenParameterSpec : Java.Lang.Object
    {
        KeyGenParameterSpec()
        {
        }

        public string KeystoreAlias { get; private set; }

        public sealed class Builder : Java.Lang.Object
        {
            readonly KeyGenParameterSpec spec = new KeyGenParameterSpec();

            public Builder(string keystoreAlias, KeyStorePurpose purposes)
            {
                spec.KeystoreAlias = keystoreAlias;
            }

            /// <summary>
            /// Ignored, like paddings, authentication and purposes; only the alias is kept.
            /// </summary>
            public Builder SetBlockModes(params string[] blockModes) => this;

            public Builder SetEncryptionPaddings(params string[] paddings) => this;

            public Builder SetUserAuthenticationRequired(bool required) => this;

            public KeyGenParameterSpec Build() => spec;
        }
    }
}
