// Stand-in for Android.Views.View (phone stand-in): keeps the view's state and raises its events.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public interface IViewParent { }

    public class View : Java.Lang.Object
    {
        private ViewStates visibility = ViewStates.Visible;
        private Dictionary<int, Java.Lang.Object> keyedTags;
        private IOnClickListener clickListener;
        private IOnTouchListener touchListener;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; internal set; }
        public virtual int Id { get; set; }
        public virtual ViewStates Visibility { get => visibility; set => visibility = value; }
        public Java.Lang.Object Tag { get; set; }
        public virtual bool Enabled { get; set; } = true;
        /// <summary>Whether a tap stops at this view (set by adding a click handler; buttons are clickable from the start).</summary>
        public bool Clickable { get; set; }
        public bool Focusable { get; set; } = true;
        public bool FocusableInTouchMode { get; set; }
        public bool Selected { get; set; }
        public bool HasFocus { get; private set; }
        public float Alpha { get; set; } = 1f;
        public float Rotation { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        internal View RootView { get { var v = this; while (v.Parent is View p) v = p; return v; } }
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public bool NestedScrollingEnabled { get; set; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public bool IsShown
        {
            // A view outside any window counts as shown here; Android says false then.
            get
            {
                for (View v = this; v != null; v = v.Parent as View)
                    if (v.Visibility != ViewStates.Visible) return false;
                return true;
            }
        }

        private EventHandler click;
        private EventHandler<LongClickEventArgs> longClick;

        public event EventHandler Click { add { click += value; Clickable = true; } remove { click -= value; } }
        public event EventHandler<LongClickEventArgs> LongClick { add { longClick += value; } remove { longClick -= value; } }
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetTag(int key, Java.Lang.Object tag) { (keyedTags ??= new Dictionary<int, Java.Lang.Object>())[key] = tag; }
        public Java.Lang.Object GetTag(int key) => keyedTags != null && keyedTags.TryGetValue(key, out var t) ? t : null;

        public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;
        public View FindViewById(int id) => FindViewTraversal(id);
        /// <summary>
        /// 0 means no id here (Android uses -1), so it never matches.
        /// </summary>
        protected internal virtual View FindViewTraversal(int id) => id != 0 && Id == id ? this : null;

        public void SetOnClickListener(IOnClickListener l) { clickListener = l; if (l != null) Clickable = true; }
        public void SetOnTouchListener(IOnTouchListener l) { touchListener = l; }

        public bool HasOnClickListeners => click != null || clickListener != null;
        public bool HasOnLongClickListeners => longClick != null;
        public bool HasOnTouchListeners => touchListener != null;

        /// <summary>True when a tap stops at this view (the phone then clicks it).</summary>
        protected internal virtual bool TakesTap => Clickable;

        /// <summary>A tap on this view: the app's Click handlers and click listener.</summary>
        public virtual bool PerformClick()
        {
            bool handled = false;
            if (click != null) { click(this, EventArgs.Empty); handled = true; }
            if (clickListener != null) { clickListener.OnClick(this); handled = true; }
            return handled;
        }

        /// <summary>A long tap on this view.</summary>
        public virtual bool PerformLongClick()
        {
            bool handled = false;
            if (longClick != null) { var e = new LongClickEventArgs(true); longClick(this, e); handled = e.Handled; }
            return handled;
        }

        /// <summary>Hands a touch to the app's touch listener.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e) => touchListener != null && touchListener.OnTouch(this, e);

        /// <summary>
        /// Always succeeds here; Android refuses views not focusable, visible and enabled.
        /// </summary>
        public bool RequestFocus()
        {
            if (!HasFocus) Window.FindFocus(RootView)?.SetFocus(false);
            SetFocus(true);
            return true;
        }
        public void ClearFocus() { SetFocus(false); }
        internal void SetFocus(bool focus)
        {
            if (HasFocus == focus) return;
            HasFocus = focus;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(focus));
        }

        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetMinimumWidth(int w) { }
        public virtual void SetBackgroundResource(int resid) { }
        public virtual void SetBackgroundColor(Android.Graphics.Color color) { BackgroundColor = color; }
        public Android.Graphics.Color? BackgroundColor { get; private set; }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { Background = d; }

        public bool Post(Action action) => new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(action);
        public bool Post(Java.Lang.IRunnable action) => new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(action);
        public bool PostDelayed(Action action, long delayMillis) => new Android.OS.Handler(Android.OS.Looper.MainLooper).PostDelayed(action, delayMillis);
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) => new Android.OS.Handler(Android.OS.Looper.MainLooper).PostDelayed(action, delayMillis);

        public ViewTreeObserver ViewTreeObserver => viewTreeObserver ??= new ViewTreeObserver();
        private ViewTreeObserver viewTreeObserver;
        public Android.Views.Animations.Animation Animation { get; private set; }
        public void StartAnimation(Android.Views.Animations.Animation animation) { Animation = animation; animation?.RunToEnd(); }
        public void ClearAnimation() { Animation = null; }
        /// <summary>
        /// Always null, even when attached; Android gives the window's token then.
        /// </summary>
        public Android.OS.IBinder WindowToken => null;
        public void GetDrawingRect(Android.Graphics.Rect outRect) { outRect.Set(0, 0, Width, Height); }

        public bool IsAttachedToWindow { get; private set; }

        protected virtual void OnAttachedToWindow() { }

        /// <summary>The view (and its children) joins or leaves a window's view tree.</summary>
        internal void DispatchAttached(bool attached)
        {
            if (IsAttachedToWindow == attached) return;
            IsAttachedToWindow = attached;
            // Leaving calls no hook here; Android calls OnDetachedFromWindow then.
            if (attached) OnAttachedToWindow();
            if (this is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++) g.GetChildAt(i).DispatchAttached(attached);
        }

        public void Layout(int l, int t, int r, int b) { Left = l; Top = t; Right = r; Bottom = b; }
        /// <summary>Whether the content can scroll further that way; plain views hold no scrolled content.</summary>
        public virtual bool CanScrollHorizontally(int direction) => false;
        public virtual bool CanScrollVertically(int direction) => false;

        public void PostInvalidate() { }
        public void RequestLayout() { }

        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public interface IOnTouchListener : IJavaObject { bool OnTouch(View v, MotionEvent e); }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
    }
}
