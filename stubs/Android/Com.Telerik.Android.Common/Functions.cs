// Stand-in for Telerik's Com.Telerik.Android.Common: the function and procedure callbacks (phone stand-in).
using Android.Runtime;

namespace Com.Telerik.Android.Common
{
    /// <summary>A function of one argument, e.g. the key of a list group.</summary>
    public interface IFunction : IJavaObject
    {
        Java.Lang.Object Apply(Java.Lang.Object argument);
    }

    /// <summary>A procedure of one argument, e.g. a calendar cell customization rule.</summary>
    public interface IProcedure : IJavaObject
    {
        void Apply(Java.Lang.Object argument);
    }
}
