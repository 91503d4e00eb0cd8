// Stand-in for MvvmCross.ViewModels.MvxApplication: the app's MvvmCross application (phone stand-in).
namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }
    }
}
