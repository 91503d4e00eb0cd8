/*
 * Loads and shows demographic details for one staff member in a list with pull-to-refresh.
 * OnViewCreated gets a view model scoped to this fragment, opens the "APSharedPreference" store,
 * reads staffId, and finds the views. It then checks the "database" right: without it, everything
 * except a no-rights panel is hidden and refresh is disabled; with it, SetListAdapter starts the
 * fetch without being awaited. The fetch sends the school code, user GUID and staff id to the view
 * model. On success with both a name and demographics, it turns them into rows for a nested
 * adapter. A settings activity opened from the icon triggers a reload when it returns an update
 * flag.
 */
using System.Collections.Generic;
using EvveVik.Android.Activities;
using EvveVik.Android.Activities.StudentSettings;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;

namespace EvveVik.Android.Fragments
{
    public class StaffDemographicsFragment : BaseFragment
    {
        /// <summary>
        /// Request code matched in OnActivityResult when the settings activity returns.
        /// </summary>
        public const int REQUEST_SETTING = 1071;
        public const string UPDATE_REQUIRE = "updateRequire";
        RecyclerView recyclerView;
        int staffId;
        global::Android.Widget.LinearLayout NoData;
        global::Android.Widget.LinearLayout Progress;
        StaffDemoGraphicsViewModel ViewModel;
        global::Android.Content.ISharedPreferences prefs;
        SwipeRefreshLayout swipeRefreshLayout;        

        /// <summary>
        /// Only "staffId" is read back by GetArgument; the name and AP id are stored but not read
        /// in this fragment.
        /// </summary>
        public static StaffDemographicsFragment NewInstance(string name, string APId, int id)
        {
            var frag = new StaffDemographicsFragment();

            var bundle = new global::Android.OS.Bundle();
            bundle.PutString("studentName", name);
            bundle.PutString("staffAPId", APId);
            bundle.PutInt("staffId", id);
            frag.Arguments = bundle;
            return frag;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.staffDemographics, container, false);

            return view;
        }

        public override void OnViewCreated(View view, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The provider is scoped to this fragment, so it returns the same view model instance
            // while the fragment lives; the AndroidViewModelFactory builds it with the
            // Application.
            ViewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(RequireActivity().Application))
                .Get(Java.Lang.Class.FromType(typeof(StaffDemoGraphicsViewModel))) as StaffDemoGraphicsViewModel;
            prefs = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", global::Android.Content.FileCreationMode.Private);

