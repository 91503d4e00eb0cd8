/*
 * Lets the user choose between an app password and fingerprint for app login, or shows the same
 * screen titled for name format when the intent asks for that. OnCreate binds the views, wires the
 * row clicks and the radio checked-change handlers, and reads the intent extras to set isAppLogin,
 * the footer and the title. OnStart runs only in app-login mode: it creates the fingerprint
 * manager and sets the radios from the stored fingerprint flag. When that flag is off, it also
 * decides whether the fingerprint row is shown. Row clicks and radio changes write the choice
 * under KEY_FINGERPRINT through UserDetails, and fingerprint is turned on only when fingerprints
 * are enrolled. Each handler catches and logs its own exceptions through Utils.LogException.
 */
using System;
using Android.App;
using Android.Views;
using Android.OS;
using Android.Content;
using Android.Widget;
using AndroidX.Core.Hardware.Fingerprint;
using AndroidX.Core.Content;
using Android;
using Android.Content.PM;
using Android.Graphics;
using EvveVik.Android.Common;

namespace EvveVik.Android.Activities
{
    /// <summary>
    /// App Login Acivity which used to enable fingerprint
    /// </summary>
    [Activity(Label = "App Login", Theme = "@style/MyTheme.NoActionBar",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class AppLoginActivity : BaseActivity
    {
        /// <summary>
        /// The two login-method radios; each click handler sets both, and each checked-change
        /// handler clears the other one when its own radio becomes checked.
        /// </summary>
        RadioButton rb_app_pwd;
        RadioButton rb_fingerprint;
        RelativeLayout rl_fingerprint;
        /// <summary>
        /// Assigned only in OnStart when isAppLogin is true; CheckFingerpritAvailability and
        /// SaveFingerprintSelection both read it.
        /// </summary>
        FingerprintManagerCompat fingerprintManager;
        /// <summary>
        /// Divider that is hidden and shown together with the fingerprint row.
        /// </summary>
        View line;
        ISharedPreferences prefs;
        /// <summary>
        /// True for the app-login screen and false for the name-format screen; it stays false when
        /// the intent has no extras, so OnStart then skips all fingerprint setup.
        /// </summary>
        bool isAppLogin;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                Window.SetStatusBarColor(new global::Android.Graphics.Color(ContextCompat.GetColor(this,Resource.Color.app_primary)));
                SetContentView(Resource.Layout.activity_app_login);

                prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);

                LinearLayout ll_footer = FindViewById<LinearLayout>(Resource.Id.ll_footer);
                LinearLayout app_login_back_button = FindViewById<LinearLayout>(Resource.Id.back_arrow);
                app_login_back_button.Click += OnCancelClick;
                rb_app_pwd = FindViewById<RadioButton>(Resource.Id.rb_app_pwd);
                rb_fingerprint = FindViewById<RadioButton>(Resource.Id.rb_fingerprint);
                RelativeLayout rl_app_pwd = FindViewById<RelativeLayout>(Resource.Id.rl_app_pwd);
                rl_app_pwd.Click += OnAppPwdClicked;
                rl_fingerprint = FindViewById<RelativeLayout>(Resource.Id.rl_fingerprint);
                TextView tv_page_title = FindViewById<TextView>(Resource.Id.tv_page_title);
                line = FindViewById<View>(Resource.Id.line);

                // These are subscribed before OnStart runs, so the Checked assignments there also
                // fire these handlers and can write the stored flag.
                rb_app_pwd.CheckedChange += OnAppPwdChecked;
                rb_fingerprint.CheckedChange += OnFingerprintChecked;
                rl_fingerprint.Click += OnFingerprintClicked;

                // Every non-null key is checked, so with several extras the value of the last key
                // visited decides the mode. Only the exact string "nameformat" selects name-format
                // mode; any other value, including null, selects app login.
                if (Intent.Extras != null)
                {
                    foreach (String key in Intent.Extras.KeySet())
                    {
                        if (key != null)
                        {
                            if (Intent.Extras.GetString(key) == "nameformat")
                            {
                                isAppLogin = false;
                                ll_footer.Visibility = ViewStates.Gone;
                                tv_page_title.Text = Resources.GetString(Resource.String.name_format);
                            }
                            else
                            {
                                isAppLogin = true;
                                ll_footer.Visibility = ViewStates.Visible;
                                tv_page_title.Text = Resources.GetString(Resource.String.app_login);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        protected override void OnStart()
        {
            try
            {
                base.OnStart();

                // prefs is reloaded only if OnCreate left it null, for example when an exception
                // there skipped the assignment.
                if (prefs == null)
                {
                    prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
                }
                if (isAppLogin)
                {
                    fingerprintManager = FingerprintManagerCompat.From(this);

                    // A stored fingerprint choice checks the fingerprint radio and leaves the row
                    // as the layout defines it. Otherwise the password radio is checked and
                    // CheckFingerPrint decides whether the fingerprint row is visible.
                    if (UserDetails.IsFingerEnable())
                    {
                        rb_app_pwd.Checked = false;
                        rb_fingerprint.Checked = true;
                    }
                    else
                    {
                        rb_app_pwd.Checked = true;
                        rb_fingerprint.Checked = false;

                        CheckFingerPrint();
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void CheckFingerPrint()
        {
            try
            {
                // API P and later need the biometric permission, and API M up to P needs the
                // fingerprint permission. Without the needed permission the method returns and
                // leaves the row as the layout defines it; below M the row and divider are hidden
                // outright.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
                {
                    if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.UseBiometric) != Permission.Granted)
                    {
                        return;
                    }
                    else
                    {
                        CheckFingerpritAvailability();
                    }
                }
                else if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.UseFingerprint) != Permission.Granted)
                    {
                        return;
                    }
                    else
                    {
                        CheckFingerpritAvailability();
                    }
                }
                else
                {
                    rl_fingerprint.Visibility = ViewStates.Gone;
                    line.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void CheckFingerpritAvailability()
        {
            try
            {
                // The row is shown whenever fingerprint hardware is present, whether or not any
                // fingerprint is enrolled; enrollment is checked later in
                // SaveFingerprintSelection.
                if (fingerprintManager.IsHardwareDetected)
                {
                    rl_fingerprint.Visibility = ViewStates.Visible;
                    line.Visibility = ViewStates.Visible;
                }
                else
                {
                    rl_fingerprint.Visibility = ViewStates.Gone;
                    line.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }

        }

        private void OnFingerprintClicked(object sender, EventArgs e)
        {
            try
            {
                // Checking the radio here also raises OnFingerprintChecked when its state changes,
                // and that handler calls SaveFingerprintSelection too. Once the flag is stored,
                // the IsFingerEnable guard there turns the second call into a no-op.
                rb_app_pwd.Checked = false;
                rb_fingerprint.Checked = true;
                SaveFingerprintSelection(true);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void OnAppPwdClicked(object sender, EventArgs e)
        {
            try
            {
                // Likewise raises OnAppPwdChecked when the state changes, and that handler also
                // stores false.
                rb_app_pwd.Checked = true;
                rb_fingerprint.Checked = false;
                SavePsdSelection(false);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }

        }

        private void OnFingerprintChecked(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // Only reacts when the radio becomes checked, ignoring the unchecked event caused
                // by the other handler's assignment, so the two handlers do not undo each other.
                if (e.IsChecked)
                {
                    rb_app_pwd.Checked = false;
                    SaveFingerprintSelection(e.IsChecked);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void SaveFingerprintSelection(Boolean fingerChecked)
        {
            try
            {
                // Does nothing once fingerprint is already stored as enabled. With enrolled
                // fingerprints it shows a confirmation alert and stores the flag. With none
                // enrolled it shows a dialog whose Settings button opens the system security
                // settings, and the stored flag is left unchanged.
                if (!UserDetails.IsFingerEnable())
                {
                    if (fingerprintManager.HasEnrolledFingerprints)
                    {
                        Utils.AlertMessageWithTitle(this, Resources.GetString(Resource.String.alert), Resources.GetString(Resource.String.app_login_fingerprint_enable));
                        UserDetails.SaveItem(KEY_FINGERPRINT, fingerChecked);
                    }
                    else
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.MyAlertDialogTheme);
                        AlertDialog alert = builder.Create();
                        alert.SetTitle(Resources.GetString(Resource.String.alert));
                        alert.SetMessage(Resources.GetString(Resource.String.enable_fingerar_id));
                        alert.SetButton2(Resources.GetString(Resource.String.ok), (c, ev) => { alert.Dismiss(); });
                        alert.SetButton(Resources.GetString(Resource.String.settings), (c, ev) => { StartActivity(new Intent(global::Android.Provider.Settings.ActionSecuritySettings)); });
                        // Skips showing the dialog while the activity is finishing.
                        if (!IsFinishing)
                        {
                            alert.Show();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void SavePsdSelection(Boolean psdSelected)
        {
            try
            {
                // Stores the given value under the same KEY_FINGERPRINT flag; both callers pass
                // false, which turns fingerprint login off.
                UserDetails.SaveItem(KEY_FINGERPRINT, psdSelected);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void OnAppPwdChecked(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                if (e.IsChecked)
                {
                    rb_fingerprint.Checked = false;
                    SavePsdSelection(false);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }


        private void OnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // Runs the base back handling and then finishes the activity explicitly.
                base.OnBackPressed();
                Finish();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
    }
}
