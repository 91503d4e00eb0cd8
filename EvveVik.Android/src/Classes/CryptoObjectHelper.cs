/*
 * Builds the cipher that fingerprint authentication needs, backed by an AES key held in the
 * Android key store. BuildCryptoObject asks CreateCipher for a cipher, CreateCipher gets the key
 * through GetKey, and GetKey generates the key with CreateKey on first use. The key requires user
 * authentication, so the wrapped cipher only becomes usable once the fingerprint check unlocks it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Security.Keystore;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Hardware.Fingerprint;
using Javax.Crypto;
using System;

namespace EvveVik.Android.Classes
{
    public class CryptoObjectHelper
    {
        static readonly string TAG = "X:" + typeof(CryptoObjectHelper).Name;
        static readonly string KEY_NAME = "fbsfffbbfbfb";
        static readonly string KEYSTORE_NAME = "AndroidKeyStore";
        static readonly string KEY_ALGORITHM = KeyProperties.KeyAlgorithmAes;
        static readonly string BLOCK_MODE = KeyProperties.BlockModeCbc;
        static readonly string ENCRYPTION_PADDING = KeyProperties.EncryptionPaddingPkcs7;
        /// <summary>
        /// Yields "AES/CBC/PKCS7Padding"; block mode and padding must match those the key is
        /// restricted to in CreateKey.
        /// </summary>
        static readonly string TRANSFORMATION = KEY_ALGORITHM + "/" +
                                                    BLOCK_MODE + "/" +
                                                    ENCRYPTION_PADDING;

        private readonly Java.Security.KeyStore _keystore;

        public CryptoObjectHelper()
        {
            _keystore = Java.Security.KeyStore.GetInstance(KEYSTORE_NAME);
            // The Android key store has no stream to read, so it is loaded with null before any
            // entry can be queried.
            _keystore.Load(null);
        }

        public FingerprintManagerCompat.CryptoObject BuildCryptoObject()
        {
            Cipher cipher = CreateCipher();

            return new FingerprintManagerCompat.CryptoObject(cipher);
        }

        /// <summary>
        /// On an invalidated key the entry is deleted and the method calls itself once with retry
        /// false, which makes GetKey create a fresh key; a second failure throws.
        /// </summary>
        Cipher CreateCipher(bool retry = true)
        {
            Java.Security.IKey key = GetKey();
            Cipher cipher = Cipher.GetInstance(TRANSFORMATION);

            try
            {
                cipher.Init(CipherMode.EncryptMode, key);
            }
            catch (KeyPermanentlyInvalidatedException e)
            {
                Common.Utils.LogException_NonActivity(e);

                _keystore.DeleteEntry(KEY_NAME);

                if (retry)
                {
                    return CreateCipher(false);
                }
                else
                {
                    throw new Exception("Could not create the cipher for fingerprint authentication.", e);
                }
            }

            return cipher;
        }


        Java.Security.IKey GetKey()
        {
            // The key is created only when no entry exists under the name, so later calls reuse
            // the same key.
            if (!_keystore.IsKeyEntry(KEY_NAME))
            {
                CreateKey();
            }

            return _keystore.GetKey(KEY_NAME, null);
        }


        void CreateKey()
        {
            try
            {
                var keyGen =
                    Javax.Crypto.KeyGenerator.GetInstance(KeyProperties.KeyAlgorithmAes, KEYSTORE_NAME);
                // The key may encrypt and decrypt with CBC and PKCS7 only, and it needs user
                // authentication before each use.
                var builder = new KeyGenParameterSpec.Builder(KEY_NAME,
                                                              KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
                                                    .SetBlockModes(BLOCK_MODE)
                                                    .SetEncryptionPaddings(ENCRYPTION_PADDING)
                                                    .SetUserAuthenticationRequired(true);

                keyGen.Init(builder.Build());
                keyGen.GenerateKey();
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown.
                Common.Utils.LogException_NonActivity(e);
            }
        }
    }
}
