// Stand-in for AndroidX.AppCompat.App.AlertDialog: the AppCompat alert dialog, shown on the screen like the platform one (phone stand-in).
using Android.Content;

namespace AndroidX.AppCompat.App
{
    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        public new class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly int themeResId;
            bool cancelable = true;
            Android.Views.View view;

            public Builder(Context context) : this(context, 0) { }
            public Builder(Context context, int themeResId) { this.context = context; this.themeResId = themeResId; }

            public Builder SetView(Android.Views.View value) { view = value; return this; }
            public Builder SetCancelable(bool value) { cancelable = value; return this; }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context, themeResId);
                dialog.SetCancelable(cancelable);
                if (view != null)
                    dialog.SetView(view);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
