/*
 * Wraps one private SharedPreferences file, "APSharedPreference", behind a lazily created
 * singleton. The instance keeps a single editor that every Save method fills and commits at once,
 * and offers typed reads with fallbacks plus the module-rights checks. Missing string keys read as
 * the empty string, which the rights checks treat as no access. Utils reads and writes the same
 * file, including the fingerprint flag and the keys it attaches to crash reports.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using EvveVik.Entity;

namespace EvveVik.Android.Common
{
    public sealed class UserDetails
    {
        private static UserDetails instance = null;
        private static readonly object padlock = new object();
        readonly ISharedPreferences prefs;
        readonly ISharedPreferencesEditor editPrefer;
        UserDetails()
        {
            prefs = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);
            editPrefer = prefs.Edit();
        }
        public static UserDetails Instance
        {
            get
            {
                // The lock makes the first creation happen once even when threads race; every
                // later read also takes the lock.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new UserDetails();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Returns the same editor the Save methods commit, so puts made through it are written on
        /// the next Commit from either side.
        /// </summary>
        public ISharedPreferencesEditor GetEditorMode()
        {
            return editPrefer;
        }

        /// <summary>
        /// Grants access for a stored "A" or "R" in any case, e.g. "r" is true; any other or
        /// missing value is false.
        /// </summary>
        public bool HasRights(string key) 
        {
            var result = prefs.GetString(key, "");
            if(string.Equals("A",result, StringComparison.OrdinalIgnoreCase)
                || string.Equals("R", result, StringComparison.OrdinalIgnoreCase))
                return true;
            return false;
        }

        /// <summary>
        /// Stricter than HasRights: only "A" counts.
        /// </summary>
        public bool HasRightsAllRights(string key) 
        {
            var result = prefs.GetString(key, "");
            if(string.Equals("A",result, StringComparison.OrdinalIgnoreCase))
                return true;
            return false;
        }
        /// <summary>
        /// All five module values go in before one Commit, so they are written together.
        /// </summary>
        public void SaveModuleRights(ModuleRights moduleRights) 
        {
            editPrefer.PutString("database", moduleRights.Database);
            editPrefer.PutString("attendance", moduleRights.Attendance);
            editPrefer.PutString("reportCards", moduleRights.ReportCards);
            editPrefer.PutString("scheduling", moduleRights.Scheduling);
            editPrefer.PutString("discipline", moduleRights.Discipline);
            editPrefer.Commit();
        }

        public string GetSchoolCode()
        {
            return prefs.GetString("schoolCode", "");
        }
        public string GetAuthToken()
        {
            return prefs.GetString("token", "");
        }
        public string GetUserGuid()
        {
            return prefs.GetString("UserGuID", "");
        }

        public string GetEmailId()
        {
            return prefs.GetString("emailID", "");
        }

        public bool IsFingerEnable()
        {
            return prefs.GetBoolean("enabledFingerprint", false);
        }

        public string GetSchoolName()
        {
            return prefs.GetString("schoolName", "");
        }

        public string GetEmail()
        {
            return prefs.GetString("emailID", "");
        }

        public string GetItem(string key)
        {
            return prefs.GetString(key, "");
        }

        public int GetItem(string key, int defaultValue)
        {
            return prefs.GetInt(key, defaultValue);
        }

        public bool GetItem(string key, bool defaultValue)
        {
            return prefs.GetBoolean(key, defaultValue);
        }

        /// <summary>
        /// Commit writes synchronously on the calling thread before returning.
        /// </summary>
        public void SaveItem(string key, string value)
        {
            editPrefer.PutString(key, value);
            editPrefer.Commit();
        }

        public void SaveItem(string key, bool value)
        {
            editPrefer.PutBoolean(key, value);
            editPrefer.Commit();
        }

        public void SaveItem(string key, int value)
        {
            editPrefer.PutInt(key, value);
            editPrefer.Commit();
        }

        public bool ContainsKey(string key)
        {
            return prefs.Contains(key);
        }

        /// <summary>
        /// Uses a fresh editor instead of the shared one, committing just this removal.
        /// </summary>
        public void RemoveItem(string key)
        {
            var prefEditor = prefs.Edit();
            prefEditor.Remove(key);
            prefEditor.Commit();
        }


    }
}
