/*
 * Callback contract with a single Update method that receives one boolean flag.
 */
namespace EvveVik.Android.Adapters
{
    public interface IUpdateDailyFragmentListener
    {
        void Update(bool isUpdate);
    } 
}
