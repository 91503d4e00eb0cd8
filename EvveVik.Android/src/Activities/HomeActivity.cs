/*
 * Runs the home screen: one fragment container plus a bottom navigation bar whose four items map
 * to tab indices 0 to 3, kept in an activity-scoped view model so the active tab survives a
 * configuration change. On create it reads a notify-permission object from the intent extras or
 * the saved state and loads the sorted school list. With no stored school code it shows school
 * selection with the bar hidden; otherwise it loads the fragment for the remembered tab. Tab taps,
 * back presses and UpdateFragment all lead to LoadFragment, which pops the back stack and swaps
 * the container's fragment. UpdateFragment may also offer an app-lock fingerprint popup, and
 * skipping it is remembered either for the rest of the day or for good.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using EvveVik.Android.Adapters;
using EvveVik.Android.ViewModels;
using EvveVik.Android.Fragments;
using EvveVik.Entity;
using EvveVik.Android.Classes;
using Kdd.Glide.AppModuleInjector;
using EvveVik.Android.Common.Glide;
using AndroidX.Core.Hardware.Fingerprint;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomNavigation;
using Newtonsoft.Json;

namespace EvveVik.Android.Activities
{
    /// <summary>
    /// Locked to portrait, and AdjustResize lets the window shrink when the soft keyboard opens so
    /// the bottom bar and the fields in the fragments stay reachable.
    /// </summary>
    [Activity(Label = "HomeActivity", Theme = "@style/MyTheme.NoActionBar_navyColor", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class HomeActivity : BaseActivity, IDistrictModeListener
    {
        /// <summary>
        /// Intent extra key under which callers pass a NotifyPermissionParceble; GetArguments reads
        /// it back with this same key.
        /// </summary>
        public const string NOTIFY_PEMISSION = "NotifyPermission";

        #region Fields  
        BottomNavigationView bottomNavigation;
        private readonly NotifyPermissionResponse notifyPermissionResponse;
        FragmentContainerView fragmentContainerView;
        HomeViewModel viewModel;
        /// <summary>
        /// Notify permissions handed to the dashboard, notification and school-selection fragments
        /// when they are created. It can come from the intent, from the saved state or from
        /// UpdateNotifyObject.
        /// </summary>
        NotifyPermissionResponse NotifyPermissionResponse;
        /// <summary>
        /// Filled once in OnCreate and searched by the school code stored in UserDetails. If no
        /// entry matches, the lookups dereference null, so the catch blocks only log the error and
        /// no fragment is loaded.
        /// </summary>
        List<APUserSchool> schoolList;
        FingerprintManagerCompat fingerprintManager;
        AlertDialog dlgAlert, dlgAlertForAppLock, alertDialog_Reload;
        bool startingPageOrNot = false;
        /// <summary>
        /// Holds the state of the popup's "don't show" checkbox until Skip is tapped.
        /// </summary>
        bool isDontShowChecked, disableTouch = false;

        public static HomeActivity HomeActivityObject { get; set; }
        /// <summary>
        /// Set to false each time the dashboard tab is loaded.
        /// </summary>
        public static bool DashboardReloadRequire { get; set; }
        public static bool SearchReloadRequire { get; set; }
        #endregion

        #region Life Cycle
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                Color statusBarColor = new Color(ContextCompat.GetColor(this, Resource.Color.navyColor));
                Window.SetStatusBarColor(statusBarColor);
                SetContentView(Resource.Layout.activity_home);
                // Fetched from a ViewModelProvider scoped to this activity, so after a rotation
                // the same HomeViewModel instance comes back with its HomeActiveTab intact.
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(HomeViewModel))) as HomeViewModel;
                // Reads the intent extras before the saved state is checked, so a restored copy of
                // the notify object wins over the one in the intent.
                GetArguments();
                if (savedInstanceState != null)
                {
                    // GetInt returns 0 when the key is missing, because OnSaveInstanceState writes
                    // the tab only when a notify object exists. A missing key therefore restores
                    // the dashboard tab.
                    viewModel.HomeActiveTab = savedInstanceState.GetInt("HomeActiveTab");

                    var NotifyPermissonParceble = (Models.Parcelables.NotifyPermissionParceble)savedInstanceState.GetParcelable("notifyPermision");
                    if (NotifyPermissonParceble != null)
                        NotifyPermissionResponse = NotifyPermissonParceble.NotifyPermission;
                }
                // Must run before InitViews, because CheckForSchoolSelection looks up the stored
                // school in this list.
                schoolList = viewModel.GetSortedSchoolListWithColors();
                InitViews();
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            try
            {
                // Both the tab and the parcelable are saved only when a notify object exists.
                // Without one, the restore path keeps whatever tab the view model holds.
                if (NotifyPermissionResponse != null)
                {
                    outState.PutInt("HomeActiveTab", viewModel.HomeActiveTab);
                    outState.PutParcelable("notifyPermision", new Models.Parcelables.NotifyPermissionParceble { NotifyPermission = this.NotifyPermissionResponse });
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Only fragments created after this call receive the new object, through LoadFragment.
        /// </summary>
        public void UpdateNotifyObject(NotifyPermissionResponse _NotifyPermissionResponse)
        {
            NotifyPermissionResponse = _NotifyPermissionResponse;
        }

        public void HideShowBottomView(ViewStates viewStates)
        {
            bottomNavigation.Visibility = viewStates;
        }

        public ViewStates BottomViewStatus()
        {
            return bottomNavigation.Visibility;
        }

        public void UpdateSelectedTab(int menuId)
        {
            // Only marks the menu item as checked. It does not call LoadFragment, so callers that
            // want the content to change must load it themselves.
            bottomNavigation.Menu.FindItem(menuId).SetChecked(true);
        }

        #endregion

        #region Load Views 
        private void InitViews()
        {
            try
            {
                fragmentContainerView = FindViewById<FragmentContainerView>(Resource.Id.fv_fragmentContainer);
                bottomNavigation = FindViewById<BottomNavigationView>(Resource.Id.BottomNavigation);
                // A null tint list lets each menu icon keep its own drawable colours instead of a
                // single tint.
                bottomNavigation.ItemIconTintList = null;
                bottomNavigation.NavigationItemSelected += BottomNavigation_NavigationItemSelected;
                CheckForSchoolSelection();
            }
            catch (Exception e)
            {
                Common.Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Chooses the first screen. With an empty school code it resets the adapter's static
        /// selection state to -1 and shows school selection full-screen. Otherwise it shows the
        /// bar, records the school's list position and loads the remembered tab.
        /// </summary>
        private void CheckForSchoolSelection()
        {
            try
            {
                string schoolCodeTemp = UserDetails.GetSchoolCode();
                if (string.IsNullOrEmpty(schoolCodeTemp))
                {
                    SchoolSelectionAdapter.LastSeletedPosition = -1;
                    SchoolSelectionAdapter.OldPosition = -1;
                    SchoolSelectionAdapter.DisableUsertap = false;
                    this.SupportFragmentManager.BeginTransaction()
                        .Replace(Resource.Id.fv_fragmentContainer, SchoolSelectionFragment.NewInstance(NotifyPermissionResponse)).Commit();
                    HideShowBottomView(ViewStates.Gone);
                }
                else
                {
                    HideShowBottomView(ViewStates.Visible);
                    var selectedSchool = schoolList.FirstOrDefault(x => x.SchoolCode == UserDetails.GetSchoolCode());
                    var isDistrict = !string.IsNullOrEmpty(selectedSchool.DistrictCode) || !string.IsNullOrWhiteSpace(selectedSchool.DistrictCode);
                    // FindIndex gives -1 when the stored code is not in the list, which is the
                    // same value as "nothing selected".
                    SchoolSelectionAdapter.LastSeletedPosition = schoolList.FindIndex(x => x.SchoolCode == schoolCodeTemp);
                    // GetMenuId turns the stored index into a menu id and falls back to the
                    // dashboard for unknown values.
                    LoadFragment(GetMenuId(viewModel.HomeActiveTab));
                }
            }
            catch (Exception e)
            {
                Common.Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Lets other code re-enable school taps in the adapter, reload the current tab and
        /// register the Glide module in one call.
        /// </summary>
        public void SetBottomTabItems()
        {
            try
            {
                var selectedSchool = schoolList.FirstOrDefault(x => x.SchoolCode == UserDetails.GetSchoolCode());
                var isDistrict = !string.IsNullOrEmpty(selectedSchool.DistrictCode) || !string.IsNullOrWhiteSpace(selectedSchool.DistrictCode);
                SchoolSelectionAdapter.DisableUsertap = false;
                LoadIndividualFragemnt();
                Common.Utils.LogDebug("TAG", UserDetails.GetSchoolCode() ?? "");
                GlideAppModuleInjector.Inject(new MyAppGlideModule());
            }
            catch (Exception e)
            {
                Common.Utils.LogException(this, e);
            }
        }

        private void LoadIndividualFragemnt()
        {
            try
            {

                // Maps tab indices 0 to 3 to menu ids. Any other value loads nothing here, while
                // GetMenuId would fall back to the dashboard. For example, HomeActiveTab = 5
                // leaves the container unchanged.
                if (viewModel.HomeActiveTab == 0)
                    LoadFragment(Resource.Id.menu_dashboard);
                else if (viewModel.HomeActiveTab == 1)
                    LoadFragment(Resource.Id.menu_searchstudent);
                else if (viewModel.HomeActiveTab == 2)
                    LoadFragment(Resource.Id.menu_notification);
                else if (viewModel.HomeActiveTab == 3)
                    LoadFragment(Resource.Id.menu_more);
            }
            catch (Exception e)
            {
                Common.Utils.LogException(this, e);
            }
        }
        #endregion

        #region Methods
        public void UpdateFragment()
        {
            try
            {
                // Posted to the UI thread so this can be called from a background callback; the
                // view and fragment work below must run on the main thread.
                RunOnUiThread(() =>
                {
                    UserDetails.SaveItem(KEY_SCHOOLISTVISIBIE, false);
                    // Checked before the tab loads, so the app-lock popup appears on top of the
                    // newly loaded fragment.
                    CheckFingerPrint();
                    bottomNavigation.Visibility = ViewStates.Visible;
                    LoadIndividualFragement();
                });
            }
            catch (Exception e)
            {
                Common.Utils.LogException(this, e);
            }
        }

        private void LoadIndividualFragement()
        {
            try
            {
                // Same index-to-menu mapping as LoadIndividualFragemnt, with the same "do nothing"
                // result for indices outside 0 to 3.
                if (viewModel.HomeActiveTab == 0)
                    LoadFragment(Resource.Id.menu_dashboard);
                else if (viewModel.HomeActiveTab == 1)
                    LoadFragment(Resource.Id.menu_searchstudent);
                else if (viewModel.HomeActiveTab == 2)
                    LoadFragment(Resource.Id.menu_notification);
                else if (viewModel.HomeActiveTab == 3)
                    LoadFragment(Resource.Id.menu_more);
            }
            catch (Exception e)
            {
                Common.Utils.LogException(this, e);
            }
        }


        #endregion

        #region FingerPrint Method

        private void CheckFingerPrint()
        {
            try
            {
                // The manager is kept in a field because Ll_EnableFingerPrint_Click later reads
                // HasEnrolledFingerprints from it.
                fingerprintManager = FingerprintManagerCompat.From(this);
                // API 28 and later need the USE_BIOMETRIC permission granted, API 23 to 27 need
                // USE_FINGERPRINT, and below 23 no popup is offered at all. In every case
                // fingerprint hardware must be present. Whether a finger is enrolled is checked
                // only when the user taps enable.
                if ((int)Build.VERSION.SdkInt >= 28)
                {
                    if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.UseBiometric) != Permission.Granted) return;

                    if (fingerprintManager.IsHardwareDetected)
                    {
                        ShowPopup();
                    }
                    else return;
                }
                else if ((int)Build.VERSION.SdkInt >= 23)
                {
                    if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.UseFingerprint) != Permission.Granted) return;

                    if (fingerprintManager.IsHardwareDetected)
                    {
                        ShowPopup();
                    }
                }
            }
            catch (Exception e)
            {
                Common.Utils.LogException(this, e);
            }
        }

        private void ShowPopup()
        {
            try
            {
                // The popup is suppressed for good once KEY_APPLOCKPOPUP is true. Otherwise a
                // stored skip time delays it until that moment has passed.
                bool isPopupShown = UserDetails.GetItem(KEY_APPLOCKPOPUP, false);
                string skipTime = UserDetails.GetItem(KEY_SKIPTIME);
                if (!isPopupShown)
                {
                    if (!string.IsNullOrEmpty(skipTime))
                    {
                        // Parsed with the invariant culture to match how Tv_Skip_Click writes the
                        // value. Example: Skip tapped at any hour on the 10th stores midnight of
                        // the 11th, so the popup returns on the first UpdateFragment after that
                        // midnight.
                        if (DateTime.Now > DateTime.Parse(skipTime, CultureInfo.InvariantCulture))
                        {
                            InitializePopUp();
                        }
                    }
                    else
                    {
                        InitializePopUp();
                    }
                }
            }
            catch (Exception e)
            {
                Common.Utils.LogException(this, e);
            }
        }

        private void InitializePopUp()
        {
            try
            {
                // A new dialog and layout are built on every call, so the three handlers are
                // attached to fresh views each time.
                dlgAlertForAppLock = new AlertDialog.Builder(this).Create();
                View promptView = LayoutInflater.Inflate(Resource.Layout.layout_appLock, null);
                var chk_DontShow = promptView.FindViewById<CheckBox>(Resource.Id.chk_ApplpockPopup);
                var tv_Skip = promptView.FindViewById<TextView>(Resource.Id.tv_Skip);
                var ll_EnableFingerPrint = promptView.FindViewById<LinearLayout>(Resource.Id.ll_EnableFingerPrint);
                chk_DontShow.CheckedChange += Chk_DontShow_CheckedChange;
                tv_Skip.Click += Tv_Skip_Click;
                ll_EnableFingerPrint.Click += Ll_EnableFingerPrint_Click;
                // Not cancelable, so the dialog can be left only through Skip or the enable row;
                // back and outside taps do nothing.
                dlgAlertForAppLock.SetCancelable(false);
                dlgAlertForAppLock.SetView(promptView);
                dlgAlertForAppLock.Show();
                // Makes the dialog's own window background transparent, so only the inflated
                // layout's background shows.
                dlgAlertForAppLock.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }

        private void Ll_EnableFingerPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // The popup is dismissed first, whichever branch follows.
                dlgAlertForAppLock.Dismiss();
                // With enrolled fingerprints, both the lock and the "popup done" flags are saved
                // together.
                if (fingerprintManager.HasEnrolledFingerprints)
                {
                    Common.Utils.AlertMessageWithTitle(this, Resources.GetString(Resource.String.class_thankyou), Resources.GetString(Resource.String.class_FingerPrintSetupCompleted));
                    UserDetails.SaveItem(KEY_FINGERPRINT, true);
                    UserDetails.SaveItem(KEY_APPLOCKPOPUP, true);
                }
                else
                {
                    // Without enrolled fingerprints, the user is offered the system security
                    // settings. KEY_FINGERPRINT stays unsaved on this path.
                    AlertDialog.Builder builder1 = new AlertDialog.Builder(this, Resource.Style.AlertDialogTheme);
                    var alert = builder1.Create();
                    alert.SetTitle(Resources.GetString(Resource.String.class_setupFingerprint));
                    alert.SetMessage(Resources.GetString(Resource.String.class_setupFingerprintMessage));
                    alert.SetButton2(Resources.GetString(Resource.String.class_cancel), (c, ev) =>
                    {
                        alert.Dismiss();
                    });
                    alert.SetButton(Resources.GetString(Resource.String.class_settings), (c, ev) =>
                    {
                        StartActivity(new Intent(global::Android.Provider.Settings.ActionSecuritySettings));
                    });
                    // The "popup done" flag is saved only when this alert is actually shown, that
                    // is, when the activity is not finishing.
                    if (!this.IsFinishing)
                    {
                        alert.Show();
                        UserDetails.SaveItem(KEY_APPLOCKPOPUP, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }

        private void Chk_DontShow_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            isDontShowChecked = e.IsChecked;
        }

        private void Tv_Skip_Click(object sender, EventArgs e)
        {
            try
            {
                dlgAlertForAppLock.Dismiss();
                if (isDontShowChecked)
                {
                    // A checked box makes the skip permanent through the same flag that a finished
                    // setup sets.
                    UserDetails.SaveItem(KEY_APPLOCKPOPUP, isDontShowChecked);
                }
                else
                {
                    // An unchecked box stores the next midnight as an invariant-culture string,
                    // which ShowPopup compares against DateTime.Now.
                    UserDetails.SaveItem(KEY_SKIPTIME, DateTime.Now.Date.AddDays(1).ToString(CultureInfo.InvariantCulture));
                }
            }

            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }
        #endregion

        #region Bottom Navigation Methods
        private void BottomNavigation_NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            try
            {
                // The keyboard is hidden only when a view has focus, because CurrentFocus supplies
                // the window token.
                if (CurrentFocus != null)
                {
                    InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                    inputManager.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, HideSoftInputFlags.None);
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
            // Kept outside the try, so the tab still switches when hiding the keyboard throws.
            LoadFragment(e.Item.ItemId);
        }

        /// <summary>
        /// Index 0 and any unknown index both give the dashboard menu id.
        /// </summary>
        private int GetMenuId(int selectedID)
        {
            if (selectedID == 1) return Resource.Id.menu_searchstudent;
            if (selectedID == 2) return Resource.Id.menu_notification;
            if (selectedID == 3) return Resource.Id.menu_more;
            return Resource.Id.menu_dashboard;
        }

        /// <summary>
        /// For each of the four known ids it clears the back stack, creates a new fragment, records
        /// the tab index in the view model and replaces the container's content. An unknown id
        /// leaves newFragment null, so the method returns and the transaction it began is never
        /// committed.
        /// </summary>
        private void LoadFragment(int id)
        {
            AndroidX.Fragment.App.Fragment newFragment = null;
            try
            {
                var selectedSchool = schoolList.FirstOrDefault(x => x.SchoolCode == UserDetails.GetSchoolCode());
                // True whenever DistrictCode has any characters. For example, "   " fails
                // IsNullOrEmpty, so the result is true. Only the notification fragment receives
                // this value.
                var isDistrict = !string.IsNullOrEmpty(selectedSchool.DistrictCode) || !string.IsNullOrWhiteSpace(selectedSchool.DistrictCode);
                var transaction = SupportFragmentManager.BeginTransaction();
                switch (id)
                {
                    case Resource.Id.menu_dashboard:
                        RemovedAllFragments();
                        // The reload flag is cleared because a new dashboard instance is created
                        // below in any case.
                        if (DashboardReloadRequire)
                            DashboardReloadRequire = false;
                        newFragment = DashboardFragment.NewInstance(NotifyPermissionResponse);
                        viewModel.HomeActiveTab = 0;
                        break;
                    case Resource.Id.menu_searchstudent:
                        RemovedAllFragments();
                        if (SearchReloadRequire)
                            SearchReloadRequire = false;
                        newFragment = SearchFragment.NewInstance();
                        viewModel.HomeActiveTab = 1;
                        break;
                    case Resource.Id.menu_notification:
                        RemovedAllFragments();
                        newFragment = NotifyMainFragment.NewInstance(NotifyPermissionResponse, isDistrict);
                        viewModel.HomeActiveTab = 2;
                        break;
                    case Resource.Id.menu_more:
                        RemovedAllFragments();
                        newFragment = MoreMainFragment.NewInstance();
                        viewModel.HomeActiveTab = 3;
                        break;
                }
                if (newFragment == null) return;

                transaction.Replace(Resource.Id.fv_fragmentContainer, newFragment);
                transaction.Commit();
            }
            catch (Exception e)
            {
                Common.Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// PopBackStack only queues a pop and runs later, so BackStackEntryCount stays the same
        /// during the loop. The loop therefore queues one pop per entry that existed when it
        /// started.
        /// </summary>
        private void RemovedAllFragments()
        {
            for (int i = 0; i < SupportFragmentManager.BackStackEntryCount; ++i)
            {
                SupportFragmentManager.PopBackStack();
            }
        }
        #endregion

        private void GetArguments()
        {
            if (Intent != null && Intent.Extras != null)
            {
                if (Intent.Extras.ContainsKey(NOTIFY_PEMISSION))
                {
                    // The extra is cast straight to NotifyPermissionParceble, so a different
                    // parcelable under this key would throw here; OnCreate's catch would only log
                    // it.
                    var merchantParceble = (Models.Parcelables.NotifyPermissionParceble)Intent.GetParcelableExtra(NOTIFY_PEMISSION);
                    NotifyPermissionResponse = merchantParceble.NotifyPermission;
                }
            }
        }

        public void IsDistrictMode(bool isDistrict)
        {
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Removes the not-touchable window flag when the activity stops, so touches are
            // accepted again when it comes back.
            Window.ClearFlags(WindowManagerFlags.NotTouchable);
        }

        public override void OnBackPressed()
        {
            try
            {
                System.Console.WriteLine("Stack=" + SupportFragmentManager.BackStackEntryCount + "");
                // Back first pops a pushed fragment, then returns from any other tab to the
                // dashboard, and only on the dashboard shows the logout popup.
                if (SupportFragmentManager.BackStackEntryCount > 0)
                {
                    SupportFragmentManager.PopBackStack();
                }
                else if (viewModel.HomeActiveTab != 0)
                {
                    viewModel.HomeActiveTab = 0;
                    // Setting SelectedItemId selects the dashboard item on the bar, which raises
                    // NavigationItemSelected and loads that fragment through LoadFragment.
                    bottomNavigation.SelectedItemId = Resource.Id.menu_dashboard;
                }
                else
                    ShowLogoutPopup();
            }
            catch(Exception e)
            {
                Common.Utils.LogException(this, e);
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
