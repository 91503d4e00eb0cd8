/*
 * Click callback contract with separate parent and child selection handlers, each given an integer
 * position.
 */
namespace EvveVik.Android.Classes
{
    public interface IIndividualStudent
    {
        void parent_selection_click(int position);
        void child_selection_click(int position);
    }
}