            GetArgument();
            InitView(view);
            // Must follow InitView, because it uses the NoData, Progress, recyclerView and
            // swipeRefreshLayout fields set there.
            CheckForRights(view);
        }

        private void CheckForRights(View fragmenView)
        {
            bool hasRights = UserDetails.HasRights("database");
            Utils.LogDebug("TAG", hasRights.ToString() ?? "");
            if (!hasRights)
            {
                fragmenView.FindViewById<global::Android.Widget.ImageView>(Resource.Id.noTabVisibility).Visibility = ViewStates.Gone;
                NoData.Visibility = ViewStates.Gone;
                Progress.Visibility = ViewStates.Gone;
                recyclerView.Visibility = ViewStates.Gone;
                fragmenView.FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.ll_noRightsView).Visibility = ViewStates.Visible;
                swipeRefreshLayout.Enabled = false; return;
            }
            _ = SetListAdapter();
        }

        private async System.Threading.Tasks.Task SetListAdapter()
        {
            // During a swipe refresh its own spinner is already showing, so the centered progress
            // bar appears only for other loads.
            if (!swipeRefreshLayout.Refreshing)
                Progress.Visibility = ViewStates.Visible;
            // Missing preferences default to empty strings and are sent as they are.
            var response = await ViewModel.GetStaffDemographics(prefs.GetString("schoolCode", ""),
                prefs.GetString("UserGuID", ""), staffId);
         
            if (response.IsResponseSuccess)
            {
                Progress.Visibility = ViewStates.Gone;
                swipeRefreshLayout.Refreshing = false;
                // A successful response without a name or without a demographics list is treated
                // as no data.
                if (response.Response.Name != null && response.Response.Demographics != null)
                {
                    NoData.Visibility = ViewStates.Gone;
                    recyclerView.Visibility = ViewStates.Visible;
                    ProgresResponse(response.Response.Demographics);
                }
                else NoData.Visibility = ViewStates.Visible;
            }
            else if(response.IsUnauthorized)
            {
                swipeRefreshLayout.Refreshing = false;
                Progress.Visibility = ViewStates.Gone;
                Utils.UnAuthorizedAlert(RequireActivity());
            }
            else
            {
                swipeRefreshLayout.Refreshing = false;
                Progress.Visibility = ViewStates.Gone;
                // Retry runs SetListAdapter again with the same preferences and staffId.
                Utils.ShowErrorRetryPopup(RequireActivity(), () => SetListAdapter(), GetString(Resource.String.error_response));
            }
        }

        void ProgresResponse(List<DemographicDto> Demographics)
        {
            try
            {
                // The view model regroups the flat list into nested items for the adapter; any
                // exception here is only logged and leaves the list unchanged.
                var test = ViewModel.ProcessStaffDemoResponse(Demographics);

                recyclerView.SetAdapter(new DemographicsStudentNestedAdapter(Activity, test));
            }
            catch (System.Exception e)
            {
                Utils.LogDebug("TAG", "Error=" + e.Message);

            }

        }

        /// <summary>
        /// Without arguments, staffId stays 0.
        /// </summary>
        private void GetArgument()
        {
            if (Arguments != null)
            {
                staffId = Arguments.GetInt("staffId");
            }
        }

        void InitView(View view)
        {
            view.FindViewById<global::Android.Widget.ImageView>(Resource.Id.noTabVisibility).Click += Img_DemoSettings_Click;
            NoData = view.FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.ll_noDataView);
            NoData.Visibility = ViewStates.Gone;
            Progress = view.FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.llay_progressBar);
            Progress.Visibility = ViewStates.Gone;
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.rv_emergencyContact);
            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity);
            recyclerView.SetLayoutManager(layoutManager);
            recyclerView.SetBackgroundResource(Resource.Drawable.custom_fab_color_filled);

            // Adds a divider decoration between rows.
            ItemDecoreLine itemDecor = new ItemDecoreLine(RequireActivity(), 0);
            recyclerView.AddItemDecoration(itemDecor);

            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.themeColor);
            swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.whitecolor);
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        /// <summary>
        /// Hides the list and the no-data panel before reloading; every response branch in
        /// SetListAdapter clears Refreshing again.
        /// </summary>
        private void SwipeRefreshLayout_Refresh(object sender, System.EventArgs e)
        {
            swipeRefreshLayout.Refreshing = true;
            NoData.Visibility = ViewStates.Gone;
            recyclerView.Visibility = ViewStates.Gone;
            SetListAdapter();
        }

        private void Img_DemoSettings_Click(object sender, System.EventArgs e)
        {
            global::Android.Content.Intent intent = new global::Android.Content.Intent(Activity, typeof(StaffDemoGraphicsSettingActivity));
            StartActivityForResult(intent, REQUEST_SETTING);
        }

        /// <summary>
        /// Reloads whenever the extras contain "isUpdateRequire", whatever its value. This is the
        /// same key as DemographicsFragment.IS_UPDATE_REQUIRE.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, global::Android.Content.Intent data)
        {
            base.OnActivityResult(resultCode, resultCode, data);
            if (requestCode == REQUEST_SETTING && data != null && data.Extras != null)
            {
                if (data.Extras.ContainsKey("isUpdateRequire"))
                {
                    SetListAdapter();
                }

            }
        }
    }


}
