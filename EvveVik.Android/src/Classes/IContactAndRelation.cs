/*
 * Callback contract that hands the implementer a name string when a check box is checked.
 */
namespace EvveVik.Android.Classes
{
    public interface IContactAndRelation
    {
        void CheckBoxChecked(string name);
    }
}
