/*
 * Callback contract whose Update receives a boolean flag together with an integer tab type.
 */
namespace EvveVik.Android.Adapters.PageAdapter
{
    public interface IUpdateNotifyFragmentListener
    {
        void Update(bool isUpdate, int tabType);
    }
}
