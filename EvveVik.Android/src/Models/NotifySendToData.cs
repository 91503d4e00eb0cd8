/*
 * Holds one notification text line and whether it shows as a header.
 */
using EvveVik.Entity;

namespace EvveVik.Android.Models
{
    public class NotifySendToData
    {
        public string content_notify { get; set; }
        public bool header { get; set; }
    }
}
