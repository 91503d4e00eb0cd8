/*
 * Moves a view inside a RelativeLayout by writing a fixed left margin on each animation frame.
 */
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using System;

namespace EvveVik.Android.Classes
{
    class RightToLeftAnimation : Animation
    {
        private readonly View _viewToTransform;
        private readonly int _toRight;
        public RightToLeftAnimation(View viewToTransform, int toRight)
        {
            _viewToTransform = viewToTransform;
            _toRight = toRight;
        }
        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            try
            {
                RelativeLayout.LayoutParams parameters = (RelativeLayout.LayoutParams)_viewToTransform.LayoutParameters;
                // The margin does not scale with interpolated time, so with toRight 200 every
                // frame, at 0.1 or at 1.0, writes 200; params of another type make the cast throw,
                // which is caught and printed.
                parameters.LeftMargin = _toRight;
                _viewToTransform.LayoutParameters = parameters;
            }
            catch (Exception)
            {
                System.Console.WriteLine("The transformation cannot be found");
            }
        }
    }
}
