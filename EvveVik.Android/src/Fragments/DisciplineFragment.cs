/*
 * Shows a student's discipline screen: two pager tabs built from the student details, plus a popup
 * for picking infractions before adding an incident. NewInstance stores the student id, name,
 * initial and apId in the arguments bundle, and OnViewCreated reads them back, wires the views,
 * then shows or hides content based on the "discipline" rights. The infraction list is fetched
 * into the fragment-scoped DisciplineViewModel and reused by the popup, where one to five items
 * are picked before AddIncidentActivity starts. Results from the settings screen (request 1004) or
 * the add screen come back through OnActivityResult, which asks the pager adapter to refresh its
 * pages.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using System.Collections.Generic;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.ViewModels;
using EvveVik.Android.Common;
using Java.Lang;
using AndroidX.Fragment.App;
using Android.Content;
using EvveVik.Entity;
using EvveVik.Android.Activities;
using AndroidX.ViewPager.Widget;
using System.Linq;
using Google.Android.Material.Tabs;

namespace EvveVik.Android.Fragments
{
    public class DisciplineFragment : BaseFragment
    {
        #region Variables

        //Constants
        public const int ADD_NEW_INCIDENT_REQUEST = 1061;
        public const int INCIDENT_SETTING_REQUEST = 1062;
        /// <summary>
        /// Result extra key; when true, OnActivityResult clears the popup selection and refreshes
        /// the pager pages.
        /// </summary>
        public const string NEW_INCIDENT_ADDED = "newIncidentAdded";
        public const string INCIDENT_UPDATES = "incidentUpdated";
        //From Intent
        private int studentId;
        private string studentName;
        private string studentInital;
        private string apId;

        /// <summary>
        /// Infraction picker dialog, kept in a field so Infractions_Ok_Click can dismiss it; each
        /// AddNewIncidentClick replaces it.
        /// </summary>
        private AlertDialog dlgPopup;
        private DisciplineViewModel viewModel;
        /// <summary>
        /// Null until SetAdapterInfraction first runs with fetched data, which is why
        /// OnActivityResult null-checks it.
        /// </summary>
        private InfractionAdapter adapter;

        //Toggle
        private TabLayout tabLayout;
        private ViewPager viewPager;
        private DisciplinePagerAdapter pagerAdapter;

        private LinearLayout darkProgress;
        /// <summary>
        /// Overlay that OnCreateView finds and hides.
        /// </summary>
        public LinearLayout DarkProgress
        {
            get { return darkProgress; }
            set { darkProgress = value; }
        }
        public TextView progressText;
        private TextView AddNewIncident;

        #endregion

        /// <summary>
        /// The bundle keys here must match the ones GetArguments reads, including the spelling
        /// "studentIntail".
        /// </summary>
        public static DisciplineFragment NewInstance(int studentId, string studentName, string studentIntial, string apId)
        {
            DisciplineFragment fragment = new DisciplineFragment();

            Bundle bundle = new Bundle();
            bundle.PutInt("studentid", studentId);
            bundle.PutString("studentName", studentName);
            bundle.PutString("studentIntail", studentIntial);
            bundle.PutString("studentApId", apId);
            fragment.Arguments = bundle;

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // ViewModelProvider(this) scopes the view model to this fragment, so Infractions
            // stored by GetInfractionList stays available when the popup opens later.
            viewModel = new ViewModelProvider(this).Get(Class.FromType(typeof(DisciplineViewModel))) as DisciplineViewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.DisciplineLayout, container, false);
            progressText = view.FindViewById<TextView>(Resource.Id.progressText);
            darkProgress = view.FindViewById<LinearLayout>(Resource.Id.darkProgress);
            darkProgress.Visibility = ViewStates.Gone;
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Order matters: SettingTabs in CheckForRights needs the student fields from
            // GetArguments and the views from InitViews, and the AddNewIncident visibility check
            // needs InitViews to have assigned that field.
            GetArguments();
            InitViews(view);
            CheckForRights(view);
        }

        private void CheckForRights(View fragmenView)
        {
            // Two separate checks: HasRights gates the tabs and data, and HasRightsAllRights gates
            // only the add link, so a user can see the tabs without being able to add.
            var hasRights = UserDetails.HasRights("discipline");
            Utils.LogDebug("TAG", hasRights.ToString() ?? "");
            if (!hasRights)
            {
                fragmenView.FindViewById<LinearLayout>(Resource.Id.llNoAccessMessage).Visibility = ViewStates.Visible;
                fragmenView.FindViewById<ImageView>(Resource.Id.imgSettings).Visibility = ViewStates.Gone;
                fragmenView.FindViewById<TabLayout>(Resource.Id.tabLayout).Visibility = ViewStates.Gone;
                fragmenView.FindViewById<ViewPager>(Resource.Id.viewPager).Visibility = ViewStates.Gone;
            }
            else
            {
                SettingTabs();
                // Not awaited, so the infractions load in the background; the popup fetches them
                // itself if viewModel.Infractions is still null when it opens.
                GetInfractionList();
            }

            if(UserDetails.HasRightsAllRights("discipline"))
            {
                AddNewIncident.Visibility = ViewStates.Visible;
            }
            else
            {
                AddNewIncident.Visibility = ViewStates.Gone;
            }
        }

        #region Data
        /// <summary>
        /// Returns true only for a successful response with at least one infraction, which it
        /// stores in viewModel.Infractions. An empty list, a failure, or an unauthorized response
        /// returns false and leaves Infractions unchanged, and the unauthorized case also shows the
        /// alert. CheckForRights ignores the result; CheckForInfractionData shows the retry row on
        /// false.
        /// </summary>
        public async Task<bool> GetInfractionList()
        {
            BaseEntity<List<Infraction>> listResponseInfraction = await viewModel.GetInfractions(UserDetails.GetSchoolCode());
            if (listResponseInfraction.IsResponseSuccess)
            {
                if (listResponseInfraction.Response.Count > 0)
                {
                    viewModel.Infractions = listResponseInfraction.Response;
                    return true;
                }
                return false;
            }
            else
            {
                if (listResponseInfraction.IsUnauthorized)
                {
                    Utils.UnAuthorizedAlert(RequireActivity());
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }

        #endregion

        #region Toggle

        private void SettingTabs()
        {
            List<string> titles = new List<string>()
            {
                 Resources.GetString(Resource.String.tabLayoutHistory),
                 Resources.GetString(Resource.String.tabLayoutTitleLookup)
            };

            // Keeps up to two pages on each side of the current one alive instead of destroying
            // them when the user switches tabs.
            viewPager.OffscreenPageLimit = 2;


            // ChildFragmentManager is used because the pages are nested inside this fragment; the
            // adapter receives the tab titles in history-then-lookup order.
            pagerAdapter = new DisciplinePagerAdapter(titles, studentId, studentName, studentInital, apId, ChildFragmentManager);
            viewPager.Adapter = pagerAdapter;
            // SetupWithViewPager creates the tabs from the adapter's pages and keeps tab selection
            // and swiping in sync.
            tabLayout.SetupWithViewPager(viewPager);
        }

        #endregion

        #region Event Handling

        private void InitViews(View view)
        {
            tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabLayout);
            // A null ripple color removes the press ripple on the tabs.
            tabLayout.TabRippleColor = null;
            viewPager = view.FindViewById<ViewPager>(Resource.Id.viewPager);

            view.FindViewById<ImageView>(Resource.Id.imgSettings).Click += ImgSettingsClick;

            AddNewIncident = view.FindViewById<TextView>(Resource.Id.txtAddNewIncident);
            AddNewIncident.Click += AddNewIncidentClick;
        }

        private void ImgSettingsClick(object sender, EventArgs e)
        {
            Intent intent = new Intent(Activity, typeof(AttendanceSettingsActivity));
            // settingType 3 and request code 1004 are passed as they stand; 1004 is matched again
            // in OnActivityResult.
            intent.PutExtra("settingType", 3);
            StartActivityForResult(intent, 1004);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The settings screen and the add-incident screen share this branch; resultCode is not
            // checked, only the boolean extras.
            if (requestCode == 1004 || requestCode == ADD_NEW_INCIDENT_REQUEST)
            {
                if (data != null && data.Extras != null)
                {
                    // A missing extra reads as false, so only screens that set it trigger this
                    // refresh.
                    if (data.Extras.GetBoolean("isUpdateRequire"))
                    {
                        Utils.LogDebug("TAG", "got update");
                        pagerAdapter.UpdateFragment(true);
                    }
                    if (data.Extras.GetBoolean(NEW_INCIDENT_ADDED))
                    {
                        // Clears the selection so the next popup opens with nothing checked, when
                        // an earlier popup has created the adapter.
                        if (adapter != null)
                        foreach (var item in adapter.GetAllData())
                        {
                            item.IsSelected = false;
                        }
                        viewPager.SetCurrentItem(2, true);
                        pagerAdapter.UpdateFragment(true);
                    }
                }
            }
        }

        private void GetArguments()
        {
            // With null Arguments, studentId stays 0 and the strings stay null.
            if (Arguments != null)
            {
                studentId = Arguments.GetInt("studentid");
                studentName = Arguments.GetString("studentName");
                studentInital = Arguments.GetString("studentIntail");
                apId = Arguments.GetString("studentApId");
            }
        }

        private void AddNewIncidentClick(object sender, EventArgs e)
        {
            try
            {
                // Each click builds a new dialog and inflates a new view, so the OK and retry
                // handlers are attached to fresh views each time.
                dlgPopup = new AlertDialog.Builder(Context).Create();
                View view = base.LayoutInflater.Inflate(Resource.Layout.PopupSelectListForIncident, null);
                view.FindViewById<TextView>(Resource.Id.popup_msg).Text = Resources.GetString(Resource.String.selectOneOrMoreMessage);
                view.FindViewById<TextView>(Resource.Id.btn_popup_ok).Click += Infractions_Ok_Click;
                // The cancel button is hidden; because SetCancelable(true) is set, the dialog is
                // closed with back or a touch outside.
                view.FindViewById<TextView>(Resource.Id.btn_popup_cancel).Visibility = ViewStates.Gone;
                LoadRecyclerView(view);

                dlgPopup.SetCancelable(true);
                dlgPopup.SetView(view);
                dlgPopup.Show();
                // Width is the device width minus 100 px, so a 1080 px screen gives a 980 px
                // dialog; height wraps the content.
                dlgPopup.Window.SetLayout(Reusables.DeviceWidthPixal - 100, ViewGroup.LayoutParams.WrapContent);
                dlgPopup.Window.SetBackgroundDrawable(new global::Android.Graphics.Drawables.ColorDrawable(global::Android.Graphics.Color.Transparent));

            }
            catch (System.Exception ex)
            {
                Utils.LogException(Activity, ex);
            }
        }

        private void LoadRecyclerView(View view)
        {

            // Progress and retry start hidden; only CheckForInfractionData makes them visible.
            ProgressBar progress = view.FindViewById<ProgressBar>(Resource.Id.progress_circular);
            progress.Visibility = ViewStates.Gone;
            LinearLayout llRetry = view.FindViewById<LinearLayout>(Resource.Id.llRetry);
            llRetry.Visibility = ViewStates.Gone;
            RecyclerView recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);

            recyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
            // The list is given three fifths of the device height with integer math, for example
            // 2000 * 3 / 5 = 1200 px.
            recyclerView.LayoutParameters.Height = Reusables.DeviceHeightPixal * 3 / 5;

            TextView btnTryAgain = view.FindViewById<TextView>(Resource.Id.btnTryAgain);
            // Retry hides the retry row and runs the fetch again; CheckForInfractionData shows the
            // row again if that fetch also returns false.
            btnTryAgain.Click += delegate 
            {
                llRetry.Visibility = ViewStates.Gone;
                CheckForInfractionData(progress, recyclerView, llRetry);
            };
            // Null means no successful non-empty fetch has been stored yet.
            if (viewModel.Infractions == null)
            {
                CheckForInfractionData(progress, recyclerView, llRetry);
            }
            else
            {
                SetAdapterInfraction(recyclerView);
            }
        }

        private void SetAdapterInfraction(RecyclerView recyclerView)
        {
            // The lambda clears IsSelected on each infraction and returns true, so All visits
            // every item and the condition always holds, even for an empty list. The adapter is
            // built on the view model's own list, so selections made in the popup change those
            // same objects.
            if (viewModel.Infractions.All(c => { c.IsSelected = false; return true; }))
            {
                adapter = new InfractionAdapter(viewModel.Infractions);
                adapter.ItemClick += Adapter_ItemClick;
                recyclerView.SetAdapter(adapter);
            }
        }

        /// <summary>
        /// Tapping a selected row always deselects it; tapping an unselected row selects it only
        /// while fewer than five are selected. With four selected, a fifth tap succeeds; with five
        /// selected, a sixth shows the maximum message instead.
        /// </summary>
        private void Adapter_ItemClick(object sender, int position)
        {
            Infraction infraction = adapter.GetAllData()[position];

            if (infraction.IsSelected)
            {
                infraction.IsSelected = false;
                adapter.NotifyDataSetChanged();
            }
            else
            {
                if (GetSelectedInfractionCount() >= 5)
                {
                    Utils.AlertMessageWithTitle(RequireActivity(), GetString(Resource.String.infoMessage), GetString(Resource.String.maximumNoOfInfraction__));
                }
                else
                {
                    infraction.IsSelected = true;
                    adapter.NotifyDataSetChanged();
                }
            }
        }

        private int GetSelectedInfractionCount()
        {
            // Counts the selected items, or returns 0 when the adapter data is null.
            if (adapter.GetAllData() != null)
                return adapter.GetAllData().Count(x => x.IsSelected);
            return 0;
        }

        /// <summary>
        /// Shows the spinner while GetInfractionList runs, then either fills the list or shows the
        /// retry row. Callers do not await it.
        /// </summary>
        private async Task CheckForInfractionData(ProgressBar progress, RecyclerView recyclerView, LinearLayout llRetry)
        {
            progress.Visibility = ViewStates.Visible;
            bool isDataFetched = await GetInfractionList();
            
            progress.Visibility = ViewStates.Gone;
            if (isDataFetched)
            {             
                SetAdapterInfraction(recyclerView);
            }
            else
            {
                llRetry.Visibility = ViewStates.Visible;
            }
        }

        private void Infractions_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                List<Infraction> selectedInfraction = adapter.GetAllData().Where(x => x.IsSelected).ToList();
                // With nothing selected, OK does nothing and the dialog stays open.
                if (selectedInfraction != null && selectedInfraction.Count>0)
                {
                    dlgPopup.Dismiss();
                    Intent intent = new Intent(Activity, typeof(AddIncidentActivity));
                    // Passes the adapter's full infraction list, not only selectedInfraction.
                    intent.PutParcelableArrayListExtra("infractionList", viewModel.GetInfractionParcebleList(adapter.GetAllData()));
                    intent.PutExtra("studentid", studentId);
                    intent.PutExtra("studentName", studentName);
                    intent.PutExtra("studentIntail", studentInital);
                    intent.PutExtra("studentApId", apId);

                    // ADD_NEW_INCIDENT_REQUEST routes the result back to OnActivityResult.
                    StartActivityForResult(intent, ADD_NEW_INCIDENT_REQUEST);
                }
            }
            catch (System.Exception ex)
            {
                Utils.LogException(Activity, ex);
            }
        }

        #endregion
    }
}
