// Stand-in for Java.Interop's JavaCast extension (phone stand-in).
using Android.Runtime;

namespace Java.Interop
{
    public static class JavaObjectExtensions
    {
        /// <summary>Casts a Java-side object to another of its types, as Android.Runtime's JavaCast does.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            return Extensions.JavaCast<TResult>(instance);
        }
    }
}
