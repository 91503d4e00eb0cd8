/*
 * Callback contract whose implementers receive an update flag, an advance-search status value and
 * an OpenKeyboard request.
 */
namespace EvveVik.Android.Adapters.PageAdapter
{
    public interface IUpadteSearchFragmentListener
    {
        void Update(bool update);
        void UpdateAdvanceSearchStatus(bool value);
        void OpenKeyboard();
    }
}
