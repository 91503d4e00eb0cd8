// Stand-in for Java.Lang.Object, the base of every Java-side object (phone stand-in).
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        static long nextHandle;

        public Object()
        {
            Handle = new IntPtr(System.Threading.Interlocked.Increment(ref nextHandle));
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle == IntPtr.Zero ? new IntPtr(System.Threading.Interlocked.Increment(ref nextHandle)) : handle;
        }

        public IntPtr Handle { get; private set; }


        public Class Class => Class.FromType(GetType());

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases nothing, unlike the library, whose Dispose drops the Java reference.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(double value) => new Double(value);

        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => ((Integer)value).IntValue();
        public static explicit operator long(Object value) => ((Long)value).LongValue();
        public static explicit operator bool(Object value) => ((Boolean)value).BooleanValue();
    }

    /// <summary>The Java class of an object: here a wrapper of its .NET type.</summary>
    public sealed class Class : Object
    {
        static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Class> classes = new System.Collections.Concurrent.ConcurrentDictionary<Type, Class>();

        Class(Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        /// <summary>
        /// The .NET full type name, not the Java class name that Android gives.
        /// </summary>
        public string Name => Type.FullName;

        public static Class FromType(Type type) => classes.GetOrAdd(type, t => new Class(t));

        public override string ToString() => "class " + Type.FullName;
    }
}

