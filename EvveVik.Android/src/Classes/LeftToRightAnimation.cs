/*
 * Animates a view inside a RelativeLayout by growing its left margin from zero to a target value
 * as the animation runs.
 */
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using System;

namespace EvveVik.Android.Classes
{
    class LeftToRightAnimation : Animation
    {
        private readonly View _viewToTransform;
        private readonly int _toLeft;
        public LeftToRightAnimation(View viewToTransform, int toLeft)
        {
            _viewToTransform = viewToTransform;
            _toLeft = toLeft;
        }
        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            try
            {
                RelativeLayout.LayoutParams parameters = (RelativeLayout.LayoutParams)_viewToTransform.LayoutParameters;
                // The margin scales linearly with interpolated time: with toLeft 300 and time 0.5
                // it is 150, reaching 300 at 1.0. Layout params of another type make the cast
                // throw, which is caught and printed.
                parameters.LeftMargin = (int)(_toLeft * interpolatedTime);
                _viewToTransform.LayoutParameters = parameters;
            }
            catch (Exception)
            {
                System.Console.WriteLine("The transformation cannot be found");
            }
        }
    }
}
