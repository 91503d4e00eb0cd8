/*
 * Wraps one name in a Java.Lang.Object so Android APIs that take Java objects can hold it.
 */
using Java.Lang;

namespace EvveVik.Android.Models
{
    internal class NotifySummaryPopupModel : Object
    {
        public string Name { get; set; }

        public NotifySummaryPopupModel(string name)
        {
            Name = name;
        }
    }
}
