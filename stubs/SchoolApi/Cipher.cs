// Stand-in for the school's web API server: the sign-in service's side of the app's token and
// password encryption (AES, the same key and vector as the app's CipherUtility, Base64 text).
using System;
using System.Security.Cryptography;
using System.Text;

namespace EvveVik.SchoolApi
{
    public static class Cipher
    {
        static readonly byte[] Key = Encoding.Unicode.GetBytes("ENCRYPTION__KEYS");
        static readonly byte[] Vector = Encoding.Unicode.GetBytes("ENVECTOR");

        /// <summary>Returns the plain text, or null when the input is not a valid cipher text.</summary>
        public static string Decrypt(string base64)
        {
            try
            {
                using (var aes = Aes.Create())
                {
                    aes.Key = Key;
                    return Encoding.Unicode.GetString(aes.DecryptCbc(Convert.FromBase64String(base64), Vector, PaddingMode.PKCS7));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Login-family token: Base64(ASCII("EvveVikMobileService,user,date,Encrypt(app+user+date)")).
        /// Returns the user name, or null when the token does not check out.
        /// </summary>
        public static string ReadLoginToken(string token)
        {
            var fields = DecodeFields(token);
            if (fields == null || fields.Length != 4 || fields[0] != "EvveVikMobileService")
            {
                return null;
            }
            return Decrypt(fields[3]) == fields[0] + fields[1] + fields[2] ? fields[1] : null;
        }

        /// <summary>
        /// Session token: Base64(ASCII(email + "," + deviceName + "," + Encrypt(AuthToken))).
        /// Returns the issued AuthToken, or null.
        /// </summary>
        public static string ReadSessionToken(string token)
        {
            var fields = DecodeFields(token);
            return fields == null || fields.Length != 3 ? null : Decrypt(fields[2]);
        }

        static string[] DecodeFields(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return null;
            }
            try
            {
                return Encoding.ASCII.GetString(Convert.FromBase64String(token)).Split(',');
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
