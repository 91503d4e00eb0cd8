/*
 * Sets a view's left margin to a fixed value on each animation frame. ApplyTransformation writes
 * _toRight as LeftMargin without using interpolatedTime, so the view holds its target offset from
 * the first frame. Layout parameters other than RelativeLayout.LayoutParams make the cast throw,
 * so a message is printed and the margin stays unchanged.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;

namespace EvveVik.Android.Classes
{
    class right_to_left_animation : Animation
    {
        private View _viewToTransform;
        private int _toRight;
        public right_to_left_animation(View viewToTransform, int toRight)
        {
            _viewToTransform = viewToTransform;
            _toRight = toRight;
        }
        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            try
            {
                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)_viewToTransform.LayoutParameters;
                layoutParams.LeftMargin = _toRight;
                _viewToTransform.LayoutParameters = layoutParams;
            }catch (Exception)
            {
                System.Console.WriteLine("The transformation cannot be found");
            }
        }
    }
}
