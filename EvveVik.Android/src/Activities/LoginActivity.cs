/*
 * Runs the launcher screen that signs a user in, either with email and password or with an
 * enrolled fingerprint and the email saved on the device. Both paths first ask the view model
 * whether this account may use the app (CheckForBeta), then authenticate, store the returned token
 * and its expiry in UserDetails, and run a chain of calls: school info, then notification
 * permission, then notification settings, then module rights, where each step's bool result
 * decides whether navigation goes on. The chain ends at HomeActivity, or at the two-factor
 * activity, whose answer returns through OnActivityResult. While a call runs, the login row is
 * hidden, a loader is shown and touches are blocked with a window flag, and failure branches put
 * those three back. The fingerprint dialog, its cancellation signal and its status views are
 * fields shared between ShowFingerDialog and the IFingerprintStatus callbacks.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Hardware.Fingerprint;
using AndroidX.Lifecycle;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments;
using EvveVik.Android.Models;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility;
using EvveVik.Utility.Common;
using EvveVik.Utility.DataAccess;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace EvveVik.Android.Activities
{
    /// <summary>
    /// MainLauncher makes this the app's entry activity; it starts under the splash theme, which
    /// InstallSplashScreen in OnCreate swaps for the normal theme, and it is locked to portrait.
    /// </summary>
    [Activity(Label = "EvveVik", Theme = "@style/Theme.AppSplash", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginActivity : BaseActivity, Classes.IFingerprintStatus
    {
        #region :::::::: Variables & Controls ::::::::

        /// <summary>
        /// Request code passed to StartActivityForResult in GotoTwoAFScreen and matched again in
        /// OnActivityResult to recognise the two-factor result.
        /// </summary>
        public const int REQUEST_TWO_AF = 3023;
        TextView tv_ShowHidePsd, tv_WrongMessage, tv_Change, tv_fingerprint_status;
        EditText et_Email, et_Psd;
        LinearLayout ll_login, ll_login_Loader, ll_EntryPart, ll_finger;
        View line_Email, line_Psd;
        ImageView img_APLogo, img_Cloud;
        FingerprintManagerCompat fingerprintManager;
        /// <summary>
        /// Created fresh in ShowFingerDialog for each Authenticate call and cancelled by the
        /// dialog's cancel button so the sensor stops listening.
        /// </summary>
        AndroidX.Core.OS.CancellationSignal _cancellationSignal;
        /// <summary>
        /// Supplies the crypto object for each fingerprint Authenticate call; it is built at the
        /// end of OnCreate.
        /// </summary>
        CryptoObjectHelper CryptObjectHelper;
        ImageView img_fingerprint_icon;
        /// <summary>
        /// The fingerprint dialog currently shown; it is dismissed on stop, on restart, on success,
        /// on error and on cancel so it does not stay over other screens.
        /// </summary>
        AlertDialog dlgAlert;
        /// <summary>
        /// Assigned in OnStart and used by CheckAPNotifyPermission to delete stored notification
        /// settings.
        /// </summary>
        EvveVikDBBL evveVikDBBL;
        LoginViewModel viewModel;

        /// <summary>
        /// Parity decides the password toggle: it starts even, so the first tap shows the password
        /// and moves it to 3 (odd); the next tap hides it and moves it to 4.
        /// </summary>
        int count = 2;
        /// <summary>
        /// Filled by CheckAPNotifyPermission and handed to HomeActivity as a parcelable extra in
        /// GotoHomeScreen; it stays null if that call never succeeded.
        /// </summary>
        NotifyPermissionResponse NotifyPermissionResponse;

        #endregion

        #region :::::::: Overridden Methods ::::::::

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                // Installed before base.OnCreate, as the AndroidX splash screen API requires, so
                // the splash theme is replaced before the layout is set.
                AndroidX.Core.SplashScreen.SplashScreen.InstallSplashScreen(this);

                base.OnCreate(savedInstanceState);
                // The resource color is resolved to an int and wrapped in Color for the status
                // bar.
                Color color = new Color(ContextCompat.GetColor(this, Resource.Color.ap_style_main_color));
                Window.SetStatusBarColor(color);
                SetContentView(Resource.Layout.login_activity);

                // Starts App Center analytics and crash reporting before the database and service
                // setup below.
                AppCenter.Start("APP_CENTER_SECRET", typeof(Analytics), typeof(Crashes));

                // Creates the local database on every launch before any screen reads it; OnStart
                // later keeps its own instance in the evveVikDBBL field.
                EvveVikDBBL objDb = new EvveVikDBBL();
                objDb.CreateEvveVikDB();

                // Gives the service layer the Android preference store; this runs before the view
                // model is created and before any network call.
                ServiceAccess.Platform.Init(new AndroidUserPreference());

                // Obtained through ViewModelProvider with the Android factory, so the
                // LoginViewModel receives the Application and is kept across configuration changes
                // of this activity.
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(LoginViewModel))) as LoginViewModel;

                // InitViews must run after SetContentView and before SetListener, because the
                // listeners attach to the views it looks up.
                InitViews();
                SetListener();

                // Screen size in pixels is kept in Reusables for other screens; ShowFingerDialog
                // uses the width to size its dialog.
                DisplayMetrics displayMetrics = Resources.DisplayMetrics;
                ConvertPixelsToDp(displayMetrics.HeightPixels);
                Reusables.DeviceHeightPixal = displayMetrics.HeightPixels;
                Reusables.DeviceWidthPixal = displayMetrics.WidthPixels;
                Reusables.IsStaffDetails = false;

                // The arguments are match-parent width, wrap-content height and zero weight; the
                // top margin is a tenth of the screen height, e.g. 2400 px gives 240 px, and one
                // params object is shared by the logo, the cloud image and the entry part.
                LinearLayout.LayoutParams layoutparams = new LinearLayout.LayoutParams(-1, -2, 0);
                layoutparams.SetMargins(0, (int)(displayMetrics.HeightPixels / 10), 0, 0);
                img_APLogo.LayoutParameters = layoutparams;
                img_Cloud.LayoutParameters = layoutparams;
                ll_EntryPart.LayoutParameters = layoutparams;

                // Starts with the login row visible and the loader hidden; OnStart sets the same
                // state again each time the screen returns.
                ll_login.Visibility = ViewStates.Visible;
                ll_login_Loader.Visibility = ViewStates.Gone;
                CryptObjectHelper = new CryptoObjectHelper();
            }
            catch (Exception e)
            {
                // A failure anywhere in setup is only logged; the activity stays open with
                // whatever was set up before the exception.
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Looks up the form views from login_activity; the password toggle starts with the show
        /// label, matching the masked field and the even count.
        /// </summary>
        void InitViews()
        {
            tv_WrongMessage = FindViewById<TextView>(Resource.Id.wrongCountText);
            line_Email = FindViewById<View>(Resource.Id.line_userId);
            line_Psd = FindViewById<View>(Resource.Id.line_Password);
            tv_ShowHidePsd = FindViewById<TextView>(Resource.Id.tv_showPassword);
            et_Email = FindViewById<EditText>(Resource.Id.userEditText);
            et_Psd = FindViewById<EditText>(Resource.Id.passwordEditText);
            // Label matches the starting state of count (even), where the next tap reveals the
            // password.
            tv_ShowHidePsd.SetText(Resource.String.str_showText);

            ll_login = FindViewById<LinearLayout>(Resource.Id.bottomPart);
            ll_login_Loader = FindViewById<LinearLayout>(Resource.Id.ll_login_Loader);
            ll_EntryPart = FindViewById<LinearLayout>(Resource.Id.ll_entrypart);
            img_APLogo = FindViewById<ImageView>(Resource.Id.img_ADLogo);
            img_Cloud = FindViewById<ImageView>(Resource.Id.img_cloud);
            ll_finger = FindViewById<LinearLayout>(Resource.Id.ll_finger);
            tv_Change = FindViewById<TextView>(Resource.Id.tv_Change);
        }

        /// <summary>
        /// Both the login button and the keyboard action on the password field run Login; tapping
        /// the fingerprint row opens a new fingerprint dialog.
        /// </summary>
        void SetListener()
        {
            ll_finger.Click += delegate
            {
                ShowFingerDialog();
            };
            tv_Change.Click += Tv_Change_Click;
            tv_ShowHidePsd.Click += Tv_ShowHidePsd_Click;
            ll_login.Click += delegate
            {
                Login();
            };

            et_Email.FocusChange += Et_Email_FocusChange;
            et_Psd.FocusChange += Et_Psd_FocusChange;
            et_Psd.EditorAction += Et_Psd_EditorAction;
        }

        /// <summary>
        /// Any editor action on the password field, not only Done, hides the soft keyboard and then
        /// starts a login.
        /// </summary>
        private void Et_Psd_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(et_Psd.WindowToken, 0);
            Login();
        }

        /// <summary>
        /// Each time the screen becomes visible it resets the login row and then either shows the
        /// plain editable email form or hands over to the fingerprint setup.
        /// </summary>
        protected override void OnStart()
        {
            try
            {
                base.OnStart();
                ll_login.Visibility = ViewStates.Visible;
                ll_login_Loader.Visibility = ViewStates.Gone;

                // With fingerprint off the email field is editable and prefilled from the saved
                // email id, with the cursor put at the end of the text.
                if (!UserDetails.IsFingerEnable())
                {
                    ll_finger.Visibility = ViewStates.Gone;
                    tv_Change.Visibility = ViewStates.Gone;
                    et_Email.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.et_modified_hint_color)));
                    et_Email.Focusable = true;
                    et_Email.FocusableInTouchMode = true;
                    et_Email.Text = UserDetails.GetEmailId();
                    et_Email.SetSelection(et_Email.Length());
                }
                else
                {
                    // Checks permission, hardware, enrollment and saved school data, and may open
                    // the fingerprint dialog straight away.
                    FingerPrintMathod();
                }
                evveVikDBBL = new EvveVikDBBL();

                if (UserDetails.ContainsKey(KEY_DISTRICNOTIFY))
                {
                    // Removed on every start so a value from an earlier session is not carried
                    // into this one, nor the district header that it turned on.
                    UserDetails.RemoveItem(KEY_DISTRICNOTIFY);
                    NotifyMainFragment.DISTRIC_MODE_ON = false;
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Dismisses a fingerprint dialog left from before the stop; OnStart, which runs after
        /// this, can then open a new one.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();
            try
            {
                if (dlgAlert != null)
                {
                    dlgAlert.Dismiss();
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Dismisses the dialog whenever the screen leaves view, so it is not shown over the next
        /// activity.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            if (dlgAlert != null)
            {
                dlgAlert.Dismiss();
            }
        }

        /// <summary>
        /// Signs in without a password after a fingerprint match, sending the saved email and the
        /// device name from the request to the view model. On success it stores the first
        /// authenticated entry's token and expiry, loads school data for the saved school code and
        /// then goes to two-factor or home; an unauthorized answer turns fingerprint login off
        /// through ResetLoginItems, and any other failure shows the server message.
        /// </summary>
        private async Task ValidateBiometricUser(LoginRequest loginRequest)
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    // Touches are blocked while the loader is up; each branch below clears this
                    // flag again before the user can act.
                    Window.AddFlags(WindowManagerFlags.NotTouchable);
                    ll_login.Visibility = ViewStates.Gone;
                    ll_login_Loader.Visibility = ViewStates.Visible;

                    BaseEntity<List<EvveVikUserSchoolDto>> validationResponse = await this.viewModel.ValidateBiometricUser(UserDetails.GetEmail(), loginRequest.DeviceName);
                    if (validationResponse.IsResponseSuccess)
                    {
                        // Only entries the server marks as authenticated are used, and the token
                        // comes from the first of them.
                        List<EvveVikUserSchoolDto> authenticatedResults = validationResponse.Response.Where(x => x.IsAuthenticated).ToList();

                        UserDetails.SaveItem(KEY_TOKEN, GetAuthToken(authenticatedResults[0].AuthToken));
                        // Expiry is stored in invariant-culture text, or null when the server
                        // sends none.
                        UserDetails.SaveItem(KEY_TOKEN_EXPIRY, authenticatedResults[0].ExpiresOn.HasValue ? authenticatedResults[0].ExpiresOn.Value.ToString(CultureInfo.InvariantCulture) : null);
                        // Returns true only if school info, notification permission and, where
                        // needed, notification settings all succeeded.
                        var schoolInfoResponse = await GetschoolInfo(UserDetails.GetSchoolCode());
                        if (schoolInfoResponse)
                        {
                            Window.ClearFlags(WindowManagerFlags.NotTouchable);
                            if (IsTwoAFEnabled(validationResponse))
                            {
                                // The GUID is read from the first entry of the full response, not
                                // of the authenticated list.
                                GotoTwoAFScreen(validationResponse.Response[0].UserGuid, loginRequest.UserName, loginRequest.DeviceName);
                            }
                            else
                            {
                                GotoHomeScreen();
                            }
                        }
                        else
                        {
                            Window.ClearFlags(WindowManagerFlags.NotTouchable);
                            ll_login.Visibility = ViewStates.Visible;
                            ll_login_Loader.Visibility = ViewStates.Gone;
                        }
                    }
                    else
                    {
                        if (validationResponse.IsUnauthorized)
                        {
                            // Unlocks the email field and saves fingerprint login as off before
                            // the unauthorized alert shows.
                            ResetLoginItems();
                            Window.ClearFlags(WindowManagerFlags.NotTouchable);
                            ll_login.Visibility = ViewStates.Visible;
                            ll_login_Loader.Visibility = ViewStates.Gone;

                            Utils.UnAuthorizedAlert(this);
                        }
                        else
                        {
                            Window.ClearFlags(WindowManagerFlags.NotTouchable);
                            ll_login.Visibility = ViewStates.Visible;
                            ll_login_Loader.Visibility = ViewStates.Gone;
                            tv_WrongMessage.Visibility = ViewStates.Visible;
                            tv_WrongMessage.Text = validationResponse.ResponseMessage;
                        }
                    }
                }
                else
                {
                    // Offline, only a message is shown; the loader and the touch block were not
                    // set on this path.
                    Utils.NetworkMessage(this);
                }
            }
            catch (Exception e)
            {
                // On any exception the form is restored and the error line is emptied.
                ll_login.Visibility = ViewStates.Visible;
                ll_login_Loader.Visibility = ViewStates.Gone;
                tv_WrongMessage.Text = "";
                Window.ClearFlags(WindowManagerFlags.NotTouchable);
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Loads the school record for a school code, saves its SchoolID and YearID (the ids
        /// UserDataValidated checks) and then runs CheckAPNotifyPermission. The result is true only
        /// when both calls succeed; an unauthorized answer, a service error, no connection or an
        /// exception all give false after the matching alert, each shown through RunOnUiThread.
        /// </summary>
        private async Task<bool> GetschoolInfo(string schoolCode)
        {
            bool isRespSuccess = false;
            try
            {
                if (Utils.IsConnected(this))
                {
                    BaseEntity<SchoolInfoResponse> schoolInfoResponse = await this.viewModel.GetSchoolInfo(schoolCode);
                    if (schoolInfoResponse.IsResponseSuccess)
                    {
                        UserDetails.SaveItem(KEY_SCHOOLID, schoolInfoResponse.Response.SchoolID.ToString());
                        UserDetails.SaveItem(KEY_YEARID, schoolInfoResponse.Response.YearID.ToString());
                        // The final result depends on the permission chain, not on this call
                        // alone.
                        isRespSuccess = await CheckAPNotifyPermission(schoolCode);
                    }
                    else if (schoolInfoResponse.IsUnauthorized)
                    {
                        RunOnUiThread(() =>
                        {
                            Utils.UnAuthorizedAlert(this);
                        });
                    }
                    else
                    {
                        RunOnUiThread(() =>
                        {
                            Utils.ServiceResponseAlert(this, schoolInfoResponse.ResponseMessage);
                        });
                    }
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        Utils.NetworkMessage(this);
                    });
                }
            }
            catch (Exception ex)
            {
                RunOnUiThread(() =>
                {
                    Utils.LogException(this, ex);
                });
            }
            return isRespSuccess;
        }

        #endregion

        #region :::::::: Finger Print Authentication ::::::::

        /// <summary>
        /// Checks the permission that matches the API level (biometric from 28, fingerprint from 23
        /// to 27) and continues to the availability check only when it is granted; below 23, or
        /// without permission, it returns without changing any view.
        /// </summary>
        void FingerPrintMathod()
        {
            try
            {
                fingerprintManager = FingerprintManagerCompat.From(this);
                // SdkInt is cast to int so the raw API level can be compared with the numbers.
                if (((int)Build.VERSION.SdkInt) >= 28)
                {
                    if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.UseBiometric) != Permission.Granted)
                    {
                        return;
                    }

                    CheckingFingerPrintAvailability();
                }
                else if (((int)Build.VERSION.SdkInt) >= 23)
                {
                    if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.UseFingerprint) != Permission.Granted)
                    {
                        return;
                    }
                    CheckingFingerPrintAvailability();
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Shows the plain editable form when there is no sensor, no enrolled finger or no complete
        /// saved school data. Otherwise it fills in the saved email, shows the fingerprint row and
        /// opens the dialog; the email is locked and greyed, with the change link shown, only when
        /// a saved email exists.
        /// </summary>
        void CheckingFingerPrintAvailability()
        {
            try
            {
                if (!fingerprintManager.IsHardwareDetected || !fingerprintManager.HasEnrolledFingerprints || !UserDataValidated())
                {
                    ll_finger.Visibility = ViewStates.Gone;
                    tv_Change.Visibility = ViewStates.Gone;
                    et_Email.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.et_modified_hint_color)));
                    et_Email.Focusable = true;
                    et_Email.FocusableInTouchMode = true;
                    et_Email.SetSelection(et_Email.Length());
                }
                else
                {
                    // This uses GetEmail, the same getter ValidateBiometricUser sends to the
                    // server.
                    et_Email.Text = UserDetails.GetEmail();
                    ll_finger.Visibility = ViewStates.Visible;
                    // With no saved email the field stays editable so the user can type one before
                    // scanning.
                    if (!string.IsNullOrEmpty(et_Email.Text))
                    {
                        tv_Change.Visibility = ViewStates.Visible;
                        et_Email.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.unavailabletext_color)));
                        et_Email.Focusable = false;
                        et_Email.FocusableInTouchMode = false;
                    }
                    else
                    {
                        tv_Change.Visibility = ViewStates.Gone;
                        et_Email.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.et_modified_hint_color)));
                        et_Email.Focusable = true;
                        et_Email.FocusableInTouchMode = true;
                        et_Email.SetSelection(et_Email.Length());
                    }
                    // The dialog opens automatically here; the fingerprint row lets the user open
                    // it again later.
                    ShowFingerDialog();
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Lets a different user sign in by leaving fingerprint mode.
        /// </summary>
        private void Tv_Change_Click(object sender, EventArgs e)
        {
            try
            {
                ResetLoginItems();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Puts the form back into plain mode: the email is editable again, the fingerprint row and
        /// change link are hidden, and false is saved under KEY_FINGERPRINT. It then focuses the
        /// email field and asks for the soft keyboard.
        /// </summary>
        private void ResetLoginItems()
        {
            tv_Change.Visibility = ViewStates.Gone;
            et_Email.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.et_modified_hint_color)));
            et_Email.Focusable = true;
            et_Email.FocusableInTouchMode = true;
            et_Email.SetSelection(et_Email.Length());
            ll_finger.Visibility = ViewStates.Gone;

            UserDetails.SaveItem(KEY_FINGERPRINT, false);

            et_Email.RequestFocus();
            ((InputMethodManager)GetSystemService(Context.InputMethodService)).ToggleSoftInput(ShowFlags.Implicit, HideSoftInputFlags.ImplicitOnly);
        }

        /// <summary>
        /// Builds a new non-cancelable dialog on each call, keeps its status text and icon in
        /// fields for the callbacks, and starts a sensor scan. This activity is passed to
        /// FingerprintHandler both as the context and as the IFingerprintStatus receiver.
        /// </summary>
        void ShowFingerDialog()
        {
            try
            {
                dlgAlert = new AlertDialog.Builder(this).Create();
                View dialogView = LayoutInflater.Inflate(Resource.Layout.dialog_fingerprint, null);
                TextView tv_cancel = (TextView)dialogView.FindViewById(Resource.Id.tvFingerCancel);
                tv_fingerprint_status = (TextView)dialogView.FindViewById(Resource.Id.fingerprint_status);
                img_fingerprint_icon = (ImageView)dialogView.FindViewById(Resource.Id.img_Fingerprint);

                tv_cancel.Click += new EventHandler(Tv_cancel_Click);
                dlgAlert.SetCancelable(false);
                dlgAlert.SetView(dialogView);
                dlgAlert.Show();
                // Sized after Show to three quarters of the stored device width, e.g. 1080 px
                // gives 810 px, with wrap-content height.
                dlgAlert.Window.SetLayout((Reusables.DeviceWidthPixal * 3) / 4, ViewGroup.LayoutParams.WrapContent);
                // A transparent window background leaves only the inflated layout visible.
                dlgAlert.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                _cancellationSignal = new AndroidX.Core.OS.CancellationSignal();
                // The flags argument is 0 and the last argument is a null handler; the new
                // cancellation signal is what the cancel button uses to stop this scan.
                fingerprintManager.Authenticate(CryptObjectHelper.BuildCryptoObject(), 0, _cancellationSignal, new FingerprintHandler(this, this), null);
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Returns true only when the school code, school id and year id are all non-empty in
        /// UserDetails; a missing value or an exception gives false.
        /// </summary>
        bool UserDataValidated()
        {
            try
            {
                string schoolCode = UserDetails.GetSchoolCode();
                string schoolId = UserDetails.GetItem(KEY_SCHOOLID);
                string yearId = UserDetails.GetItem(KEY_YEARID);

                if (!string.IsNullOrEmpty(schoolCode) && !string.IsNullOrEmpty(schoolId) && !string.IsNullOrEmpty(yearId))
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
            return false;
        }

        /// <summary>
        /// Shows the reposition message with the normal icon right away, then after 2000 ms on the
        /// main looper switches to the try-again message with the error icon. Each failure posts
        /// its own delayed action, and none of them is cancelled.
        /// </summary>
        public void FailedFingerPrint()
        {
            try
            {
                Handler handler = new Handler(Looper.MainLooper);
                Action action = () =>
                {
                    tv_fingerprint_status.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.ap_style_forgetpwd_color)));
                    tv_fingerprint_status.SetText(Resource.String.str_frmt_try_again);
                    img_fingerprint_icon.SetImageResource(Resource.Drawable.fingerprint_error);
                };
                handler.PostDelayed(action, 2000);
                tv_fingerprint_status.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.text_color)));
                tv_fingerprint_status.SetText(Resource.String.str_frmt_move_gp_fit);
                img_fingerprint_icon.SetImageResource(Resource.Drawable.fingerprint_icon);
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Declared async void to fit the callback interface, so every exception is caught here
        /// rather than left to escape. It builds a request from the trimmed email, an empty
        /// password and the saved device name, runs the beta check and then the password-free
        /// sign-in.
        /// </summary>
        public async void SuccessFingerPrint()
        {
            try
            {
                if (dlgAlert != null)
                {
                    dlgAlert.Dismiss();
                }
                LoginRequest loginRequest = new LoginRequest
                {
                    UserName = et_Email.Text.Trim(),
                    Password = "",
                    DeviceName = UserDetails.GetItem(KEY_DEVICENAME)
                };

                BetaStatusResponse betaStatusResponse = await CheckForBeta(loginRequest);

                if (betaStatusResponse.Status)
                {
                    await ValidateBiometricUser(loginRequest);
                }
                else
                {
                    // When the account is not allowed, only an alert is shown; the dialog is
                    // already gone.
                    Utils.AlertMessageWithTitle(this, GetString(Resource.String.str_alert), betaStatusResponse.Message);
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Error code 5 is ignored, so the dialog stays up with no alert; any other code closes the
        /// dialog and shows the message from the sensor.
        /// </summary>
        public void ErrorMessageFingerPrint(int id, string message)
        {
            try
            {
                if (id != 5)
                {
                    if (dlgAlert != null)
                    {
                        dlgAlert.Dismiss();
                    }

                    Utils.AlertMessage(this, message);
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Closes the dialog and cancels the scan started in ShowFingerDialog.
        /// </summary>
        private void Tv_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (dlgAlert != null)
                {
                    dlgAlert.Dismiss();
                }
                _cancellationSignal.Cancel();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        #endregion

        #region :::::::::::::: BasicLogin ::::::::::::::::

        /// <summary>
        /// Validates the form and runs the password login. Clearing focus first fires the focus
        /// handlers, which empty the error line before the checks below may fill it. Both fields
        /// are trimmed and written back, so the server and the saved email both get the trimmed
        /// text.
        /// </summary>
        async Task Login()
        {
            try
            {
                et_Email.ClearFocus();
                et_Psd.ClearFocus();
                et_Email.Text = et_Email.Text.Trim();
                et_Psd.Text = et_Psd.Text.Trim();
                // Both-empty is checked first so it gets its own message instead of the email-only
                // one.
                if (string.IsNullOrEmpty(et_Email.Text) && string.IsNullOrEmpty(et_Psd.Text))
                {
                    tv_WrongMessage.Visibility = ViewStates.Visible;
                    tv_WrongMessage.Text = "Fields cannot be empty";
                    return;
                }
                else if (string.IsNullOrEmpty(et_Email.Text))
                {
                    tv_WrongMessage.Visibility = ViewStates.Visible;
                    tv_WrongMessage.Text = "Email cannot be empty";
                    return;
                }
                else if (string.IsNullOrEmpty(et_Psd.Text))
                {
                    tv_WrongMessage.Visibility = ViewStates.Visible;
                    tv_WrongMessage.Text = "Password cannot be empty";
                    return;
                }
                else
                {
                    ll_login.Visibility = ViewStates.Gone;
                    ll_login_Loader.Visibility = ViewStates.Visible;
                    Window.AddFlags(WindowManagerFlags.NotTouchable);
                    // A device name is made once as a new GUID and saved; later password and
                    // fingerprint logins reuse it.
                    string deviceName = UserDetails.GetItem(KEY_DEVICENAME);
                    if (string.IsNullOrEmpty(deviceName))
                    {
                        deviceName = Guid.NewGuid().ToString();
                        UserDetails.SaveItem(KEY_DEVICENAME, deviceName);
                    }
                    // The password is encrypted with CipherUtility before it leaves the screen;
                    // the plain text stays only in the field until navigation clears it.
                    LoginRequest loginRequest = new LoginRequest
                    {
                        UserName = et_Email.Text,
                        Password = CipherUtility.Encrypt(et_Psd.Text),
                        DeviceName = deviceName
                    };

                    // The email is saved before the server answers, so it is kept even if the
                    // login then fails.
                    UserDetails.SaveItem(KEY_EMAILID, et_Email.Text);

                    BetaStatusResponse betaStatusResponse = await CheckForBeta(loginRequest);

                    if (betaStatusResponse.Status)
                    {
                        await Authenticate(loginRequest);
                    }
                    else
                    {
                        Utils.AlertMessageWithTitle(this, GetString(Resource.String.str_alert), betaStatusResponse.Message);

                        // If the beta check refuses the account, the form is restored and touches
                        // are allowed again.
                        Window.ClearFlags(WindowManagerFlags.NotTouchable);
                        ll_login.Visibility = ViewStates.Visible;
                        ll_login_Loader.Visibility = ViewStates.Gone;
                    }
                }
            }
            catch (Exception e)
            {
                Window.ClearFlags(WindowManagerFlags.NotTouchable);
                ll_login.Visibility = ViewStates.Visible;
                ll_login_Loader.Visibility = ViewStates.Gone;
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Returns the server's beta status body. When offline, or on an exception, it returns a
        /// newly constructed BetaStatusResponse instead, and the exception path also restores the
        /// form and allows touches again.
        /// </summary>
        public async Task<BetaStatusResponse> CheckForBeta(LoginRequest loginRequest)
        {
            BetaStatusResponse betaStatus = new BetaStatusResponse();
            try
            {
                if (Utils.IsConnected(this))
                {
                    BaseEntity<BetaStatusResponse> contractBetaResponse = await this.viewModel.CheckForBeta(loginRequest);
                    return contractBetaResponse.Response;
                }
                else
                {
                    Utils.NetworkMessage(this);
                    return betaStatus;
                }
            }
            catch (Exception ex)
            {
                Window.ClearFlags(WindowManagerFlags.NotTouchable);
                ll_login.Visibility = ViewStates.Visible;
                ll_login_Loader.Visibility = ViewStates.Gone;
                Utils.LogException(this, ex);
            }

            return betaStatus;
        }

        /// <summary>
        /// Sends the login request; on success navigation is left to CheckForNavigation, on failure
        /// the server message is shown. Touches are allowed again after both branches and in the
        /// catch.
        /// </summary>
        private async Task Authenticate(LoginRequest loginRequest)
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    BaseEntity<List<EvveVikUserSchoolDto>> loginResponse = await this.viewModel.Login(loginRequest);
                    if (loginResponse.IsResponseSuccess)
                    {
                        CheckForNavigation(loginResponse, loginRequest);
                    }
                    else
                    {
                        ll_login.Visibility = ViewStates.Visible;
                        ll_login_Loader.Visibility = ViewStates.Gone;
                        tv_WrongMessage.Visibility = ViewStates.Visible;
                        tv_WrongMessage.Text = loginResponse.ResponseMessage;
                    }
                }
                else
                {
                    Utils.NetworkMessage(this);
                }
                Window.ClearFlags(WindowManagerFlags.NotTouchable);
            }
            catch (Exception e)
            {
                Window.ClearFlags(WindowManagerFlags.NotTouchable);
                ll_login.Visibility = ViewStates.Visible;
                ll_login_Loader.Visibility = ViewStates.Gone;
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Picks between reusing the last session and starting fresh. Reuse needs a saved school
        /// code and user GUID, an authenticated entry matching both, and complete saved school
        /// data; it then stores the token and loads that school before going on. Otherwise, when
        /// there is any authenticated entry, it clears schedule items, blanks the school selection
        /// and the two-factor timestamp and shows the school list; with none it shows the
        /// invalid-login message.
        /// </summary>
        private async Task CheckForNavigation(BaseEntity<List<EvveVikUserSchoolDto>> loginResponse, LoginRequest loginRequest)
        {
            bool navigateFurther = false;
            string lastLoggedInUserGuid = UserDetails.GetUserGuid();
            string lastSelSchlCode = UserDetails.GetSchoolCode();
            if (!string.IsNullOrEmpty(lastSelSchlCode) && !string.IsNullOrEmpty(lastLoggedInUserGuid))
            {
                // All three must match on the same entry: the same school code, the same user
                // GUID, and authenticated.
                navigateFurther = loginResponse.Response.Any(x => x.SchoolCode == lastSelSchlCode && x.UserGuid == lastLoggedInUserGuid && x.IsAuthenticated);
            }

            if (navigateFurther && UserDataValidated())
            {
                List<EvveVikUserSchoolDto> authenticatedResults = loginResponse.Response.Where(x => x.IsAuthenticated).ToList();

                UserDetails.SaveItem(KEY_TOKEN, GetAuthToken(authenticatedResults[0].AuthToken));
                UserDetails.SaveItem(KEY_TOKEN_EXPIRY, authenticatedResults[0].ExpiresOn.HasValue ? authenticatedResults[0].ExpiresOn.Value.ToString(CultureInfo.InvariantCulture) : null);
                var schoolInfoResponse = await GetschoolInfo(lastSelSchlCode);
                if (schoolInfoResponse)
                {
                    if (IsTwoAFEnabled(loginResponse))
                    {
                        GotoTwoAFScreen(loginResponse.Response[0].UserGuid, loginRequest.UserName, loginRequest.DeviceName);
                    }
                    else
                    {
                        GotoHomeScreen();
                    }
                }
                else
                {
                    Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    ll_login.Visibility = ViewStates.Visible;
                    ll_login_Loader.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                List<EvveVikUserSchoolDto> authenticatedResults = loginResponse.Response.Where(x => x.IsAuthenticated).ToList();
                if (authenticatedResults != null && authenticatedResults.Count > 0)
                {
                    ClearScheduleSavedItems();
                    UserDetails.SaveItem(KEY_TOKEN_EXPIRY, authenticatedResults[0].ExpiresOn.HasValue ? authenticatedResults[0].ExpiresOn.Value.ToString(CultureInfo.InvariantCulture) : null);
                    UserDetails.SaveItem(KEY_TOKEN, GetAuthToken(authenticatedResults[0].AuthToken));
                    // The school fields and the two-factor timestamp are emptied so the next
                    // screen asks for a school again.
                    UserDetails.SaveItem(KEY_RS4GUID, "");
                    UserDetails.SaveItem(KEY_SHCOOLNAME, "");
                    UserDetails.SaveItem(KEY_SCHOOLCODE, "");
                    UserDetails.SaveItem(KEY_SCHOOLISTVISIBIE, true);
                    // With the timestamp blanked, IsTwoAFEnabled below returns true whenever any
                    // entry has two-factor on.
                    UserDetails.SaveItem(KEY_2AF_TIMESTAMP, "");
                    tv_WrongMessage.Text = "";
                    if (IsTwoAFEnabled(loginResponse))
                    {
                        GotoTwoAFScreen(loginResponse.Response[0].UserGuid, loginRequest.UserName, loginRequest.DeviceName);
                    }
                    else
                    {
                        GotoHomeScreen();
                    }
                }
                else
                {
                    ll_login.Visibility = ViewStates.Visible;
                    ll_login_Loader.Visibility = ViewStates.Gone;
                    tv_WrongMessage.Visibility = ViewStates.Visible;
                    tv_WrongMessage.Text = Resources.GetString(Resource.String.invalid_login);
                }
            }
        }

        /// <summary>
        /// Returns true when any entry has two-factor on and either no timestamp is saved or the
        /// saved one is more than 30 days before the local time now. For example, a timestamp 31
        /// days old gives true and one 10 days old gives false; a timestamp not in the dd-MM-yyyy
        /// HH:mm:ss form throws, is logged, and gives false.
        /// </summary>
        private bool IsTwoAFEnabled(BaseEntity<List<EvveVikUserSchoolDto>> loginResponse)
        {
            bool isTwoAFEnabled = false;
            try
            {
                // This local count is separate from the count field that drives the password
                // toggle.
                int count = loginResponse.Response.Count(x => x.IsTwoFactorEnabled);

                if (count > 0)
                {
                    string previousProcessDateTime = UserDetails.GetItem(KEY_2AF_TIMESTAMP);
                    Console.WriteLine("Saved Date=" + previousProcessDateTime);
                    if (!string.IsNullOrEmpty(previousProcessDateTime))
                    {
                        DateTime savedDate = DateTime.ParseExact(previousProcessDateTime, "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                        DateTime nextDate = savedDate.AddDays(30);

                        if (DateTime.Now > nextDate)
                        {
                            isTwoAFEnabled = true;
                        }
                        else
                        {
                            isTwoAFEnabled = false;
                        }
                    }
                    else
                    {
                        isTwoAFEnabled = true;
                    }
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }

            return isTwoAFEnabled;
        }

        /// <summary>
        /// Clears the password and opens the two-factor screen with the email, user GUID and device
        /// name as extras, waiting for a result under REQUEST_TWO_AF.
        /// </summary>
        private void GotoTwoAFScreen(string userGuid, string email, string deviceName)
        {
            try
            {
                et_Psd.Text = "";
                Intent intent = new Intent(this, typeof(Activities.twoAuth.TwoFactorAuthenticationActivity));

                intent.PutExtra("username", email);
                intent.PutExtra("userGuid", userGuid);
                intent.PutExtra(KEY_DEVICENAME, deviceName);
                StartActivityForResult(intent, REQUEST_TWO_AF);
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// Goes home only when the two-factor result carries isCodeVerified set to true; any other
        /// result leaves the login screen as it is. The base handler runs after the check in every
        /// case.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == REQUEST_TWO_AF)
                {
                    if (data != null && data.Extras != null)
                    {
                        if (data.Extras.ContainsKey("isCodeVerified"))
                        {
                            bool isVerified = data.Extras.GetBoolean("isCodeVerified");
                            Utils.LogDebug("TAG", "isCodeVeried=" + isVerified);
                            if (isVerified)
                            {
                                GotoHomeScreen();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Clears the password and opens HomeActivity, attaching the notification permission only
        /// when it was loaded; this activity is not finished here.
        /// </summary>
        private void GotoHomeScreen()
        {
            et_Psd.Text = "";
            Intent intent = new Intent(this, typeof(HomeActivity));
            if (NotifyPermissionResponse != null)
            {
                NotifyPermissionParceble notifyPermissionParceble = new NotifyPermissionParceble
                {
                    NotifyPermission = NotifyPermissionResponse
                };
                intent.PutExtra("NotifyPermission", notifyPermissionParceble);
            }

            StartActivity(intent);
        }

        /// <summary>
        /// Focus moving into or out of the email field empties the error line.
        /// </summary>
        private void Et_Email_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            try
            {
                tv_WrongMessage.Text = "";
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Same as the email handler, for the password field.
        /// </summary>
        private void Et_Psd_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            try
            {
                tv_WrongMessage.Text = "";
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Back closes this activity together with the activities below it in the task that share
        /// its affinity, instead of only this screen.
        /// </summary>
        public override void OnBackPressed()
        {
            this.FinishAffinity();
        }

        /// <summary>
        /// Switches the password field between plain text and masked text by the parity of count,
        /// updates the label, and puts the cursor back at the end of the text.
        /// </summary>
        private void Tv_ShowHidePsd_Click(object sender, EventArgs e)
        {
            try
            {
                if (count % 2 == 0)
                {
                    et_Psd.InputType = InputTypes.ClassText;
                    count++;
                    tv_ShowHidePsd.SetText(Resource.String.str_hideText);
                    et_Psd.SetSelection(et_Psd.Length());
                }
                else
                {
                    et_Psd.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                    count++;
                    tv_ShowHidePsd.SetText(Resource.String.str_showText);
                    et_Psd.SetSelection(et_Psd.Length());
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Loads and keeps the notification permission for the school and saved email. When all
        /// three flags are on, the result comes from GetNotifySettings; otherwise stored
        /// notification settings are deleted, module rights are loaded and the result is true
        /// whatever that load returns. Failures give false after the matching alert.
        /// </summary>
        private async Task<bool> CheckAPNotifyPermission(string schoolCode)
        {
            bool isRespSuccess = false;
            try
            {
                if (Utils.IsConnected(this))
                {
                    BaseEntity<NotifyPermissionResponse> notifyPermissionRepsonse = await this.viewModel.GetNotifyPermission(schoolCode, UserDetails.GetEmail());
                    if (notifyPermissionRepsonse.IsResponseSuccess)
                    {
                        NotifyPermissionResponse = notifyPermissionRepsonse.Response;
                        // All three flags must be true before settings are fetched; any one false
                        // takes the delete branch.
                        if (NotifyPermissionResponse.APNotify && NotifyPermissionResponse.APNotifyEnabled && NotifyPermissionResponse.SendNotifications)
                        {
                            isRespSuccess = await GetNotifySettings(schoolCode);
                        }
                        else
                        {
                            evveVikDBBL.DeleteAllNotifySettings();
                            await GetModulesRights(schoolCode, UserDetails.GetUserGuid());
                            isRespSuccess = true;
                        }
                    }
                    else if (notifyPermissionRepsonse.IsUnauthorized)
                    {
                        RunOnUiThread(() =>
                        {
                            Utils.UnAuthorizedAlert(this);
                        });
                    }
                    else
                    {
                        RunOnUiThread(() =>
                        {
                            Utils.ServiceResponseAlert(this, notifyPermissionRepsonse.ResponseMessage);
                        });
                    }
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        Utils.NetworkMessage(this);

                    });
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
            return isRespSuccess;
        }

        /// <summary>
        /// Asks the server for the school's notification settings and uses only the success flag;
        /// on success it loads module rights and returns true, and otherwise returns false after
        /// the matching alert.
        /// </summary>
        private async Task<bool> GetNotifySettings(string schoolCode)
        {
            bool isRespSuccess = false;
            try
            {
                if (Utils.IsConnected(this))
                {
                    BaseEntity<List<NotifySettingsResponse>> notifySettingsResponse = await this.viewModel.GetNotifySettings(schoolCode);
                    if (notifySettingsResponse.IsResponseSuccess)
                    {
                        await GetModulesRights(schoolCode, UserDetails.GetUserGuid());
                        isRespSuccess = true;
                    }
                    else if (notifySettingsResponse.IsUnauthorized)
                    {
                        RunOnUiThread(() =>
                        {
                            Utils.UnAuthorizedAlert(this);
                        });
                    }
                    else
                    {
                        RunOnUiThread(() =>
                        {
                            Utils.ServiceResponseAlert(this, notifySettingsResponse.ResponseMessage);
                        });
                    }
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        Utils.NetworkMessage(this);

                    });
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
            return isRespSuccess;
        }

        /// <summary>
        /// Loads the user's module rights for the school and saves them; any answer other than
        /// success or unauthorized shows the network message. It has no catch, so an exception
        /// reaches the caller's handler, which logs it and returns false.
        /// </summary>
        private async Task GetModulesRights(string schoolCode, string userGuid)
        {
            // Uses IsInternetAvailable, not Utils.IsConnected as the other calls here do.
            if (IsInternetAvailable())
            {
                BaseEntity<Entity.ModuleRights> moduleRightsResponse = await this.viewModel.GetModuleRights(schoolCode, userGuid);
                if (moduleRightsResponse.IsResponseSuccess)
                {
                    ProcessModuleRightsResponse(moduleRightsResponse.Response);
                }
                else if (moduleRightsResponse.IsUnauthorized)
                {
                    Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    Utils.NetworkMessage(this);
                }
            }
            else
            {
                Utils.NetworkMessage(this);
            }
        }

        /// <summary>
        /// A null rights object is skipped, so rights saved earlier stay in place.
        /// </summary>
        private void ProcessModuleRightsResponse(Entity.ModuleRights moduleRights)
        {
            if (moduleRights != null)
            {
                UserDetails.SaveModuleRights(moduleRights);
            }
        }

        #endregion
    }
}
