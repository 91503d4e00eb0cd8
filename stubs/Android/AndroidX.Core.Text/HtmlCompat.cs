// Stand-in for AndroidX.Core.Text.HtmlCompat (phone stand-in).
namespace AndroidX.Core.Text
{
    public sealed class HtmlCompat : Java.Lang.Object
    {
        public const int FromHtmlModeLegacy = 0;

        public static Android.Text.ISpanned FromHtml(string source, int flags) => Android.Text.Html.FromHtml(source, (Android.Text.FromHtmlOptions)flags);
    }
}
