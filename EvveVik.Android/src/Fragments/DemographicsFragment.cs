/*
 * Shows a two-tab pager of student details and contacts for one student, built from the student id
 * in the fragment's arguments. OnCreateView first inflates the layout and builds the tab titles.
 * It then reads the id, wires the settings icon, and only then checks the "database" right.
 * Without that right, the pager, tabs and settings icon are hidden, a no-rights panel is shown,
 * and no adapter is created. The settings icon opens a settings activity for a result, and a
 * returned update flag is passed on to the pager adapter.
 */
using System.Collections.Generic;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;

namespace EvveVik.Android.Fragments
{
    public class DemographicsFragment : BaseFragment
    {
        /// <summary>
        /// Bundle keys and the request code used by callers and by the settings activity;
        /// IS_UPDATE_REQUIRE is the extra read back when that activity returns.
        /// </summary>
        public const string STUDENTID = "studentid";
        public const string STUDENTAPID = "studentapid";
        public const string STUDENT_INITIAL = "studentInitial";
        public const string STUDENT_NAME = "studentName";
        public const int ACTIVITYRESULT = 1000;
        public const string IS_UPDATE_REQUIRE = "isUpdateRequire";

        int studentId;
        List<string> tabItems;
        DemographicsPagerAdapter adapter;
        /// <summary>
        /// Stores the id, name, initial and AP id in the arguments bundle, but GetArguments only
        /// reads the id back.
        /// </summary>
        public static DemographicsFragment NewInstance(int studentId, string studentApId, string name, string initial)
        {
            var frag = new DemographicsFragment();
            var bundle = new global::Android.OS.Bundle();
            bundle.PutInt(STUDENTID, studentId);
            bundle.PutString(STUDENT_NAME, name);
            bundle.PutString(STUDENT_INITIAL, initial);
            bundle.PutString(STUDENTAPID, studentApId);
            frag.Arguments = bundle;
            return frag;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.tabLayoutWithSetting, container, false);
            // Titles go in student-then-contacts order; the adapter receives this list together
            // with the student id.
            tabItems = new List<string>();
            tabItems.Add(Resources.GetString(Resource.String.demo_tab_student));
            tabItems.Add(Resources.GetString(Resource.String.demo_tab_contacts));
            // Must run before CheckForRights, because InitTabViews passes studentId to the
            // adapter.
            GetArguments();
            InitViews(view);
            CheckForRights(view);
            return view;
        }
        private void CheckForRights(View fragmenView)
        {
            bool hasRights = UserDetails.HasRights("database");
            Utils.LogDebug("TAG", hasRights.ToString() ?? "");
            if (!hasRights)
            {
                fragmenView.FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.ll_noRightsView).Visibility = ViewStates.Visible;
                fragmenView.FindViewById<ViewPager>(Resource.Id.viewpager_container).Visibility = ViewStates.Gone;
                fragmenView.FindViewById<global::Android.Widget.ImageView>(Resource.Id.noTabVisibility).Visibility = ViewStates.Gone;
                fragmenView.FindViewById<TabLayout>(Resource.Id.sliding_tabs).Visibility = ViewStates.Gone;
                return;
            }
            InitTabViews(fragmenView);

        }
        private void InitTabViews(View view)
        {
            TabLayout tabs = view.FindViewById<TabLayout>(Resource.Id.sliding_tabs);
            ViewPager viewPager = view.FindViewById<ViewPager>(Resource.Id.viewpager_container);
            // A null ripple color removes the touch ripple on the tabs.
            tabs.TabRippleColor = null;
            // With two pages and a limit of 2, both pages stay alive once created, so switching
            // tabs does not rebuild them.
            viewPager.OffscreenPageLimit = 2;
            adapter = new DemographicsPagerAdapter(tabItems, studentId, ChildFragmentManager);
            viewPager.Adapter = adapter;
            // Creates one tab per adapter page and keeps tab selection and pager position in step.
            tabs.SetupWithViewPager(viewPager);
        }
        private void GetArguments()
        {
            // Without arguments, studentId stays 0.
            if (Arguments != null)
            {
                studentId = Arguments.GetInt(STUDENTID);
            }
        }
        void InitViews(View view)
        {
            view.FindViewById<global::Android.Widget.ImageView>(Resource.Id.noTabVisibility).Click += Img_DemoSettings_Click;
        }

        private void Img_DemoSettings_Click(object sender, System.EventArgs e)
        {
            Intent intent = new Intent(Activity, typeof(DemographicsSettingsActivity));
            StartActivityForResult(intent, ACTIVITYRESULT);
        }

        /// <summary>
        /// Acts only on ACTIVITYRESULT results whose extras contain the key. The flag's value goes
        /// to the adapter as it is, so a false flag still reaches UpdateFragment.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(resultCode, resultCode, data);
            if (requestCode == ACTIVITYRESULT && data != null && data.Extras != null)
            {
                if (data.Extras.ContainsKey(IS_UPDATE_REQUIRE))
                {
                    adapter.UpdateFragment( data.Extras.GetBoolean(IS_UPDATE_REQUIRE));
                }
                
            }
        }
    }
}
