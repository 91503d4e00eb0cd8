// Stand-in for Java.Lang.IRunnable (phone stand-in).
namespace Java.Lang
{
    public interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }
}
