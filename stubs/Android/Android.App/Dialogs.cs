// Stand-in for Android.App.Dialog, AlertDialog (+ Builder) and DatePickerDialog (phone stand-in): shown on the phone's screen on top of the activity.
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) : this(context, 0) { }
        /// <summary>
        /// The theme id is ignored in this stub; Android wraps the dialog's context in that theme.
        /// </summary>
        public Dialog(Context context, int themeResId) { Context = context; Window = new Window(context); }
        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        public Window Window { get; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        public void SetCancelable(bool flag) { Cancelable = flag; }
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            OnShowing();
            StandIn.Overlays.Add(this);
        }

        /// <summary>Builds the dialog's content just before it first shows (AlertDialog: title, message, view).</summary>
        protected virtual void OnShowing() { }

        /// <summary>
        /// IsShowing turns false, so a later Dismiss returns early with no DismissEvent; on
        /// Android, dismiss after hide still dismisses.
        /// </summary>
        public void Hide() { IsShowing = false; StandIn.Overlays.Remove(this); }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            Hide();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>The back key while the dialog is on top: a cancelable dialog is cancelled.</summary>
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }
    }

    public class AlertDialog : Dialog
    {
        private readonly EventHandler<DialogClickEventArgs>[] handlers = new EventHandler<DialogClickEventArgs>[3];
        private readonly string[] buttonTexts = new string[3];

        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        public string Title { get; private set; }
        public string Message { get; private set; }
        public View View { get; private set; }

        public void SetTitle(string title) { Title = title; }
        public void SetTitle(int titleId) { Title = Context.GetString(titleId); }
        public void SetMessage(string message) { Message = message; }
        public void SetView(View view) { View = view; if (IsShowing) Window.SetContentView(view); }
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Positive, text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Negative, text, handler);
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            int slot = -whichButton - 1;
            buttonTexts[slot] = text;
            handlers[slot] = handler;
        }

        /// <summary>The text of a button (positive, negative or neutral), null when the dialog has none.</summary>
        public string ButtonText(DialogButtonType which) => buttonTexts[-(int)which - 1];

        protected override void OnShowing() { if (View != null) Window.SetContentView(View); }

        /// <summary>A tap on one of the dialog's buttons: runs its handler, then the dialog closes.</summary>
        public bool PressButton(DialogButtonType which)
        {
            int slot = -(int)which - 1;
            if (buttonTexts[slot] == null) return false;
            handlers[slot]?.Invoke(this, new DialogClickEventArgs((int)which));
            Dismiss();
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context context;
            private readonly int themeResId;
            private string title, message;
            private View view;
            private bool cancelable = true;

            public Builder(Context context) : this(context, 0) { }
            public Builder(Context context, int themeResId) { this.context = context; this.themeResId = themeResId; }

            public Builder SetTitle(string value) { title = value; return this; }
            public Builder SetMessage(string value) { message = value; return this; }
            public Builder SetView(View value) { view = value; return this; }
            public Builder SetCancelable(bool value) { cancelable = value; return this; }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context, themeResId) { Title = title, Message = message, View = view };
                dialog.SetCancelable(cancelable);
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

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class DatePickerDialog : AlertDialog
    {
        private readonly IOnDateSetListener listener;

        public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context, themeResId)
        {
            this.listener = listener;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, month, dayOfMonth);
            SetButton((int)DialogButtonType.Positive, "OK", (s, e) => this.listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : this(context, 0, listener, year, month, dayOfMonth) { }

        public DatePicker DatePicker { get; }

        /// <summary>The user picks a date in the open picker (month 1-12) and confirms it.</summary>
        public void PickDate(DateTime date)
        {
            DatePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
            PressButton(DialogButtonType.Positive);
        }

        public interface IOnDateSetListener : IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }
}
