// Stand-in for Google.Android.Material.AppBar.AppBarLayout: the collapsing bar at the top of a screen (phone stand-in).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.AppBar
{
    /// <summary>Keeps its offset listeners; the bar is laid out fully expanded, so nothing scrolls it.</summary>
    public class AppBarLayout : LinearLayout
    {
        readonly List<IOnOffsetChangedListener> listeners = new List<IOnOffsetChangedListener>();

        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AppBarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int TotalScrollRange => 0;

        public void AddOnOffsetChangedListener(IOnOffsetChangedListener listener) { if (!listeners.Contains(listener)) listeners.Add(listener); }

        public interface IOnOffsetChangedListener : IJavaObject
        {
            void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset);
        }
    }
}
