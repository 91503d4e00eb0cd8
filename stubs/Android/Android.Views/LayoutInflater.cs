// Stand-in for Android.Views.LayoutInflater and ViewTreeObserver (phone stand-in): layouts are read from Resources/layout.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        protected LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot) => StandIn.Inflater.Inflate(Context, resource, root, attachToRoot);
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> globalLayoutListeners = new List<IOnGlobalLayoutListener>();

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            globalLayoutListeners.Add(listener);
            // Laying out is immediate here: the listener hears of it on the next turn of the queue.
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => { if (globalLayoutListeners.Contains(listener)) listener.OnGlobalLayout(); });
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => globalLayoutListeners.Remove(listener);
        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener) => globalLayoutListeners.Remove(listener);

        public interface IOnGlobalLayoutListener : Android.Runtime.IJavaObject
        {
            void OnGlobalLayout();
        }
    }
}
