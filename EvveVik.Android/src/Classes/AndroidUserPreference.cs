/*
 * Stores and reads login data in the app's private Android shared preferences, which persist
 * across launches. SaveToken writes the auth token and its expiry, GetAuthToken and GetExpiryDate
 * read them back, and GetUserDetails bundles four stored fields into a login request.
 */
using System.Text;
using Android.App;
using Android.Content;
using EvveVik.ServiceAccess;

namespace EvveVik.Android.Classes
{
    public class AndroidUserPreference : IUserPreference
    {
        readonly ISharedPreferences prefs;
        public AndroidUserPreference()
        {
            // Private mode keeps the file readable only by this app, and every instance opens the
            // same named file, so all instances share the same data.
            prefs = Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);
        }

        public void SaveToken(string authToken, string expiryDate)
        {
            ISharedPreferencesEditor editor = prefs.Edit();
            editor.PutString("token", authToken);
            editor.PutString("tokenExpiry", expiryDate);
            // Commit writes the edits synchronously before returning.
            editor.Commit();
        }

        public Entity.LoginRequest GetUserDetails()
        {
            // Missing keys come back as empty strings; this class only reads these four keys and
            // never writes them.
            string username = prefs.GetString("emailID", "");
            string deviceName = prefs.GetString("deviceName", "");
            string schoolCode = prefs.GetString("schoolCode", "");
            string RS4GUid = prefs.GetString("RS4Guid", "");

            return new Entity.LoginRequest()
            {
                UserName = username,
                DeviceName = deviceName,
                SchoolCode = schoolCode,
                RS4Guid = RS4GUid
            };
        }

        public string GetExpiryDate()
        {
            string expiryDate = prefs.GetString("tokenExpiry", "");
            return expiryDate;
        }

        public string GetAuthToken()
        {
            string token = prefs.GetString("token", "");
            return token;
        }
    }
}
