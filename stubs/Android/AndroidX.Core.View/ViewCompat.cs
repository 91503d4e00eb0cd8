// Stand-in for AndroidX.Core.View.ViewCompat (phone stand-in).
using Android.Views;

namespace AndroidX.Core.View
{
    public class ViewCompat : Java.Lang.Object
    {
        public static void SetNestedScrollingEnabled(Android.Views.View view, bool enabled) { view.NestedScrollingEnabled = enabled; }
    }
}
