/*
 * One privacy setting stored as a key/value string pair with an id.
 */
namespace EvveVik.Entity
{
    public class PrivacyResponse
    {
        public int ID { get; set; }
        public string SettingKey { get; set; }
        public string SettingValue { get; set; }
    }
}
