/*
 * School identity (code, name, numeric school and year ids) together with notification-permission
 * flags and a caller id, serialized with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace EvveVik.Entity
{
    public class BaseSchoolResponse
    {
        public BaseSchoolResponse()
        {
            // IntSchool is set to false explicitly at construction.
            IntSchool = false;
        }

        public string SchoolCode { get; set; }
        public string SchoolName { get; set; }
        public int SchoolId { get; set; }
        public int YearId { get; set; }
        public bool APNotify { get; set; }
        public bool APNotifyEnabled { get; set; }

        /// <summary>
        /// Send Notifications.
        /// </summary>
        public bool SendNotifications { get; set; }
        public string CallerId { get; set; }

        /// <summary>
        /// The attribute asks Newtonsoft.Json to write this property even where serializer settings
        /// would drop null values.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Include)]
        public bool IntSchool { get; set; }
    }
}
