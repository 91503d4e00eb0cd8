/*
 * Base for main-tab fragments whose header shows the current school and opens a school picker in a
 * child container. A subclass calls InitSchoolSelectionViews with its inflated view to bind the
 * header, and tapping the header opens the picker unless district mode is on. While the picker is
 * open, the header row and the host activity's bottom view are hidden. OnTouchEventHandle brings
 * both back and collapses the container.
 */
using System;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments;
using EvveVik.Entity;
using AndroidX.Core.Content;

namespace EvveVik.Android.Fragments
{
    public class MainTabBaseFragment : BaseFragment
    {
        public LinearLayout fragmentMainLayout;
        public TextView schoolName;
        public LinearLayout llSchoolName;
        public AndroidX.Fragment.App.FragmentContainerView schoolSelectionContainer;

        /// <summary>
        /// Passed to SchoolSelectionFragment each time the picker opens, so it must be set before
        /// the header is tapped.
        /// </summary>
        public NotifyPermissionResponse notifyPermissionResponse;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Must run before any header tap or touch handling, since it assigns the views those
        /// handlers use.
        /// </summary>
        public void InitSchoolSelectionViews(View FragmentView)
        {

            schoolName = FragmentView.FindViewById<TextView>(Resource.Id.school_name);
            schoolSelectionContainer = FragmentView.FindViewById<AndroidX.Fragment.App.FragmentContainerView>(Resource.Id.school_selection_container);

            // In district mode the header reads "DISTRICT" with no arrow, and LlSchoolName_Click
            // ignores taps.
            if (NotifyMainFragment.DISTRIC_MODE_ON)
            {
                schoolName.Text = "DISTRICT";
                schoolName.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
            }
            else
            {
                schoolName.Text = UserDetails.GetSchoolName();
                schoolName.SetCompoundDrawablesWithIntrinsicBounds(null, null, ContextCompat.GetDrawable(RequireActivity(), Resource.Drawable.downarrow), null);
            }
            fragmentMainLayout = FragmentView.FindViewById<LinearLayout>(Resource.Id.layoutMain);
            llSchoolName = FragmentView.FindViewById<LinearLayout>(Resource.Id.ll_schoolname);
            llSchoolName.Click += LlSchoolName_Click;

        }

        /// <summary>
        /// The hidden header row signals an open picker; a touch then restores the header and
        /// bottom view and collapses the container. It returns true in every case.
        /// </summary>
        public bool OnTouchEventHandle(View v, MotionEvent e)
        {
            if (llSchoolName.Visibility == ViewStates.Gone)
            {
                llSchoolName.Visibility = ViewStates.Visible;
                ((HomeActivity)RequireActivity()).HideShowBottomView(ViewStates.Visible);

                ExpandFragment();
            }

            return true;
        }

        private void ExpandFragment()
        {
            // A height of 0 hides the picker without removing the child fragment.
            schoolSelectionContainer.LayoutParameters.Height = 0;
        }


        private void LlSchoolName_Click(object sender, EventArgs e)
        {

            if (!NotifyMainFragment.DISTRIC_MODE_ON)
            {
                llSchoolName.Visibility = ViewStates.Gone;
                ((HomeActivity)RequireActivity()).HideShowBottomView(ViewStates.Gone);


                // Gives the picker 60% of the device height; for example 2000 pixels gives 1200.
                schoolSelectionContainer.LayoutParameters.Height = Convert.ToInt32(Reusables.DeviceHeightPixal * 0.6);
                // Replace, rather than add, keeps a single picker in the container across repeated
                // opens.
                ChildFragmentManager.BeginTransaction().Replace(Resource.Id.school_selection_container, SchoolSelectionFragment.NewInstance(notifyPermissionResponse)).Commit();

            }
        }
    }
}
