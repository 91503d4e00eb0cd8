/*
 * Click callback contract for recording selection that passes an integer position.
 */
namespace EvveVik.Android.Classes
{
    public interface IRecordingSelection
    {
        void recording_selection_click(int position);
    }
}
