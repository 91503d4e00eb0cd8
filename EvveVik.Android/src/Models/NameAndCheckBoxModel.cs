/*
 * Holds a field label, a date string and a checked flag; Clone copies the label and date but
 * always resets the flag to false.
 */
namespace EvveVik.Android.Models
{
    public class NameAndCheckBoxModel
    {
        public string mField { get; set; }

        public string mDate { get; set; }

        public bool mIsChecked { get; set; }

        public NameAndCheckBoxModel Clone()
        {
            return new NameAndCheckBoxModel
            {
                mField=this.mField,
                mDate=this.mDate,
                mIsChecked=false
            };
        }
    }
}
