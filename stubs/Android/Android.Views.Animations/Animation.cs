// Stand-in for Android.Views.Animations (phone stand-in): an animation runs to its end at once.
using System;
using Android.Content;

namespace Android.Views.Animations
{
    public class Transformation : Java.Lang.Object
    {
        public float Alpha { get; set; } = 1f;
    }

    public class Animation : Java.Lang.Object
    {
        public Animation() { }
        public Animation(Context context, Android.Util.IAttributeSet attrs) { }

        public long Duration { get; set; }
        public bool FillAfter { get; set; }

        public void Reset() { }

        /// <summary>Runs the animation to its end state on the view.</summary>
        internal void RunToEnd() => ApplyTransformation(1f, new Transformation());

        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }
    }

    public static class AnimationUtils
    {
        /// <summary>Animations are ids only here: a blank animation that does nothing.</summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}
