/*
 * Holds one field label and whether it is checked.
 */
namespace EvveVik.Android.Models
{
    public class GradeAndCommentSelectionModel
    {
        public string mField { get; set; }
        public bool mIsChecked { get; set; }

    }
}
