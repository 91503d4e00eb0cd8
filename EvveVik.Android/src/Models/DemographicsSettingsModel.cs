/*
 * Holds two strings: a fields value and a selectedValues value.
 */
namespace EvveVik.Android.Models
{
    public class DemographicsSettingsModel
    {
        public string fields { get; set; }

        public string selectedValues { get; set; }
    }
}
