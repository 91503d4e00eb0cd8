// Stand-in for Android.Widget.TextView, EditText and Button (phone stand-in): text, hint and the typing events.
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        private string text = string.Empty;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public enum BufferType { Normal, Spannable, Editable }

        public string Text
        {
            get => text;
            set => ChangeText(value);
        }

        public ICharSequence TextFormatted
        {
            get => new Java.Lang.String(text);
            set => ChangeText(value?.ToString());
        }

        public string Hint { get; set; }
        /// <summary>The lines of the text on a phone-wide line of about 40 characters, with no line limit.</summary>
        public Layout Layout => new Layout(text, 0, 40);
        public Android.Graphics.Typeface Typeface { get; set; }
        public InputTypes InputType { get; set; }
        public ImeAction ImeOptions { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public int Length() => text.Length;
        public void SetText(string value) => ChangeText(value);
        public void SetText(ICharSequence value, BufferType type) => ChangeText(value?.ToString());
        public void SetText(int resid) => ChangeText(Context.GetString(resid));
        public void Append(string value) => ChangeText(text + value);
        /// <summary>
        /// This stub ignores the color; Android repaints the text.
        /// </summary>
        public void SetTextColor(Android.Graphics.Color color) { }
        /// <summary>
        /// Unlike Android, this also writes the height into the layout params, and creates
        /// match-parent ones if none are set.
        /// </summary>
        public void SetHeight(int pixels) { LayoutParameters ??= new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, pixels); LayoutParameters.Height = pixels; SetMinHeight(pixels); SetMaxHeight(pixels); }

        /// <summary>The height bounds, each in pixels or in lines (the other reads -1), as the phone keeps them.</summary>
        public int MinHeight { get; private set; } = -1;
        public int MinLines { get; private set; }
        public int MaxHeight { get; private set; } = -1;
        public int MaxLines { get; private set; } = int.MaxValue;
        public void SetMinHeight(int pixels) { MinHeight = pixels; MinLines = -1; }
        public void SetMinLines(int lines) { MinLines = lines; MinHeight = -1; }
        public void SetMaxHeight(int pixels) { MaxHeight = pixels; MaxLines = -1; }
        public void SetMaxLines(int lines) { MaxLines = lines; MaxHeight = -1; }
        /// <summary>
        /// This stub sets no drawables.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom)
        {
        }

        /// <summary>Sets the text and raises the text events, as typing or the app's own set would.</summary>
        private void ChangeText(string value)
        {
            value ??= string.Empty;
            string old = text;
            text = value;
            TextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(value), 0, old.Length, value.Length));
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new SpannableStringBuilder(value)));
        }

        /// <summary>The keyboard's action key (done, search, go...) on this view.</summary>
        public bool OnEditorAction(ImeAction actionCode)
        {
            if (EditorAction == null) return false;
            var e = new EditorActionEventArgs(true, actionCode, null);
            EditorAction(this, e);
            return e.Handled;
        }

        public void SetSelection(int index) { }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Clickable = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
