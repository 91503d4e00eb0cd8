/*
 * Animates a view inside a RelativeLayout by growing its top margin from zero toward a target as
 * the animation progresses.
 */
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using System;

namespace EvveVik.Android.Classes
{
    public class ViewTopMargingAnimation : Animation
    {
        private readonly View _viewToTransform;
        private readonly int _topMargin;
        public ViewTopMargingAnimation(View viewToTransform, int topMargin)
        {
            _viewToTransform = viewToTransform;
            _topMargin = topMargin;
        }
        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            try
            {
                RelativeLayout.LayoutParams parameters = (RelativeLayout.LayoutParams)_viewToTransform.LayoutParameters;
                // The top margin is the target times interpolated time, truncated: 200 at time
                // 0.25 gives 50. Errors, such as params of another layout type, are logged and
                // that frame is skipped.
                parameters.TopMargin = (int)(_topMargin * interpolatedTime);
                _viewToTransform.LayoutParameters = parameters;
            }
            catch (Exception ex)
            {
                Common.Utils.LogException_NonActivity(ex);
            }
        }
    }
}
