/*
 * Callback contract that reports through one boolean whether district mode applies.
 */
namespace EvveVik.Android.Classes
{
    public interface IDistrictModeListener
    {
        void IsDistrictMode(bool isDistrict);
    }
}
