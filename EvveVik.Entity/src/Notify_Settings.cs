/*
 * Notification setting rows giving recipient type, message type, target and a send value. The
 * table form is the same row plus a school code.
 */
namespace EvveVik.Entity
{
    public class NotifySettingsResponse
    {
        public int ID { get; set; }
        public string RecipientType { get; set; }
        public string MessageType { get; set; }
        public string NotificationTo { get; set; }
        /// <summary>
        /// SendNotification is held as a string, not a bool.
        /// </summary>
        public string SendNotification { get; set; }
    }
    public class NotifySettingsTable
    {
        public string SchoolCode { get; set; }
        public int ID { get; set; }
        public string RecipientType { get; set; }
        public string MessageType { get; set; }
        public string NotificationTo { get; set; }
        public string SendNotification { get; set; }
    }
}
