/*
 * Shows a notify screen that either hosts a three-tab pager (favorite, history, draft) or a panel
 * explaining which notify permission is missing. Permissions come from the fragment arguments
 * (school level) or from a remote district lookup whose answer is cached in a static field. A
 * district switch chooses between the two sets. The chosen set is copied into `permissions` and
 * then passed to CheckingNotifyPermissions, which picks the view and hides the progress bar.
 * OnCreate must read the arguments before OnCreateView uses them, and OnAttach must capture the
 * host listener first. The compose button opens a new-notify activity for a result, and
 * OnActivityResult tells the page adapter which tabs to refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters.PageAdapter;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.DataAccess;
using EvveVik.Utility.Factory;
using AndroidX.AppCompat.Widget;
using static EvveVik.Android.Common.Utils;
using Xamarin.Essentials;
using AndroidX.Lifecycle;
using Android.Graphics.Drawables;

namespace EvveVik.Android.Fragments
{
    /// <summary>
    /// Fragment for the notify tab; it also acts as the touch listener for fragmentMainLayout,
    /// which is registered at the end of OnCreateView.
    /// </summary>
    public class NotifyMainFragment : MainTabBaseFragment, global::Android.Views.View.IOnTouchListener
    {
        /// <summary>
        /// Bundle and intent key for the NotifyPermissionParceble, used both in the fragment
        /// arguments and in the extra sent to NotifyNewActivity.
        /// </summary>
        public const string NOTIFY_PEMISSION = "NotifyPermission";
        public const string IS_DISTRICT = "IsDistrict";
        global::Android.Views.View view;
        
        /// <summary>
        /// Request code passed to StartActivityForResult in GoToNewNotify and matched again in
        /// OnActivityResult.
        /// </summary>
        public const int REQUEST_DRAFT = 1221;

        /// <summary>
        /// Tab identifiers passed to pageAdapter.UpdateFragment to say which tab should refresh.
        /// </summary>
        public const int TAB_FAVORITE = 1;
        public const int TAB_HISTORY = 2;
        public const int TAB_DRAFT = 3;

        /// <summary>
        /// Boolean extra keys read from the intent returned by NotifyNewActivity.
        /// </summary>
        public const string TAB_FAVORITE_KEY = "tabFav";
        public const string TAB_HISTORY_KEY = "tabHis";
        public const string TAB_DRAFT_KEY = "tabDraft";

        /// <summary>
        /// Static mirror of the current mode, set alongside ShowDistrictView in OnCreateView and
        /// the switch handler, so other code can read it without a fragment reference.
        /// </summary>
        public static bool DISTRIC_MODE_ON = false;
        public static bool TabItemClicked = false;
        /// <summary>
        /// Static cache of the last successful district lookup; it outlives this fragment instance
        /// and stays null until a lookup has answered.
        /// </summary>
        static NotifyPermissionResponse districtnotifyPermissions;
        /// <summary>
        /// School-level permissions from the arguments; they go to the page adapter,
        /// NotifyNewActivity and CheckSingleSchoolCondition in both modes.
        /// </summary>
        NotifyPermissionResponse NotifyPermissions;
        LinearLayout mainLayout, permissionLayout, districtModeLayout, mainProgressBar;
        List<APUserSchool> loginSchoolList;
        bool onTimeServiceCallFlags = false;
        /// <summary>
        /// Set true before the switch is checked in code during restore, so the CheckedChange event
        /// that assignment raises is skipped once instead of starting a second lookup.
        /// </summary>
        bool retainDistrictMode = false;
        TextView permissionHeading, permissionDesc, verticalLine;
        ImageView settings;
        /// <summary>
        /// The set that CheckingNotifyPermissions evaluates; it points at either NotifyPermissions
        /// or districtnotifyPermissions, depending on the mode.
        /// </summary>
        NotifyPermissionResponse permissions;
        /// <summary>
        /// Host activity cast in OnAttach; it is told of every mode change.
        /// </summary>
        IDistrictModeListener districtListner;

        private TabLayout tabLayout;
        private ViewPager viewPager;
        private NotifyPageAdapter pageAdapter;

        Button btnCompare;

        /// <summary>
        /// Current mode. It selects the message wording in CheckingNotifyPermissions and is passed
        /// to the page adapter.
        /// </summary>
        public static bool ShowDistrictView { get; set; }

        /// <summary>
        /// Comes from the arguments and only decides whether the district switch row is shown.
        /// </summary>
        private bool IsDistrictMode { get; set; }

        /// <summary>
        /// Wraps the response in a parcelable inside the arguments bundle, so it survives fragment
        /// recreation and is read back by GetArguments.
        /// </summary>
        public static NotifyMainFragment NewInstance(NotifyPermissionResponse NotifyPermissionResponse, bool isDistrict)
        {
            var notifyFragment = new NotifyMainFragment();
            var args = new Bundle();
            var permissionParceble = new NotifyPermissionParceble
            {
                NotifyPermission = NotifyPermissionResponse
            };
            args.PutParcelable(NOTIFY_PEMISSION, permissionParceble);
            args.PutBoolean(IS_DISTRICT, isDistrict);
            notifyFragment.Arguments = args;
            return notifyFragment;
        }

        /// <summary>
        /// The cast throws if the host activity does not implement IDistrictModeListener;
        /// OnCreateView depends on this field being set here.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            this.districtListner = (IDistrictModeListener)context;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Runs in OnCreate so that NotifyPermissions and IsDistrictMode are filled before
            // OnCreateView reads them.
            GetArguments();
        }

        /// <summary>
        /// The return value tells Android whether OnTouchEventHandle consumed the event.
        /// </summary>
        public bool OnTouch(global::Android.Views.View v, MotionEvent e)
        {
            return OnTouchEventHandle(v, e);
        }

        /// <summary>
        /// With no arguments, both fields keep their defaults (null and false). A school-mode check
        /// with null permissions then goes straight to CallFragment. A failed cast is caught and
        /// logged.
        /// </summary>
        private void GetArguments()
        {
            try
            {
                if (Arguments != null){
                    var permissionParceble = (NotifyPermissionParceble)Arguments.GetParcelable(NOTIFY_PEMISSION);
                    NotifyPermissions = permissionParceble.NotifyPermission;

                    IsDistrictMode = Arguments.GetBoolean(IS_DISTRICT);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Builds and wires the layout, restores the saved mode, and then either starts the
        /// district lookup or evaluates permissions at once.
        /// </summary>
        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = inflater.Inflate(Resource.Layout.fragment_notify_main, container, false);
            try
            {
                InitSchoolSelectionViews(view);

               
                btnCompare = (Button)view.FindViewById<Button>(Resource.Id.btnCompare);
                btnCompare.Click += Compose_Btn_Click;
                settings = view.FindViewById<ImageView>(Resource.Id.img_settings);
                mainLayout = view.FindViewById<LinearLayout>(Resource.Id.llmain);
                permissionLayout = view.FindViewById<LinearLayout>(Resource.Id.llpermissions);
                permissionHeading = view.FindViewById<TextView>(Resource.Id.tv_permission_heading);
                permissionDesc = view.FindViewById<TextView>(Resource.Id.tv_permission_descr);
                districtModeLayout = view.FindViewById<LinearLayout>(Resource.Id.districtLayout);
                verticalLine = view.FindViewById<TextView>(Resource.Id.verticalDivisor);
                mainProgressBar = view.FindViewById<LinearLayout>(Resource.Id._mainProgressBar);
                tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabCompareColumn);
                // A null ripple color turns off the touch ripple on the tabs.
                tabLayout.TabRippleColor = null;
                viewPager = view.FindViewById<ViewPager>(Resource.Id.vpCompareColumn);
                settings.Click += Img_Settings_Click;
                var switchCompat = view.FindViewById<SwitchCompat>(Resource.Id.switch_districtmode);

                // The handler is attached before the code below assigns Checked, so that
                // assignment raises it; retainDistrictMode absorbs that call.
                switchCompat.CheckedChange += Switch_districtmode_CheckedChange;

                // The progress bar stays visible until CheckingNotifyPermissions or an error path
                // in the lookup hides it.
                mainProgressBar.Visibility = ViewStates.Visible;

                if (IsDistrictMode)
                    districtModeLayout.Visibility = ViewStates.Visible;
                else
                    districtModeLayout.Visibility = ViewStates.Gone;

                // The last toggle choice is persisted under "DistrictNotify" and restored here.
                // districtnotifyPermissions is static, so it still holds the district call's
                // answer from an earlier visit.
                ShowDistrictView = UserDetails.GetItem("DistrictNotify", false);
                if (ShowDistrictView)
                {
                    // Must be set before switchCompat.Checked is assigned below, because that
                    // assignment runs the handler immediately.
                    retainDistrictMode = true;
                    districtListner.IsDistrictMode(true);
                    // This may still be null if no lookup has answered; the branch below then
                    // fetches it when the service flag is set.
                    permissions = districtnotifyPermissions;
                    switchCompat.Checked = true;
                    schoolName.Text = "DISTRICT";
                    schoolName.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
                    DISTRIC_MODE_ON = true;
                }
                else
                {
                    retainDistrictMode = false;
                    districtListner.IsDistrictMode(false);
                    permissions = NotifyPermissions;
                    switchCompat.Checked = false;
                    schoolName.Text = UserDetails.GetSchoolName();
                    // The arrow drawable goes in the end (right) slot in school mode; district
                    // mode clears all four slots.
                    schoolName.SetCompoundDrawablesWithIntrinsicBounds(null, null, ContextCompat.GetDrawable(RequireActivity(), Resource.Drawable.arrow_hide_filled), null);
                    DISTRIC_MODE_ON = false;
                }

                // District mode restored before any district lookup has answered asks for it now.
                if (ShowDistrictView && Reusables.IsDistrictServiceCall)
                {
                    // Only the main layout is hidden here; the progress bar is already visible and
                    // is hidden by the lookup.
                    mainLayout.Visibility = ViewStates.Gone;
                    _ = CallDistrictPermissionServiceAsync();
                }
                else
                    CheckingNotifyPermissions();

                // Touches on this layout are routed to OnTouch above.
                fragmentMainLayout.SetOnTouchListener(this);
            }
            catch (Exception ex)
            {
                // After an exception the view may be only partly wired, but it is still returned.
                Utils.LogException(RequireActivity(), ex);
            }


            return view;
        }

        /// <summary>
        /// Does nothing unless llSchoolName is visible. Switching on uses either a fresh lookup or
        /// the cached district set; switching off returns at once to the argument permissions.
        /// Either way the new mode is persisted.
        /// </summary>
        private void Switch_districtmode_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (llSchoolName.Visibility == ViewStates.Visible)
            {
                if (!retainDistrictMode)
                {
                    mainLayout.Visibility = ViewStates.Gone;
                    permissionLayout.Visibility = ViewStates.Gone;
                    mainProgressBar.Visibility = ViewStates.Visible;
                    if (!onTimeServiceCallFlags)
                    {
                        onTimeServiceCallFlags = true;
                    }
                    // The UI switches to district labels before the lookup returns, so the name
                    // and listener already show district mode while loading.
                    if (e.IsChecked)
                    {
                        districtListner.IsDistrictMode(true);
                        ShowDistrictView = true;
                        schoolName.Text = "DISTRICT";
                        schoolName.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
                        DISTRIC_MODE_ON = true;
                        // The remote district lookup runs only when
                        // Reusables.IsDistrictServiceCall is set, and the flag is cleared once the
                        // lookup has answered. Later toggles reuse the cached
                        // districtnotifyPermissions.
                        if (Reusables.IsDistrictServiceCall)
                        {
                            // Fire-and-forget: the returned task is discarded. The progress bar
                            // shown above stays visible until the async call finishes or fails.
                            _ = CallDistrictPermissionServiceAsync();
                        }
                        else
                        {
                            permissions = districtnotifyPermissions;
                            CheckingNotifyPermissions();
                        }
                    }
                    else
                    {
                        // Switching off needs no service call, because NotifyPermissions is
                        // already held from the arguments.
                        DISTRIC_MODE_ON = false;
                        districtListner.IsDistrictMode(false);
                        schoolName.Text = UserDetails.GetSchoolName();
                        schoolName.SetCompoundDrawablesWithIntrinsicBounds(null, null, ContextCompat.GetDrawable(RequireActivity(), Resource.Drawable.arrow_hide_filled), null);
                        ShowDistrictView = false;
                        permissions = NotifyPermissions;
                        CheckingNotifyPermissions();
                    }
                    // This saves the mode even while a lookup is still pending; OnCreateView
                    // restores from this value.
                    UserDetails.SaveItem("DistrictNotify", ShowDistrictView);
                }
                // Reset on every visible-row event, so only one event is skipped after a restore.
                retainDistrictMode = false;
            }
        }

        /// <summary>
        /// Checks in a fixed order: NoSchlFound first, then APNotify, APNotifyEnabled and
        /// SendNotifications. The first failing check chooses the message. For example, APNotify
        /// true with APNotifyEnabled false shows the access message. If all three are true, or
        /// permissions is null, the tabs are built instead.
        /// </summary>
        private void CheckingNotifyPermissions()
        {
            // Set by the district lookup when CheckSingleSchoolCondition fails, and cleared only
            // by a later successful settings fetch. Its message wins in both modes.
            if (Reusables.NoSchlFound)
            {
                NoPermissionsView();
                permissionHeading.Text = Resources.GetString(Resource.String.no_district_notify_permission_title);
                permissionDesc.Text = Resources.GetString(Resource.String.no_state_notify_permission_desc);
            }
            else
            {
                if (permissions != null)
                {
                    if (!permissions.APNotify)
                    {
                        if (ShowDistrictView)
                        {
                            permissionHeading.Text = Resources.GetString(Resource.String.no_notify_permission_title);
                            // District wording embeds Reusables.PermissionsResult.SchoolName,
                            // which only a successful district lookup assigns.
                            permissionDesc.Text = Resources.GetString(Resource.String.no_notify_permission_para1) + " " + Reusables.PermissionsResult.SchoolName + " " + Resources.GetString(Resource.String.no_notify_permission_para2);
                        }
                        else
                        {
                            permissionHeading.Text = Resources.GetString(Resource.String.no_notify_permission_title_state);
                            permissionDesc.Text = Resources.GetString(Resource.String.no_notify_permission_desc_state);
                        }
                        NoPermissionsView();
                    }
                    else if (!permissions.APNotifyEnabled)
                    {
                        if (ShowDistrictView)
                        {
                            permissionHeading.Text = Resources.GetString(Resource.String.no_notify_access_title);
                            permissionDesc.Text = Resources.GetString(Resource.String.no_notify_permission_para1) + " " + Reusables.PermissionsResult.SchoolName + " " + Resources.GetString(Resource.String.no_notify_access_desc);
                        }
                        else
                        {
                            permissionHeading.Text = Resources.GetString(Resource.String.no_notify_access_title_state);
                            permissionDesc.Text = Resources.GetString(Resource.String.no_notify_access_desc_state);
                        }
                        NoPermissionsView();
                    }
                    else if (!permissions.SendNotifications)
                    {
                        if (ShowDistrictView)
                        {
                            permissionHeading.Text = Resources.GetString(Resource.String.no_notification_title);
                            permissionDesc.Text = Resources.GetString(Resource.String.no_notify_permission_para1) + " " + Reusables.PermissionsResult.SchoolName + " " + Resources.GetString(Resource.String.no_notification_desc);
                        }
                        else
                        {
                            permissionHeading.Text = Resources.GetString(Resource.String.no_notification_title_state);
                            permissionDesc.Text = Resources.GetString(Resource.String.no_notification_desc_state);
                        }
                        NoPermissionsView();
                    }
                    else
                    {
                        CallFragment();
                    }
                }
                else
                {
                    CallFragment();
                }
            }
           
            // Reached on every path, so the progress bar is hidden however the checks end.
            mainProgressBar.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Hides the settings icon and divider together with the main content, so settings cannot
        /// be opened from the no-permission panel.
        /// </summary>
        private void NoPermissionsView()
        {
            verticalLine.Visibility = ViewStates.Gone;
            settings.Visibility = ViewStates.Gone;
            mainLayout.Visibility = ViewStates.Gone;
            permissionLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The exact inverse of NoPermissionsView.
        /// </summary>
        private void PermissionsView()
        {
            permissionLayout.Visibility = ViewStates.Gone;
            verticalLine.Visibility = ViewStates.Visible;
            settings.Visibility = ViewStates.Visible;
            mainLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Makes the tab area visible. When a school code is stored, it also builds a new adapter
        /// on each call, so a mode switch rebuilds the tabs with the current ShowDistrictView. With
        /// no school code, the main layout is shown without a new adapter.
        /// </summary>
        private void CallFragment()
        {
            try
            {
                PermissionsView();

                if (!string.IsNullOrEmpty(UserDetails.GetSchoolCode()))
                {
                    tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabCompareColumn);
                    viewPager = view.FindViewById<ViewPager>(Resource.Id.vpCompareColumn);
                    // A limit of 3 is at least the two other pages, so all three tab pages stay
                    // created while off screen.
                    viewPager.OffscreenPageLimit = 3;
                    pageAdapter = new NotifyPageAdapter(new List<string>
                    {
                        Resources.GetString(Resource.String.tab_favorite),
                        Resources.GetString(Resource.String.tab_history),
                        Resources.GetString(Resource.String.tab_draft)
                    }, ChildFragmentManager, ShowDistrictView, NotifyPermissions);
                    viewPager.Adapter = pageAdapter;
                    tabLayout.SetupWithViewPager(viewPager);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(Activity, ex);
            }
        }

        /// <summary>
        /// Loads the user's schools and finds the current one to get its district code, then asks
        /// the service for the district's base school. On success it builds the district permission
        /// set and, depending on its flags and the single-school rule, fetches district settings,
        /// marks no school found, or clears local district settings. Failures only hide the
        /// progress bar and show an alert.
        /// </summary>
        private async Task CallDistrictPermissionServiceAsync()
        {
            try
            {
                // When offline, Reusables.IsDistrictServiceCall stays set, so the next toggle or
                // restore tries the lookup again.
                if (Utils.IsConnected(RequireActivity()))
                {
                    AccountFactory accountFactory = AccountFactory.GetInstance;
                   
                    IAccount account = accountFactory.CreateAccountInstance(AccountTypeEnum.Remote);
                   
                    // Stored in the field because CheckSingleSchoolCondition reads it below.
                    loginSchoolList = account.GetSortedSchoolListWithColors();
                    string schoolCode = UserDetails.GetSchoolCode();
                    APUserSchool baseSchoolCode = (loginSchoolList.FirstOrDefault(x => x.SchoolCode == schoolCode));
                   
                    DistrictNotifyFactory districtNotifyFactory = DistrictNotifyFactory.GetInstance;
                   
                    IDistrictNotify districtNotifyFacade = districtNotifyFactory.CreateNotifyInstance(DistrictNotifyTypeEnum.Remote);
                   
                    // The await resumes on the captured context, which is the UI thread when this
                    // is called from the handlers above, so the view updates that follow run
                    // there.
                    var result = await districtNotifyFacade.GetBaseSchool(schoolCode, baseSchoolCode.DistrictCode, UserDetails.GetEmail());
                   
                    if (result.IsResponseSuccess)
                    {
                        Reusables.PermissionsResult = result.Response;
                        // Only five fields are copied into a NotifyPermissionResponse, so
                        // CheckingNotifyPermissions can evaluate district results like school
                        // ones.
                        districtnotifyPermissions = new NotifyPermissionResponse
                        {
                            APNotify = Reusables.PermissionsResult.APNotify,
                            APNotifyEnabled = Reusables.PermissionsResult.APNotifyEnabled,
                            SendNotifications = Reusables.PermissionsResult.SendNotifications,
                            CallerId = Reusables.PermissionsResult.CallerId,
                            IntSchool = Reusables.PermissionsResult.IntSchool
                        };
                        if (districtnotifyPermissions.APNotify && districtnotifyPermissions.APNotifyEnabled && districtnotifyPermissions.SendNotifications)
                        {
                            if (CheckSingleSchoolCondition(baseSchoolCode.DistrictCode))
                            {
                                var notifysettingsresult = await districtNotifyFacade.GetDistrictNotifySettings(result.Response.SchoolCode, UserDetails.GetSchoolCode());
                                if (notifysettingsresult.IsResponseSuccess)
                                {
                                    PermissionsView();
                                    Reusables.NoSchlFound = false;
                                    // These base-school values are persisted only after both the
                                    // lookup and the settings fetch succeed.
                                    UserDetails.SaveItem("districtCode", baseSchoolCode.DistrictCode);
                                    UserDetails.SaveItem("baseSchoolCode", result.Response.SchoolCode);
                                    UserDetails.SaveItem("baseSchoolID", result.Response.SchoolId.ToString());
                                    UserDetails.SaveItem("baseSchoolYearID", result.Response.YearId.ToString());

                                    permissions = districtnotifyPermissions;
                                    // Clearing the flag makes later toggles and restores reuse the
                                    // cached static set instead of calling the service.
                                    Reusables.IsDistrictServiceCall = false;
                                    CheckingNotifyPermissions();
                                }
                                else
                                {
                                    // The flag stays set on failure. Only the progress bar is
                                    // hidden; the panels the caller hid stay hidden.
                                    if (notifysettingsresult.IsUnauthorized)
                                    {
                                        mainProgressBar.Visibility = ViewStates.Gone;
                                        Utils.UnAuthorizedAlert(Activity);
                                    }
                                    else
                                    {
                                        mainProgressBar.Visibility = ViewStates.Gone;
                                        Utils.ServiceResponseAlert(RequireActivity(), notifysettingsresult.ResponseMessage);
                                    }
                                }
                            }
                            else
                            {
                                mainProgressBar.Visibility = ViewStates.Gone;
                                // Makes CheckingNotifyPermissions show the no-school message
                                // regardless of the district flags.
                                Reusables.NoSchlFound = true;
                                permissions = districtnotifyPermissions;
                                Reusables.IsDistrictServiceCall = false;
                                CheckingNotifyPermissions();
                            }
                        }
                        else
                        {
                            // Reached when any of the three district flags is false: the locally
                            // stored district notify settings are deleted before the missing
                            // permission is reported.
                            EvveVikDBBL evveVikDBBL = new EvveVikDBBL();
                            evveVikDBBL.DeleteAllDistrictNotifySettings();

                            permissions = districtnotifyPermissions;
                            Reusables.IsDistrictServiceCall = false;
                            CheckingNotifyPermissions();
                        }
                    }
                    else
                    {
                        if (result.IsUnauthorized)
                        {
                            mainProgressBar.Visibility = ViewStates.Gone;
                            Utils.UnAuthorizedAlert(Activity);
                        }
                        else
                        {
                            mainProgressBar.Visibility = ViewStates.Gone;
                            Utils.ServiceResponseAlert(RequireActivity(), result.ResponseMessage);
                        }
                    }
                }
                else
                {
                    mainProgressBar.Visibility = ViewStates.Gone;
                    Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (Exception ex)
            {
                mainProgressBar.Visibility = ViewStates.Gone;
                Utils.LogException(Activity, ex);
            }
        }
        
        /// <summary>
        /// Counts the user's schools in the given district. Exactly one school means the result
        /// depends on whether the school-level permissions hold all three flags. Zero or several
        /// schools give true without looking at the flags. Example: two schools in the district
        /// give true. loginSchoolList must be filled first, and any exception is logged and gives
        /// false.
        /// </summary>
        private bool CheckSingleSchoolCondition(string districtCode)
        {
            var isCheck = false;
            try
            {
                var listUserSchool = loginSchoolList.Where(x => x.DistrictCode == districtCode).ToList();
                if ((listUserSchool != null) && (listUserSchool.Count == 1))
                {
                    if (NotifyPermissions.APNotify && NotifyPermissions.APNotifyEnabled && NotifyPermissions.SendNotifications)
                    {
                        isCheck = true;
                    }
                    else
                    {
                        isCheck = false;
                    }
                }
                else
                {
                    isCheck = true;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(Activity, ex);
            }
            return isCheck;
        }

        /// <summary>
        /// Opens the notify settings screen only while the school-name row is visible.
        /// </summary>
        private void Img_Settings_Click(object sender, EventArgs e)
        {
            try
            {
                if (llSchoolName.Visibility == ViewStates.Visible)
                {
                    var notifysettingsActivity = new Intent(RequireActivity(), typeof(NotifySettingsActivity));
                    StartActivity(notifysettingsActivity);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        private void Compose_Btn_Click(object sender, EventArgs e)
        {
            try
            {
                // The same visibility gate as the settings icon; the two stored draft items are
                // reset before the compose screen opens.
                if (llSchoolName.Visibility == ViewStates.Visible)
                {
                    UserDetails.SaveItem("fromDrafts", false);
                    UserDetails.SaveItem("draftsummary", "");
                    GoToNewNotify();
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Always passes the school-level permissions, even in district mode; the result returns to
        /// OnActivityResult under REQUEST_DRAFT.
        /// </summary>
        public void GoToNewNotify()
        {
            var notifyPermission = new NotifyPermissionParceble
            {
                NotifyPermission = NotifyPermissions
            };
            var notifyNewActivity = new Intent(RequireActivity(), typeof(NotifyNewActivity));
            notifyNewActivity.PutExtra(NOTIFY_PEMISSION, notifyPermission);
            StartActivityForResult(notifyNewActivity, REQUEST_DRAFT);
        }

        /// <summary>
        /// A "draft" extra takes priority and returns early. Otherwise the tabHis key must be
        /// present before any of the three flags is read, and each flag that is true refreshes its
        /// own tab. Example: tabHis true, tabFav false and tabDraft true refresh the history and
        /// draft tabs. Results without tabHis refresh nothing.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == REQUEST_DRAFT && data != null && data.Extras != null)
            {
                if (data.Extras.ContainsKey("draft"))
                {
                    // The stored boolean is passed through as is, so a false value also reaches
                    // UpdateFragment.
                    pageAdapter.UpdateFragment(data.GetBooleanExtra("draft", false), TAB_DRAFT);
                    Utils.LogDebug("TAG", "draft update");
                    return;
                }

                if (data.Extras.ContainsKey(TAB_HISTORY_KEY))
                {
                    Utils.LogDebug("TAG", "summary update");
                    Utils.LogDebug("TAG", data.GetBooleanExtra(TAB_DRAFT_KEY, false) + "");
                    if (data.GetBooleanExtra(TAB_HISTORY_KEY, false))
                        pageAdapter.UpdateFragment(data.GetBooleanExtra(TAB_HISTORY_KEY, false), TAB_HISTORY);
                    if (data.GetBooleanExtra(TAB_FAVORITE_KEY, false))
                        pageAdapter.UpdateFragment(data.GetBooleanExtra(TAB_FAVORITE_KEY, false), TAB_FAVORITE);
                    if (data.GetBooleanExtra(TAB_DRAFT_KEY, false))
                        pageAdapter.UpdateFragment(data.GetBooleanExtra(TAB_DRAFT_KEY, false), TAB_DRAFT);
                }
            }
        }
    }
}
