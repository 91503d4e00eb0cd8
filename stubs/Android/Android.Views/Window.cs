// Stand-in for Android.Views.Window, its flags and IWindowManager (phone stand-in): the frame that holds an activity's or a dialog's views.
using System;
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { None = 0, DimBehind = 2, NotFocusable = 8, NotTouchable = 16, KeepScreenOn = 128, Fullscreen = 1024, Secure = 8192, TranslucentStatus = 67108864, DrawsSystemBarBackgrounds = int.MinValue }

    [Flags]
    public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, AdjustResize = 16, AdjustPan = 32 }

    public class Window : Java.Lang.Object
    {
        /// <summary>The id of the frame that holds the content (android.R.id.content).</summary>
        public const int ContentId = 16908290;

        public Window(Context context)
        {
            Context = context;
            DecorView = new FrameLayout(context) { Id = ContentId };
            DecorView.DispatchAttached(true);
        }

        public Context Context { get; }
        /// <summary>The frame that holds the content view.</summary>
        public FrameLayout DecorView { get; }

        public View CurrentFocus => FindFocus(DecorView);

        public void SetContentView(View view)
        {
            DecorView.RemoveAllViews();
            if (view != null) DecorView.AddView(view, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public void SetContentView(int layoutResID)
        {
            DecorView.RemoveAllViews();
            StandIn.Inflater.Inflate(Context, layoutResID, DecorView, true);
        }

        public T FindViewById<T>(int id) where T : View => DecorView.FindViewById<T>(id);
        public View FindViewById(int id) => DecorView.FindViewById(id);
        /// <summary>
        /// Flags, status bar color, background and gravity are ignored here; on Android they change
        /// the window.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags) { }
        public void ClearFlags(WindowManagerFlags flags) { }
        public void SetStatusBarColor(Android.Graphics.Color color) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) { }
        public void SetLayout(int width, int height) { DecorView.LayoutParameters = new ViewGroup.LayoutParams(width, height); }
        public void SetGravity(GravityFlags gravity) { }

        internal static View FindFocus(View v)
        {
            if (v.HasFocus) return v;
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                {
                    var f = FindFocus(g.GetChildAt(i));
                    if (f != null) return f;
                }
            return null;
        }
    }

    public interface IWindowManager : IViewManager, IJavaObject
    {
    }

    /// <summary>What Context.GetSystemService(WindowService) hands out.</summary>
    public class WindowManager : Java.Lang.Object, IWindowManager
    {
        /// <summary>
        /// Adding or removing does nothing here, unlike Android, which shows or removes a window.
        /// </summary>
        public void AddView(View view, ViewGroup.LayoutParams @params) { }
        public void RemoveView(View view) { }
        public void UpdateViewLayout(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; }
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17, Top = 48, Bottom = 80,
        FillHorizontal = 7, FillVertical = 112, Fill = 119, Start = 8388611, End = 8388613,
    }
}
