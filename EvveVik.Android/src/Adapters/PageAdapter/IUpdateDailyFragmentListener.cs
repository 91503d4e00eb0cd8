/*
 * Callback contract like the one in the Adapters namespace, except that Update also carries a date
 * string.
 */
namespace EvveVik.Android.Adapters.PageAdapter
{
    public interface IUpdateDailyFragmentListener
    {
        void Update(bool isUpdate, string date);
    }
}
