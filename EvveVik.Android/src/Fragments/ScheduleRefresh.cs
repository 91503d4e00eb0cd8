/*
 * Callback contract that asks the implementer to refresh, given one boolean value.
 */
namespace EvveVik.Android.Fragments
{
    public interface ScheduleRefresh
    {
        void Refresh(bool val);
    }
}
