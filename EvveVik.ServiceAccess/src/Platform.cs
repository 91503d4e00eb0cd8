using System;

namespace EvveVik.ServiceAccess
{
    /// <summary>
    /// Shared settings of the service proxies: the user preference store that holds the session
    /// token, and the base address of the school web API.
    /// </summary>
    public static class Platform
    {
        /// <summary>
        /// Set once at start-up by the app; the proxies read the saved token from it.
        /// </summary>
        internal static IUserPreference UserPreference { get; private set; }

        /// <summary>
        /// Environment variable EVVEVIK_API_URL, default http://127.0.0.1:2001/; always ends with '/'.
        /// </summary>
        public static string ApiBaseUrl
        {
            get
            {
                var url = Environment.GetEnvironmentVariable("EVVEVIK_API_URL");
                if (string.IsNullOrEmpty(url))
                {
                    url = "http://127.0.0.1:2001/";
                }
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        public static void Init(IUserPreference userPreference)
        {
            UserPreference = userPreference;
        }
    }
}
