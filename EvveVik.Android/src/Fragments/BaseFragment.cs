/*
 * Base class for the app's fragments. On creation it picks up the shared UserDetails.Instance. It
 * gives subclasses helpers to check connectivity, convert pixels and navigate inside the host
 * activity's container view through its support fragment manager.
 */
using Android.OS;
using AndroidX.Fragment.App;
using EvveVik.Android.Common;

namespace EvveVik.Android.Fragments
{
    public class BaseFragment : Fragment
    {
        public UserDetails UserDetails { get; set; }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            UserDetails = UserDetails.Instance;
        }

        public bool IsInternetAvailable()
        {
            if (Utils.IsConnected(RequireActivity()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Divides by the screen density and truncates, so 301 px at density 2.0 gives 150.
        /// </summary>
        public int ConvertPixelsToDp(float pixelValue)
        {
            return (int)(pixelValue / Resources.DisplayMetrics.Density);
        }

        /// <summary>
        /// Adds the fragment on top of the current one instead of replacing it. The back-stack
        /// entry lets PopCurrentFragment undo the step.
        /// </summary>
        public void GotoNextFragment(Fragment fragment)
        {
            RequireActivity().SupportFragmentManager.BeginTransaction().Add(Resource.Id.container, fragment).AddToBackStack(null).Commit();
        }

        public void GotoNextReplaceFragment(Fragment fragment)
        {
            RequireActivity().SupportFragmentManager.BeginTransaction().Replace(Resource.Id.container, fragment).AddToBackStack(null).Commit();
        }

        public void PopCurrentFragment()
        {
            RequireActivity().SupportFragmentManager.PopBackStack();
        }
    }
}
