/*
 * Summary row for a notification list: a string id, name, description and creation time.
 */
using System;

namespace EvveVik.Entity
{
    public class NotificationResponse
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
