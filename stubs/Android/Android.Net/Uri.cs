// Stand-in for Android.Net.Uri (phone stand-in).
namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            // Null becomes empty here; Android throws.
            this.text = text ?? string.Empty;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => text;

        public override bool Equals(object obj) => obj is Uri u && u.text == text;

        public override int GetHashCode() => text.GetHashCode();
    }
}
