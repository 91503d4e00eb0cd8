/*
 * Click callback contract for grade selection that passes an integer position.
 */
namespace EvveVik.Android.Classes
{
    public interface IGradeSelection
    {
        void grade_selection_click(int position);
    }
}
