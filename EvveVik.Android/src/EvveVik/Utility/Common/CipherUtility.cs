using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EvveVik.Utility.Common
{
    public class CipherUtility
    {
        #region Cipher methods

        /// <summary>
        /// Encrypt the given string using AES.  The string can be decrypted using 
        /// Decrypt().
        /// </summary>
        /// <param name="inputText">The text to encrypt.</param>
        public static string Encrypt(string inputText)
        {
            // Encoding.Unicode is UTF-16, two bytes per character. Decrypt must use the same
            // encoding. A null input throws here rather than returning empty.
            var inputBytes = Encoding.Unicode.GetBytes(inputText);

            // AesManaged defaults to CBC mode with PKCS7 padding. Decrypt relies on those same
            // defaults.
            AesManaged aesAlgorithm = new AesManaged();

            // 16 characters in UTF-16 give 32 key bytes, so this is AES-256. The key and IV must
            // match Decrypt byte for byte.
            byte[] KEY_64 = Encoding.Unicode.GetBytes("ENCRYPTION__KEYS");
            // 8 characters give the 16-byte IV that AES requires. A different length makes
            // CreateEncryptor throw.
            byte[] IV_64 = Encoding.Unicode.GetBytes("ENVECTOR");

            var encryptor = aesAlgorithm.CreateEncryptor(KEY_64, IV_64);
            var outputStream = new MemoryStream();

            var encryptStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write);
            encryptStream.Write(inputBytes, 0, inputBytes.Length);
            // Without this the padded last block is never written. For example, 10 characters make
            // 20 bytes, padded to 32, which is 44 Base64 characters.
            encryptStream.FlushFinalBlock();

            return Convert.ToBase64String(outputStream.ToArray());
        }

        /// <summary>
        /// Decrypt a string that was previously encrypted using Encrypt().
        /// </summary>
        /// <param name="inputText">The text to decrypt.</param>
        public static string Decrypt(string inputText)
        {
            // Any failure returns an empty string, such as bad Base64, a wrong key or bad padding.
            // Callers cannot tell this apart from an encrypted empty string.
            try
            {
                AesManaged aesAlgorithm = new AesManaged();

                var encrytpedBytes = Convert.FromBase64String(inputText);

                byte[] KEY_64 = Encoding.Unicode.GetBytes("ENCRYPTION__KEYS");
                byte[] IV_64 = Encoding.Unicode.GetBytes("ENVECTOR");

                using (ICryptoTransform decryptor = aesAlgorithm.CreateDecryptor(KEY_64, IV_64))
                {
                    using (MemoryStream msDecrypt = new MemoryStream(encrytpedBytes))
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            // Padding only adds bytes, so the ciphertext length is always enough
                            // room for the plaintext.
                            byte[] plainTextBytes = new byte[encrytpedBytes.Length];


                            int decryptedByteCount = csDecrypt.Read(plainTextBytes, 0, plainTextBytes.Length);


                            // Only the bytes actually read are decoded, which drops the unused
                            // tail of the buffer.
                            return Encoding.Unicode.GetString(plainTextBytes, 0, decryptedByteCount);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
