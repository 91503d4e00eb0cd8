/*
 * Fragment that only inflates the fragmentTemp layout. NewInstance attaches an empty arguments
 * bundle, and OnCreate does nothing beyond calling the base method.
 */
using EvveVik.Android.Adapters;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Tabs;

namespace EvveVik.Android.Fragments
{
    public class TempFragment : BaseFragment
    {
        

        public static TempFragment NewInstance( )
        {
            var frag = new TempFragment();
            // The bundle stays empty, so Arguments is non-null but holds no keys.
            var bundle = new Bundle();
        
            frag.Arguments = bundle;
            return frag;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragmentTemp, container, false);
            return view;
        }
    }
}
