// Stand-in for the TextDrawable library (AmulyaKhare.TextDrawableLib): a drawable of a text on a round or square shape of a colour (phone stand-in).
using Android.Graphics.Drawables;

namespace AmulyaKhare.TextDrawableLib
{
    public class TextDrawable : Drawable
    {
        TextDrawable(Builder builder, string text, int color, string shape)
        {
            Text = text;
            Color = color;
            Shape = shape;
            FontSize = builder.FontSizeValue;
        }

        public string Text { get; }
        public int Color { get; }

        /// <summary>"round" or "rect".</summary>
        public string Shape { get; }

        /// <summary>The font size in pixels, -1 when not set.</summary>
        public int FontSize { get; }

        public static Builder InvokeBuilder() => new Builder();

        public override string ToString() => Text;

        /// <summary>Configures (BeginConfig ... EndConfig) and builds text drawables.</summary>
        public sealed class Builder : Java.Lang.Object
        {
            internal int FontSizeValue { get; private set; } = -1;

            public Builder BeginConfig() => this;

            public Builder FontSize(int size)
            {
                FontSizeValue = size;
                return this;
            }

            public Builder EndConfig() => this;

            public TextDrawable BuildRound(string text, int color) => new TextDrawable(this, text, color, "round");

            public TextDrawable BuildRect(string text, int color) => new TextDrawable(this, text, color, "rect");
        }
    }
}
