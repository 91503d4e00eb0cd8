/*
 * Notification permission flags and caller id for a school, with IntSchool set to false at
 * construction.
 */
using Newtonsoft.Json;

namespace EvveVik.Entity
{
    public class NotifyPermissionResponse
    {
        public NotifyPermissionResponse()
        {
            IntSchool = false;
        }
        public bool APNotify { get; set; }
        public bool APNotifyEnabled { get; set; }

        /// <summary>
        /// Send Notifications.
        /// </summary>
        public bool SendNotifications { get; set; }
        public string CallerId { get; set; }
        /// <summary>
        /// IntSchool is nullable here, and the attribute makes Newtonsoft.Json write it as null
        /// instead of leaving it out.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Include)]
        public bool? IntSchool { get; set; }
    }
}
