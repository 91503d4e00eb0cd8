/*
 * Lets the user pick which schools in their district a notification goes to. On creation it asks
 * the district notify facade for the district's schools and checks the base school's three
 * notification flags. It then fills a RecyclerView through NotifySchoolListAdapter. While the user
 * taps rows or the select-all icon, the activity keeps distSchoolList, schoolCount and the icon's
 * Tag string ("unselected", "few" or "all") in step. Tapping a school that is not yet
 * authenticated opens a password dialog; its login runs on a background task and posts view
 * changes back with RunOnUiThread. Next saves the chosen schools to shared preferences and starts
 * NotifySendToActivity with request code 1204, whose returned data is passed back before this
 * activity finishes.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static EvveVik.Android.Common.Reusables;
using static EvveVik.Android.Common.Utils;
using Result = Android.App.Result;
using AndroidApp = Android.App.Application;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "School Select", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class NotifySchoolSelectActivity : BaseActivity
    {
        /// <summary>
        /// Summary text: "All" plus the schools label, a count plus that label, or empty when
        /// nothing is selected.
        /// </summary>
        private TextView schools_Active;
        /// <summary>
        /// Select-all icon. Its Tag string holds the selection state that OnSchoolsOption and
        /// OnItemClick branch on, and the handlers below set its image to match.
        /// </summary>
        private ImageView schools_Option;
        private RecyclerView recyclerView;

        /// <summary>
        /// Number of rows both selected and authenticated; OnNextClick goes on only when it is
        /// above zero. Most paths rebuild it from distSchoolList, but OnItemClick usually adjusts
        /// it by one.
        /// </summary>
        private int schoolCount;
        private ISharedPreferences prefs;
        /// <summary>
        /// Created only in LoadSchoolData, so the click handlers that call UpdateAll or UpdateList
        /// rely on the list having loaded first.
        /// </summary>
        private NotifySchoolListAdapter mAdapter;

        /// <summary>
        /// This field and the view fields down to tv_Psd_show are replaced each time
        /// ShowNon_authenticatedUserDialog inflates a new sign-in dialog, so later callbacks act on
        /// the latest dialog.
        /// </summary>
        private AlertDialog dlgAlert;
        private LinearLayout ll_popupOptions;
        private TextView tv_errorMessage;
        private ProgressBar progress_popup;
        private EditText et_Psd;
        private View view_PsdLine;
        private TextView tv_Psd_show;
        /// <summary>
        /// Rows in adapter order, so a position reported by the adapter indexes straight into this
        /// list.
        /// </summary>
        private List<DistrictSchoolInfo> distSchoolList;
        /// <summary>
        /// Row index last tapped in OnItemClick; AuthenticateSchool and AuthenticateUserForRS4 read
        /// it to know which school the password belongs to.
        /// </summary>
        private int selectedSchool;
        /// <summary>
        /// schoolListing and ll_schoolsList are both looked up from Resource.Id.schoolListing in
        /// OnCreate, so they refer to the same layout.
        /// </summary>
        LinearLayout ll_schoolsList, ll_progressBar, ll_warning_note, schoolListing, ll_errorLayout;

        /// <summary>
        /// Parity counter for the password show/hide toggle: even means masked. Each new dialog
        /// resets it to 2, so the first tap shows the text (2 becomes 3) and the second masks it
        /// again (3 becomes 4).
        /// </summary>
        int count = 2;

        /// <summary>
        /// Wires the views, puts the screen into its loading state and starts the school request;
        /// any exception during setup is logged and the activity stays open.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activity_notify_school_select);

                // The same preferences supply the email, the school code and "baseSchoolCode" read
                // below, and receive the selection written in OnNextClick.
                prefs = AndroidApp.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);


                schoolListing = FindViewById<LinearLayout>(Resource.Id.schoolListing);

                ll_errorLayout = FindViewById<LinearLayout>(Resource.Id.ll_errorLayout);

                FindViewById<ImageView>(Resource.Id.Close_Button).Click += OnCancelClick;
                // Bottom_Button_layout clicked
                FindViewById<TextView>(Resource.Id.TV_NectBtn).Click += OnNextClick;

                ll_schoolsList = FindViewById<LinearLayout>(Resource.Id.schoolListing);
                ll_progressBar = FindViewById<LinearLayout>(Resource.Id.progressBar);
                ll_warning_note = FindViewById<LinearLayout>(Resource.Id.warning_note);

                // The list starts hidden and the progress bar visible; LoadSchoolData or the
                // offline branch of GetDistrictSchools later swaps them.
                ll_schoolsList.Visibility = ViewStates.Gone;
                ll_progressBar.Visibility = ViewStates.Visible;

                schools_Active = FindViewById<TextView>(Resource.Id.schools_Active);
                schools_Option = FindViewById<ImageView>(Resource.Id.schools_Option);
                schools_Option.Click += OnSchoolsOption;

                recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewSchools);
                // Kept hidden until LoadSchoolData has set an adapter with rows.
                recyclerView.Visibility = ViewStates.Gone;

                RecyclerView.LayoutManager layoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(layoutManager);
                // An empty list rather than null, so queries on distSchoolList made before the
                // request finishes run against no rows.
                distSchoolList = new List<DistrictSchoolInfo>();


                schoolCount = 0;
                // Started without await, so OnCreate returns while the request is in flight and
                // the progress bar stays on screen; failures inside are caught and logged by
                // GetDistrictSchools itself.
                GetDistrictSchools();

            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        //  Get Scools for Notify details
        /// </summary>
        /// <returns></returns>
        async Task GetDistrictSchools()
        {
            // Builds a request from the saved email, IsDistrict set to true and the single code
            // from GetDistrictCode, then calls the facade with the saved school code. A success
            // with schools goes on to the base-school check, and a success with no schools shows
            // the no-school alert. An unauthorized reply shows UnAuthorizedAlert, and any other
            // reply shows ServiceResponseAlert with the server's message. Without a connection it
            // shows NetworkMessage and the error layout.
            try
            {
                if (IsConnected(this))
                {
                    var districtSchoolRequest = new DistrictSchoolRequest
                    {
                        UserName = prefs.GetString(KEY_EMAILID, ""),
                        IsDistrict = true,
                        Codes = new List<string>() { GetDistrictCode() }
                    };

                    var factory = DistrictNotifyFactory.GetInstance;
                    // The facade is reused by LoadSchoolData to turn the raw response into list
                    // rows.
                    var districtNotifyFacade = factory.CreateNotifyInstance(DistrictNotifyTypeEnum.AndroidApp);

                    var baseEntity = await districtNotifyFacade.GetDistrictSchools(districtSchoolRequest, prefs.GetString(KEY_SCHOOLCODE, ""));

                    if (baseEntity.IsResponseSuccess)
                    {
                        if (baseEntity.Response != null && baseEntity.Response.Any())
                        {
                            var baseInfo = GetBaseSchoolInfo(baseEntity.Response);

                            if (baseInfo != null)
                            {
                                // All three flags must be true for the list to load. For example,
                                // ApNotify true but ApNotifyEnabled false leads to the permission
                                // alert about enabling instead of the list.
                                if (baseInfo.ApNotify && baseInfo.ApNotifyEnabled && baseInfo.SendNotifications)
                                {
                                    LoadSchoolData(districtNotifyFacade, baseEntity.Response);
                                }
                                else
                                {
                                    ShowNoBaseSchlPermissionAlert(baseInfo);
                                }
                            }
                            else
                            {
                                // When the base school is not in the response, the list loads
                                // without any flag check.
                                LoadSchoolData(districtNotifyFacade, baseEntity.Response);
                            }
                        }
                        else
                        {
                            ShowNoSchoolFoundMessage();
                        }
                        // Returning here keeps the unauthorized and message alerts below for
                        // failed responses only.
                        return;
                    }
                    if (baseEntity.IsUnauthorized)
                    {
                        UnAuthorizedAlert(this);
                        return;
                    }
                    ServiceResponseAlert(this, baseEntity.ResponseMessage);
                    return;
                }
                // Only this offline branch hides the progress bar and shows the error layout.
                NetworkMessage(this);

                ll_progressBar.Visibility = ViewStates.Gone;
                schoolListing.Visibility = ViewStates.Gone;
                ll_errorLayout.Visibility = ViewStates.Visible;

            }
            catch (Exception ex) { LogException(this, ex); }
        }

        /// <summary>
        /// The facade turns the raw response into DistrictSchoolInfo rows, which replace
        /// distSchoolList. An empty or null result shows the no-school alert. Otherwise it sets the
        /// adapter, counts the selections and reveals the list.
        /// </summary>
        private void LoadSchoolData(IDistrictNotify districtNotifyFacade, List<DistrictSchoolResponse> response)
        {
            try
            {
                distSchoolList = districtNotifyFacade.GetSchoolsForDistrictNotify(response);

                if (distSchoolList != null && distSchoolList.Any())
                {
                    mAdapter = new NotifySchoolListAdapter(this, distSchoolList);
                    // The adapter reports the tapped row position, which OnItemClick uses as an
                    // index into distSchoolList.
                    mAdapter.ItemClick += OnItemClick;
                    recyclerView.SetAdapter(mAdapter);


                    // The starting count comes from flags already set in the returned rows. For
                    // example, 5 rows with 3 selected, 2 of those authenticated, give schoolCount
                    // 2.
                    schoolCount = distSchoolList.Count(w => w.IsSelected == true && w.IsAuthenticated == true);
                    recyclerView.Visibility = ViewStates.Visible;
                    ll_schoolsList.Visibility = ViewStates.Visible;
                    ll_progressBar.Visibility = ViewStates.Gone;
                    // The warning note shows whenever any row is unauthenticated; 4 authenticated
                    // out of 5 makes it visible. The same check is repeated after every selection
                    // or sign-in change.
                    if (distSchoolList.Count(w => w.IsAuthenticated == true) == distSchoolList.Count)
                    {
                        ll_warning_note.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        ll_warning_note.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    ShowNoSchoolFoundMessage();
                }
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        /// Matches on the "baseSchoolCode" preference, which is read again for each row compared.
        /// Returns null when no row matches, and GetDistrictSchools then loads the list unchecked.
        /// </summary>
        private DistrictSchoolResponse GetBaseSchoolInfo(List<DistrictSchoolResponse> response)
        {
            return response.FirstOrDefault(x => x.SchoolCode == prefs.GetString("baseSchoolCode", ""));
        }

        /// <summary>
        // Show No School Found Message
        /// </summary>
        private void ShowNoSchoolFoundMessage()
        {
            // Sets the shared flags IsDistrictServiceCall to false and NoSchlFound to true, then
            // shows an alert whose OK button leaves for HomeActivity through
            // AlertMessageWithTitleOk.
            try
            {
                IsDistrictServiceCall = false;
                NoSchlFound = true;
                string message = this.Resources.GetString(Resource.String.msg_NoSchool);
                AlertMessageWithTitleOk(this, this.Resources.GetString(Resource.String.NotifyAllSchools), message);
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        // Show No Base School Permission Alert"
        /// </summary>
        private void ShowNoBaseSchlPermissionAlert(DistrictSchoolResponse baseSchl)
        {
            // Copies the base school's three flags into a BaseSchoolResponse stored in
            // PermissionsResult, with every flag false when baseSchl is null. It then alerts only
            // for the first false flag, checked in the order ApNotify, ApNotifyEnabled,
            // SendNotifications. Each message is a shared prefix, the school name and a suffix for
            // that flag. When all three are true no alert is shown.
            try
            {
                var baseSchoolPermission = new BaseSchoolResponse()
                {
                    APNotify = baseSchl != null ? baseSchl.ApNotify : false,
                    APNotifyEnabled = baseSchl != null ? baseSchl.ApNotifyEnabled : false,
                    SendNotifications = baseSchl != null ? baseSchl.SendNotifications : false,
                };
                PermissionsResult = baseSchoolPermission;
                IsDistrictServiceCall = false;
                // An empty name keeps the message as prefix, two spaces and suffix instead of
                // failing on null.
                string SchoolName = baseSchl != null && !string.IsNullOrEmpty(baseSchl.SchoolName) ? baseSchl.SchoolName : "";

                if (!baseSchoolPermission.APNotify)
                {
                    string message = this.Resources.GetString(Resource.String.msg_permission_desc_baseindistrict) + " " + SchoolName + " " + this.Resources.GetString(Resource.String.msg_permission_desc_apNotify);

                    AlertMessageWithTitleOk(this, this.Resources.GetString(Resource.String.msg_APNotify), message);
                    return;
                }
                else if (!baseSchoolPermission.APNotifyEnabled)
                {
                    string message = this.Resources.GetString(Resource.String.msg_permission_desc_baseindistrict) + " " + SchoolName + " " + this.Resources.GetString(Resource.String.msg_permission_desc_apNotify_enable);

                    AlertMessageWithTitleOk(this, this.Resources.GetString(Resource.String.msg_APNotify_Enabled), message);
                    return;
                }
                else if (!baseSchoolPermission.SendNotifications)
                {
                    string message = this.Resources.GetString(Resource.String.msg_permission_desc_baseindistrict) + " " + SchoolName + " " + this.Resources.GetString(Resource.String.msg_permission_desc_send_notify);

                    AlertMessageWithTitleOk(this, this.Resources.GetString(Resource.String.msg_SendNotifications), message);
                    return;
                }
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }


        string GetDistrictCode()
        {
            // Finds the saved school code in the account's sorted school list and returns that
            // school's DistrictCode. When offline it shows NetworkMessage and returns null. If no
            // school matches, the resulting exception is logged and null is returned as well.
            try
            {
                if (IsConnected(this))
                {
                    var accList = AccountFactory.GetInstance.CreateAccountInstance(AccountTypeEnum.AndroidApp).GetSortedSchoolListWithColors();

                    return accList.FirstOrDefault(x => x.SchoolCode == prefs.GetString(KEY_SCHOOLCODE, "")).DistrictCode;
                }
                NetworkMessage(this);
                return null;
            }
            catch (Exception ex) { LogException(this, ex); return null; }
        }

        /// <summary>
        /// Shows a non-cancelable dialog with a single OK button. That button sets
        /// DistrictSchoolSelectionPermissionChange, starts HomeActivity and finishes this activity,
        /// whichever activity was passed in. Nothing is shown when activity is null.
        /// </summary>
        public void AlertMessageWithTitleOk(Activity activity, string title, string message)
        {
            AlertDialog alert;
            try
            {
                if (activity != null)
                {
                    AlertDialog.Builder dialog = new AlertDialog.Builder(activity, Resource.Style.AlertDialogCustom);
                    alert = dialog.Create();
                    alert.SetTitle(title);
                    alert.SetMessage(message);
                    alert.SetCancelable(false);

                    alert.SetButton(activity.Resources.GetString(Resource.String.msg_ok), (c, ev) =>
                    {
                        alert.Dismiss();
                        DistrictSchoolSelectionPermissionChange = true;
                        StartActivity(typeof(HomeActivity));
                        Finish();

                    }); //<-- Text and listener
                    // Skips showing when the activity is finishing, because a dialog cannot be
                    // attached to a closing window.
                    if (!activity.IsFinishing)
                    {
                        alert.Show();
                    }
                }
            }
            catch (Exception ex) { LogException(activity, ex); }
        }


        /// <summary>
        ///  Select / Deselect Schools        /// </summary>        
        void OnSchoolsOption(object sender, EventArgs e)
        {
            // A Tag of "unselected" selects every authenticated row with a non-empty name; any
            // other tag ("few" or "all") clears every named row. For example, with 5 rows of which
            // 3 are authenticated, one tap selects 3, shows the count 3 with the schools label and
            // sets the tag to "few". The next tap clears all.
            try
            {
                var icon = (ImageView)sender;
                if ((string)icon.Tag == "unselected")
                {
                    // Unauthenticated rows are left as they are, so "all" is reached only when
                    // every row is authenticated.
                    distSchoolList.Where(w => w.SchoolName != "" && w.IsAuthenticated == true).ToList().ForEach(s => { s.IsSelected = true; });
                    schoolCount = distSchoolList.Count(w => w.IsSelected == true && w.IsAuthenticated == true);
                    icon.SetImageResource(Resource.Drawable.islib_getchanged_loccheck);
                    if (schoolCount == distSchoolList.Count)
                    {
                        icon.Tag = "all";
                        schools_Active.Text = "All " + this.Resources.GetString(Resource.String.ScreenSchools);
                    }
                    else
                    {
                        schools_Active.Text = schoolCount.ToString() + " " + this.Resources.GetString(Resource.String.ScreenSchools);
                        // OnSchoolsOption is attached only to schools_Option, so this tags the
                        // same view as the sender icon.
                        schools_Option.Tag = "few";
                    }
                }
                else
                {
                    icon.SetImageResource(Resource.Drawable.islib_getchanged_loc_off);
                    icon.Tag = "unselected";
                    // Clearing ignores authentication, so any selected row with a name is cleared.
                    distSchoolList.Where(w => w.SchoolName != "").ToList().ForEach(s => { s.IsSelected = false; });
                    schoolCount = 0;
                    schools_Active.Text = "";
                }

                if (distSchoolList.Count(w => w.IsAuthenticated == true) == distSchoolList.Count)
                {
                    ll_warning_note.Visibility = ViewStates.Gone;
                }
                else
                {
                    ll_warning_note.Visibility = ViewStates.Visible;
                }

                // Redraws every row from the updated flags; this needs the adapter created in
                // LoadSchoolData.
                mAdapter.UpdateAll(this, distSchoolList);
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        ///  On Item Click        /// </summary>        
        void OnItemClick(object sender, int e)
        {
            // The position e is stored in selectedSchool first, so the sign-in dialog opened for
            // an unauthenticated row targets that school. For an authenticated row, IsSelected is
            // toggled and schoolCount moves by one. The summary, icon and tag then follow the
            // count: equal to the row total gives "all", above zero gives "few" with the circle
            // icon, and zero gives "unselected".
            try
            {
                selectedSchool = e;
                if (distSchoolList[e].IsAuthenticated)
                {
                    // Under the "all" tag the count is rebuilt from the list before the toggle
                    // instead of using the running value.
                    if ((string)schools_Option.Tag == "all")
                    {
                        schoolCount = distSchoolList.Count(w => w.IsSelected == true && w.IsAuthenticated == true);
                    }
                    if (distSchoolList[e].IsSelected)
                    {
                        distSchoolList[e].IsSelected = false;
                        // Example: 4 of 4 selected with tag "all". Tapping a selected row recounts
                        // to 4 and decrements to 3, so the summary shows 3 with the schools label
                        // and the tag becomes "few".
                        schoolCount--;
                    }
                    else
                    {
                        distSchoolList[e].IsSelected = true;
                        schoolCount++;
                    }
                    if (schoolCount == distSchoolList.Count)
                    {
                        schools_Active.Text = "All " + this.Resources.GetString(Resource.String.ScreenSchools);
                        schools_Option.SetImageResource(Resource.Drawable.islib_getchanged_loccheck);
                        schools_Option.Tag = "all";
                    }
                    else if (schoolCount > 0)
                    {
                        schools_Active.Text = schoolCount.ToString() + " " + this.Resources.GetString(Resource.String.ScreenSchools);
                        schools_Option.SetImageResource(Resource.Drawable.islib_getchanged_loccheck_circle);
                        schools_Option.Tag = "few";
                    }
                    else
                    {
                        schools_Active.Text = "";
                        schools_Option.SetImageResource(Resource.Drawable.islib_getchanged_loc_off);
                        schools_Option.Tag = "unselected";
                    }

                    if (distSchoolList.Count(w => w.IsAuthenticated == true) == distSchoolList.Count)
                    {
                        ll_warning_note.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        ll_warning_note.Visibility = ViewStates.Visible;
                    }
                    // Passes the tapped position so the adapter can refresh that row.
                    mAdapter.UpdateList(this, distSchoolList, e);
                }
                else
                {
                    ShowNon_authenticatedUserDialog(distSchoolList[e].SchoolName);
                }
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        /// Inflates a fresh sign-in layout and stores its views in the dialog fields, replacing the
        /// previous references. The password starts masked with the counter reset to 2. The dialog
        /// is non-cancelable and closes through HideNonAuthenticatedPopUp, from Cancel or from the
        /// sign-in outcomes in AuthenticateUserForRS4.
        /// </summary>
        private void ShowNon_authenticatedUserDialog(string schoolname)
        {
            try
            {
                dlgAlert = new AlertDialog.Builder(this).Create();
                View li = LayoutInflater.Inflate(Resource.Layout.schoolsignin, null);

                TextView tv_cancel, tv_login;
                TextView tv_info;

                tv_cancel = li.FindViewById<TextView>(Resource.Id.tv_cancel);
                tv_login = li.FindViewById<TextView>(Resource.Id.tv_login);
                ll_popupOptions = li.FindViewById<LinearLayout>(Resource.Id.ll_popupOptions);
                tv_errorMessage = li.FindViewById<TextView>(Resource.Id.tv_errorMessage);
                tv_info = li.FindViewById<TextView>(Resource.Id.tv_info);
                progress_popup = li.FindViewById<ProgressBar>(Resource.Id.pb_popup);
                et_Psd = li.FindViewById<EditText>(Resource.Id.et_Psd);

                view_PsdLine = li.FindViewById(Resource.Id.view_PsdLine);
                tv_Psd_show = li.FindViewById<TextView>(Resource.Id.tv_Psd_show);

                et_Psd.InputType = global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextVariationPassword;
                count = 2;
                tv_Psd_show.SetText(Resource.String.Sign_Show);
                tv_Psd_show.Click += Tv_ShowHidePsd_Click;

                tv_cancel.Click += Tv_cancel_Click;
                tv_login.Click += Tv_login_Click;

                // The prompt is built as a fixed prefix, the school name and a fixed suffix.
                tv_info.Text = this.Resources.GetString(Resource.String.msg_schoolSignIn) + " " + schoolname + " " + this.Resources.GetString(Resource.String.msg_select_psd);

                dlgAlert.SetCancelable(false);
                dlgAlert.SetView(li);
                dlgAlert.Show();
                // Sized after Show so the displayed window takes this width. Multiplication comes
                // before integer division: 1080 pixels gives 5400 / 6 = 900.
                dlgAlert.Window.SetLayout(DeviceWidthPixal * 5 / 6, ViewGroup.LayoutParams.WrapContent);
                // A transparent window background leaves only the inflated layout's own background
                // visible.
                dlgAlert.Window.SetBackgroundDrawable(new ColorDrawable(global::Android.Graphics.Color.Transparent));

                // Listeners go on the newly inflated EditText, so handlers from an earlier dialog
                // are not attached twice.
                et_Psd.TextChanged += Et_Psd_TextChanged;
                et_Psd.FocusChange += Et_Psd_FocusChange;
                et_Psd.EditorAction += Et_Psd_EditorAction;
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }



        /// <summary>
        /// End Opertion onEditor action
        /// </summary>
        /// <param name="sender">et_Psd</param>
        /// <param name="e">EditorActionEventArgs</param>
        private void Et_Psd_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Any editor action, such as the keyboard's done key, hides the soft keyboard and runs
            // the same sign-in path as the login button.
            try
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(et_Psd.WindowToken, HideSoftInputFlags.None);
                AuthenticateSchool();
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        /// Hides Error Message on Entering PSD 
        /// </summary>
        /// <param name="sender"> PSD Edittext</param>
        /// <param name="e">EventArgs</param>
        private void Et_Psd_TextChanged(object sender, global::Android.Text.TextChangedEventArgs e)
        {
            // Invisible rather than Gone keeps the message's space in the layout, so typing does
            // not shift the dialog.
            tv_errorMessage.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Change Edit text border colour on changing focus
        /// </summary>
        /// <param name="sender">PSD Edittext</param>
        /// <param name="e">EventArgs</param>
        private void Et_Psd_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Switches the underline between the normal and accent colours and clears any shown
            // error.
            try
            {
                if (!e.HasFocus)
                {
                    view_PsdLine.SetBackgroundResource(Resource.Color.NotSelected);
                }
                else
                {
                    view_PsdLine.SetBackgroundResource(Resource.Color.sign_accent);
                }
                tv_errorMessage.Visibility = ViewStates.Invisible;
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        /// Function for Password show and hide.
        /// </summary>
        /// <param name="sender">TV_Show Hide</param>
        /// <param name="e">EventArgs</param>
        void Tv_ShowHidePsd_Click(object sender, EventArgs e)
        {
            // Even counts switch to plain text and odd counts back to the password variation; both
            // branches increment the counter. The cursor is moved to the end because changing
            // InputType resets the selection.
            try
            {
                if (count % 2 == 0)
                {
                    //Show password
                    et_Psd.InputType = global::Android.Text.InputTypes.ClassText;

                    count++;
                    tv_Psd_show.SetText(Resource.String.Sign_Hide);
                    et_Psd.SetSelection(et_Psd.Length());
                }
                else
                {
                    //Hide password
                    et_Psd.InputType = global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextVariationPassword;

                    count++;
                    tv_Psd_show.SetText(Resource.String.Sign_Show);
                    et_Psd.SetSelection(et_Psd.Length());
                }
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        void Tv_cancel_Click(object sender, EventArgs e)
        {
            HideNonAuthenticatedPopUp();
        }

        void Tv_login_Click(object sender, EventArgs e)
        {
            // Same path as the editor action on the password field.
            AuthenticateSchool();
        }

        private void AuthenticateSchool()
        {
            // An empty password shows an inline error with the error underline and sends nothing.
            // Online, it builds a LoginRequest for the selected row and runs
            // AuthenticateUserForRS4 on a background task without awaiting it. Offline, it closes
            // the dialog and shows NetworkMessage.
            try
            {
                if (string.IsNullOrEmpty(et_Psd.Text))
                {
                    view_PsdLine.SetBackgroundResource(Resource.Color.InputErrZone);
                    tv_errorMessage.Visibility = ViewStates.Visible;
                    tv_errorMessage.Text = "Password cannot be empty";
                }
                else if (IsConnected(this))
                {
                    tv_errorMessage.Visibility = ViewStates.Invisible;
                    tv_errorMessage.Text = "";

                    var loginRequest = new LoginRequest()
                    {
                        UserName = prefs.GetString(KEY_EMAILID, ""),
                        DeviceName = prefs.GetString(KEY_DEVICENAME, ""),
                        SchoolCode = distSchoolList[selectedSchool].SchoolCode,
                        Password = CipherUtility.Encrypt(et_Psd.Text),
                        RS4Guid = distSchoolList[selectedSchool].RS4Guid
                    };

                    // Task.Run moves the call off the UI thread, which is why
                    // AuthenticateUserForRS4 wraps every view change in RunOnUiThread.
                    Task.Run(async () =>
                    {
                        await AuthenticateUserForRS4(loginRequest, distSchoolList[selectedSchool].SchoolCode);
                    });
                }
                else
                {
                    HideNonAuthenticatedPopUp();
                    NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        private async Task AuthenticateUserForRS4(LoginRequest loginRequest, string schoolCode)
        {
            // A success marks rows as authenticated and refreshes the selection on the UI thread.
            // An unauthorized reply alerts and closes the dialog. Any other reply keeps the dialog
            // open with the server's message for another try. Offline or on an exception, the
            // dialog closes.
            try
            {
                if (IsConnected(this))
                {
                    var baseEntity = await AccountFactory.GetInstance.CreateAccountInstance(AccountTypeEnum.AndroidApp).AuthorizeUserForRS4(loginRequest);
                    var loginResponse = baseEntity;

                    if (loginResponse.IsResponseSuccess)
                    {
                        // SchoolsRefresh is a shared flag set only after a successful sign-in.
                        SchoolsRefresh = true;
                        // Every row sharing the tapped row's RS4Guid becomes authenticated, not
                        // just the tapped one. For example, if rows 1 and 3 share a guid and row 1
                        // was tapped, both are authenticated but only row 1 is selected below.
                        distSchoolList.Where(x => x.RS4Guid == distSchoolList[selectedSchool].RS4Guid).ToList().ForEach(y => { y.IsAuthenticated = true; });

                        RunOnUiThread(() =>
                        {
                            distSchoolList[selectedSchool].IsAuthenticated = true;
                            distSchoolList[selectedSchool].IsSelected = true;
                            mAdapter.UpdateList(this, distSchoolList, selectedSchool);

                            // Rebuilt from the list instead of incremented, since several rows may
                            // have changed at once. For example, 5 rows with 2 selected plus the
                            // newly selected one give 3, the circle icon and the tag "few".
                            schoolCount = distSchoolList.Count(w => w.IsSelected == true && w.IsAuthenticated == true);
                            if (distSchoolList.Count(w => w.IsAuthenticated == true) == distSchoolList.Count)
                            {
                                ll_warning_note.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                ll_warning_note.Visibility = ViewStates.Visible;
                            }
                            if (schoolCount == distSchoolList.Count)
                            {
                                schools_Active.Text = "All " + this.Resources.GetString(Resource.String.ScreenSchools);
                                schools_Option.SetImageResource(Resource.Drawable.islib_getchanged_loccheck);
                                schools_Option.Tag = "all";
                            }
                            else if (schoolCount > 0)
                            {
                                schools_Active.Text = schoolCount.ToString() + " " + this.Resources.GetString(Resource.String.ScreenSchools);
                                schools_Option.SetImageResource(Resource.Drawable.islib_getchanged_loccheck_circle);
                                schools_Option.Tag = "few";
                            }
                            else
                            {
                                schools_Active.Text = "";
                                schools_Option.SetImageResource(Resource.Drawable.islib_getchanged_loc_off);
                                schools_Option.Tag = "unselected";
                            }
                            mAdapter.UpdateList(this, distSchoolList, selectedSchool);
                            HideNonAuthenticatedPopUp();
                        });
                        return;
                    }
                    if (loginResponse.IsUnauthorized)
                    {
                        RunOnUiThread(() =>
                        {
                            UnAuthorizedAlert(this);
                            HideNonAuthenticatedPopUp();
                        });
                        return;
                    }
                    RunOnUiThread(() =>
                    {
                        // The dialog stays open so the user can correct the password; typing or a
                        // focus change hides this message again.
                        tv_errorMessage.Visibility = ViewStates.Visible;
                        tv_errorMessage.Text = loginResponse.ResponseMessage;

                        progress_popup.Visibility = ViewStates.Gone;
                        tv_Psd_show.Visibility = ViewStates.Visible;

                        // Puts the option row and the show/hide text back to full opacity and
                        // interaction and hides the popup progress bar.
                        ll_popupOptions.Alpha = 1f;
                        ll_popupOptions.Focusable = true;
                        ll_popupOptions.FocusableInTouchMode = true;
                        ll_popupOptions.Clickable = true;

                    });
                    return;
                }
                RunOnUiThread(() =>
                {
                    NetworkMessage(this);
                    HideNonAuthenticatedPopUp();
                });
            }
            catch (Exception ex)
            {
                LogException(this, ex);
                // Closes the dialog after any exception so a failed attempt does not leave it
                // open.
                HideNonAuthenticatedPopUp();
            }
        }

        private void HideNonAuthenticatedPopUp()
        {
            // Resets the shared SchoolSelectionAdapter state to OldPosition -1 with taps enabled,
            // then dismisses the dialog. The dismissal is posted to the UI thread because
            // background callers reach here too, and dlgAlert is null if no dialog has been opened
            // yet.
            try
            {
                SchoolSelectionAdapter.OldPosition = -1;
                SchoolSelectionAdapter.DisableUsertap = false;
                RunOnUiThread(() =>
                {
                    if (dlgAlert != null)
                        dlgAlert.Dismiss();
                });

            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        // Go To The Next Screen
        /// </summary>       
        void OnNextClick(object sender, EventArgs e)
        {
            // Goes on only when schoolCount is above zero. The saved list, however, takes every
            // row with IsSelected set, whatever its IsAuthenticated value. It stores a
            // comma-separated name string, the selected rows as JSON and the names as a JSON
            // array, then starts NotifySendToActivity for a result.
            try
            {
                if (schoolCount > 0)
                {
                    var schoolNames = new System.Text.StringBuilder();

                    var selectedList = distSchoolList.Where(x => x.IsSelected).ToList();

                    for (int i = 0; i < selectedList.Count; i++)
                    {
                        schoolNames.Append(selectedList[i].SchoolName);
                        // Separators go only between names: schools A, B and C give "A, B, C", and
                        // a single school gives just its name.
                        if (i < selectedList.Count - 1)
                            schoolNames.Append(", ");
                    }
                    var selectedListNames = new List<string>();
                    for (int i = 0; i < selectedList.Count; i++)
                    {
                        selectedListNames.Add(selectedList[i].SchoolName);
                    }

                    ISharedPreferencesEditor editor = prefs.Edit();
                    editor.PutString("SelectedSchoolNames", schoolNames.ToString());
                    editor.PutString("SelectedSchoolDetalsList", JsonConvert.SerializeObject(selectedList));
                    editor.PutString("SelectedSchoolNamesList", JsonConvert.SerializeObject(selectedListNames));
                    // Commit writes synchronously, so the values are stored before the next
                    // activity starts.
                    editor.Commit();

                    // Request code 1204 is matched again in OnActivityResult.
                    StartActivityForResult(typeof(NotifySendToActivity), 1204);
                }
                else
                {
                    string message = this.Resources.GetString(Resource.String.msg_noschoolselect);

                    AlertMessageWithTitle(this, this.Resources.GetString(Resource.String.NotifySchoolSelect), message);
                }
            }
            catch (Exception ex)
            {
                LogException(this, ex);
            }
        }

        /// <summary>
        // Cancel Button to close the Screen
        /// </summary>        
        void OnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // Runs the back-press handling and then finishes this activity.
                OnBackPressed();
                Finish();
            }
            catch (Exception ex) { LogException(this, ex); }
        }

        /// <summary>
        /// Reacts only to request 1204 with non-null data; the result code is not checked. The data
        /// goes through SetNotifyResult and is returned to the caller with Ok, and this screen
        /// finishes. If NotifySendToActivity returns without data, this screen stays open.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 1204 && data != null)
            {
                LogDebug("TAG", "send to");
                SetResult(Result.Ok, SetNotifyResult(data));
                Finish();
            }
        }
    }
}
