/*
 * Holds a field label and a count kept as a string; Clone copies both values into a new instance.
 */
namespace EvveVik.Android.Models
{
    public class NameAndStringModel
    {

        public string mField { get; set; }

        public string mCount { get; set; }

        public NameAndStringModel Clone()
        {
            return new NameAndStringModel
            {
                mField = this.mField,
                mCount = this.mCount
            };
        }
    }
}
