// Stand-in for Android.Views.InputMethods (phone stand-in): the soft keyboard, which the phone has none of on screen.
using Android.OS;

namespace Android.Views.InputMethods
{
    public enum ImeAction { ImeNull = 0, Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }

    public enum ShowFlags { Implicit = 1, Forced = 2 }

    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    /// <summary>What Context.GetSystemService(InputMethodService) hands out.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsAcceptingText { get; private set; }

        public bool ShowSoftInput(View view, ShowFlags flags) { IsAcceptingText = true; return true; }
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { IsAcceptingText = false; return true; }
        public bool HideSoftInputFromWindow(IBinder windowToken, int flags) { IsAcceptingText = false; return true; }
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { IsAcceptingText = !IsAcceptingText; }
    }
}
