/*
 * Holds one notification settings title and whether it is a header row.
 */
using EvveVik.Entity;

namespace EvveVik.Android.Models
{
    public class NotifySettingsData
    {
        public string titile_notify { get; set; }
        public bool header { get; set; }
    }
}
