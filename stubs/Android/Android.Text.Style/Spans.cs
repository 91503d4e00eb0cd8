// Stand-in for Android.Text.Style spans (phone stand-in).
namespace Android.Text.Style
{
    public class UnderlineSpan : Java.Lang.Object
    {
    }
}
