// Stand-in for AndroidX.Fragment.App.DialogFragment: a fragment shown in a dialog on top of the screen (phone stand-in).
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class DialogFragment : Fragment
    {
        bool dismissed;

        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog { get; private set; }
        public virtual int Theme => 0;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext(), Theme);

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!dismissed)
                DismissInternal();
        }

        public virtual void OnCancel(IDialogInterface dialog) { }

        public void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public int Show(FragmentTransaction transaction, string tag)
        {
            dismissed = false;
            transaction.Add(this, tag);
            return transaction.Commit();
        }

        public void Dismiss() => DismissInternal();

        void DismissInternal()
        {
            if (dismissed)
                return;
            dismissed = true;
            if (Dialog != null && Dialog.IsShowing)
                Dialog.Dismiss();
            if (FragmentManager != null && IsAdded)
                FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        internal override void CreateView()
        {
            var dialog = OnCreateDialog(null);
            if (dialog != null)
            {
                Dialog = dialog;
                dialog.DismissEvent += (s, e) => OnDismiss(dialog);
                dialog.CancelEvent += (s, e) => OnCancel(dialog);
            }
            base.CreateView();
        }

        internal override void PlaceViewWithoutContainer(View view)
        {
            Dialog?.SetContentView(view);
        }

        internal override void MoveUpTo(int target)
        {
            bool wasStarted = State >= Started;
            base.MoveUpTo(target);
            if (!wasStarted && State >= Started && Dialog != null && !dismissed)
                Dialog.Show();
        }

        internal override void MoveDownTo(int target)
        {
            if (State >= Started && target < Started && Dialog != null && Dialog.IsShowing)
                Dialog.Hide();
            base.MoveDownTo(target);
        }

        internal override void DestroyView()
        {
            var dialog = Dialog;
            Dialog = null;
            if (dialog != null && dialog.IsShowing)
            {
                dismissed = true;
                dialog.Dismiss();
            }
            base.DestroyView();
        }
    }
}
