/*
 * Runs the two-factor verification screen: it reads the user details passed in the launching
 * intent, requests a code from the view model as soon as the views are ready, and keeps the
 * returned twoFactorId for the verify and resend calls. The entered code is checked locally before
 * it is sent for verification. A valid code can optionally record a "remember me" timestamp in
 * UserDetails. The activity then ends with a result whose extra says whether verification
 * succeeded. An expired code or too many attempts shows a dialog whose OK button ends the activity
 * with a false result.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.TwoAF;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using Kdd.Glide.AppModuleInjector;
using Newtonsoft.Json;

namespace EvveVik.Android.Activities.twoAuth
{
    [Activity(Label = "TwoFactorAuthentication", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class TwoFactorAuthenticationActivity : BaseActivity
    {
        /// <summary>
        /// Keys for the launching intent's extras, read in GetArgmments, plus the key of the
        /// boolean extra written into the result intent.
        /// </summary>
        public const string USERNAME = "username";
        public const string DEVICENAME = "deviceName";
        public const string USERGUID = "userGuid";
        public const string IS_CODE_VERIFIED = "isCodeVerified";

        /// <summary>
        /// Day-first date with a 24-hour clock; the same pattern is used both to write the
        /// remember-me timestamp and to parse it back.
        /// </summary>
        public const string SAVED_DATE_FORMAT = "dd-MM-yyyy HH:mm:ss";
        EditText edtCode;
        LinearLayout llremember;
        TextView btnVerify;
        TextView resend, txtError;
        ImageView checkBox;
        LinearLayout llProgress;
        string username, userGuid, deviceName;
        /// <summary>
        /// Null until GetTwoAFCode succeeds; replaced by each successful resend and passed
        /// unchanged to VerifyCode.
        /// </summary>
        string twoFactorId;

        TwoFactorAuthViewModel viewModel;
        /// <summary>
        /// Starts false and is flipped by each tap on the remember row; only read after a valid
        /// code.
        /// </summary>
        bool isRememerMe;
        /// <summary>
        /// Copied into the result intent by SetResult, so it must be set before SetResult is
        /// called.
        /// </summary>
        bool isCodeVerified = false;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var color = new Color(ContextCompat.GetColor(this, Resource.Color.colorSky));
            Window.SetStatusBarColor(color);
            SetContentView(Resource.Layout.activity_2af);

            try
            {
                // The provider is scoped to this activity and creates the view model through the
                // application-level factory.
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(TwoFactorAuthViewModel))) as TwoFactorAuthViewModel;

                // Extras must be read before InitViews, because InitViews immediately requests a
                // code using username, userGuid and deviceName.
                GetArgmments();
                InitViews();
            }
            catch (Exception ex)
            {
                EvveVik.Android.Common.Utils.LogException(this, ex);
            }
        }
       
        private void GetArgmments()
        {
            try
            {
                // With no extras, the three fields stay null and are passed as null to the code
                // request.
                if (Intent.Extras != null)
                {
                    Bundle bd = Intent.Extras;
                    username = bd.GetString(USERNAME);
                    userGuid = bd.GetString(USERGUID);
                    deviceName = bd.GetString(DEVICENAME);
                }
            }
            catch (Exception ex)
            {
                EvveVik.Android.Common.Utils.LogException(this, ex);
            }

        }

        void InitViews()
        {
            FindViewById<LinearLayout>(Resource.Id.linBack).Click +=
                delegate
                {
                    this.OnBackPressed();
                };

            FindViewById<TextView>(Resource.Id.toolbarTitle).Text =
                GetString(Resource.String.two_af_factor_determination_title);

            try
            {
                llProgress = FindViewById<LinearLayout>(Resource.Id.llProgress);
                llProgress.Visibility = ViewStates.Gone;
                edtCode = FindViewById<EditText>(Resource.Id.edt_code);
                txtError = FindViewById<TextView>(Resource.Id.txtError);
                txtError.Visibility = ViewStates.Invisible;

                llremember = FindViewById<LinearLayout>(Resource.Id.ll_remember);
                btnVerify = FindViewById<TextView>(Resource.Id.btn_verify);
                resend = FindViewById<TextView>(Resource.Id.text_reend);
                checkBox = FindViewById<ImageView>(Resource.Id.imgrememberCheckbox);
                // Wraps the layout-supplied resend label so an underline span can cover its whole
                // text, from index 0 to its length.
                SpannableString content = new SpannableString(resend.Text);
                content.SetSpan(new UnderlineSpan(), 0, content.Length(), 0);
                resend.TextFormatted = content;
                resend.Click += Resend_Click;
                btnVerify.Click += BtnVerify_Click;
                llremember.Click += Llremember_Click;
                // Not awaited, so InitViews returns while the request runs. GetTwoAFCode catches
                // its own exceptions, so the catch below never sees them.
                GetTwoAFCode();

            }
            catch (Exception ex)
            {
                EvveVik.Android.Common.Utils.LogException(this, ex);
            }
        }

        private void Llremember_Click(object sender, EventArgs e)
        {
            try
            {
                // The checkbox image is the only visible sign of the remember state, so the flag
                // and the drawable are always changed together.
                if (isRememerMe)
                {
                    isRememerMe = false;
                    checkBox.SetImageResource(Resource.Drawable.checkbox_normal);
                }
                else
                {
                    isRememerMe = true;
                    checkBox.SetImageResource(Resource.Drawable.ready_for_parent_accept);
                }
            }
            catch (Exception ex)
            {
                EvveVik.Android.Common.Utils.LogException(this, ex);
            }
        }

        private void Resend_Click(object sender, EventArgs e)
        {
            ResendTwoAFCode();
        }

        private void BtnVerify_Click(object sender, EventArgs e)
        {
            ValidateTwoAFCode();
        }

        void ValidateTwoAFCode()
        {
            try
            {
                // Length is measured after trimming the ends only. "  123  " trims to 3 characters
                // and is reported invalid, while "123456" passes. Codes longer than six characters
                // are not rejected here.
                if (edtCode.Text.Trim().Length == 0)
                {
                    txtError.Visibility = ViewStates.Visible;
                    txtError.Text = GetString(Resource.String.otp_required);
                    return;
                }
                else if (edtCode.Text.Trim().Length < 6)
                {
                    txtError.Visibility = ViewStates.Visible;
                    txtError.Text = GetString(Resource.String.optp_invalid);
                    return;
                }
                else
                {
                    txtError.Text = "";
                    txtError.Visibility = ViewStates.Invisible;
                    // Fired without awaiting; VerifyTwoAFCode shows its own progress and errors.
                    VerifyTwoAFCode();
                }
            }
            catch (Exception ex)
            {
                EvveVik.Android.Common.Utils.LogException(this, ex);
            }
        }
        async Task VerifyTwoAFCode()
        {
            AlertDialog alert;
            try
            {
                // When offline, only the network message is shown; the progress overlay is never
                // made visible on this path.
                if (IsInternetAvailable())
                {
                    llProgress.Visibility = ViewStates.Visible;
                    BaseEntity<VerifyCodeResponse> response = await viewModel.VerifyCode(userGuid, twoFactorId, edtCode.Text.Trim(), username);
                    // IsResponseSuccess only says the call itself succeeded; whether the code was
                    // accepted is a separate flag checked next.
                    if (response.IsResponseSuccess)
                    {
                        llProgress.Visibility = ViewStates.Gone;
                        if (response.Response.IsValidCode)
                        {

                            if (isRememerMe)
                            {
                                // Stores local time as text under KEY_2AF_TIMESTAMP. It is then
                                // read back and parsed with the same pattern, so a stored value
                                // that does not match the pattern would throw and be logged by the
                                // catch below.
                                UserDetails.SaveItem(EvveVik.Android.Common.Constants.KEY_2AF_TIMESTAMP, DateTime.Now.ToString(SAVED_DATE_FORMAT, CultureInfo.InvariantCulture));

                                // The value is written and read with InvariantCulture, so the
                                // device's calendar and time separator do not change it, e.g.
                                // "05-03-2024 14:07:09".
                                DateTime dateTimeVal = DateTime.ParseExact(UserDetails.GetItem(EvveVik.Android.Common.Constants.KEY_2AF_TIMESTAMP), SAVED_DATE_FORMAT,
                                               CultureInfo.InvariantCulture);
                                // The parsed value is formatted with the installed UI culture only
                                // for this console line; the stored text is not affected.
                                Console.WriteLine("saved Date="+dateTimeVal.ToString(SAVED_DATE_FORMAT, CultureInfo.InstalledUICulture));
                            }

                            // The flag is set, then the result is attached, then the activity
                            // finishes, so the caller receives true.
                            isCodeVerified = true;
                            SetResult();
                            this.Finish();
                            return;
                        }
                        else
                        {
                            // ClearCode hides and empties the error label, so it has to run before
                            // the server message is put into that label below.
                            ClearCode();
                            llProgress.Visibility = ViewStates.Gone;

                            txtError.Visibility = ViewStates.Visible;
                            
                            txtError.Text = response.Response.Message;

                            // In any other rejection case the screen stays open with the message
                            // shown, so the user can type a new code.
                            if (response.Response.TimeExpired || response.Response.AttemptsExceeded)
                            {
                                // The dialog is only built and shown while the activity is not
                                // already finishing.
                                if (!this.IsFinishing)
                                {
                                    AlertDialog.Builder builder1 = new AlertDialog.Builder(this, Resource.Style.AlertDialog);
                                    // The local alert variable is captured by the OK handler so
                                    // that handler can dismiss it.
                                    alert = builder1.Create();
                                 
                                    alert.SetTitle(GetString(Resource.String.time_expired));
                                    alert.SetMessage(response.Response.Message);
                                    // Not cancelable, so the OK button is the only way out, and it
                                    // always ends the activity with a false result.
                                    alert.SetCancelable(false);
                                    alert.SetButton(Resources.GetString(Resource.String.button_ok), (c, ev) =>
                                    {
                                        alert.Dismiss();
                                        isCodeVerified = false;
                                        SetResult();
                                        this.Finish();
                                    });
                                    if (!this.IsFinishing)
                                    {
                                        alert.Show();
                                    }
                                }

                            }


                        }

                    }
                    else
                    {
                        // An unauthorized response gets its own alert; any other failure shows the
                        // service's response message.
                        if (response.IsUnauthorized)
                        {
                            llProgress.Visibility = ViewStates.Invisible;
                            EvveVik.Android.Common.Utils.UnAuthorizedAlert(this);
                            return;
                        }
                        else
                        {
                            llProgress.Visibility = ViewStates.Invisible;
                            EvveVik.Android.Common.Utils.ServiceResponseAlert(this, response.ResponseMessage);
                            return;
                        }
                    }
                }
                else
                {
                    EvveVik.Android.Common.Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                // Hides the overlay so a failed call does not leave the screen blocked.
                llProgress.Visibility = ViewStates.Gone;
                EvveVik.Android.Common.Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// The result code is always Result.Ok, so callers have to read the IS_CODE_VERIFIED extra
        /// to tell success from failure.
        /// </summary>
        void SetResult()
        {
            Intent nextIntent = new Intent();
            nextIntent.PutExtra(IS_CODE_VERIFIED, isCodeVerified);
            SetResult(Result.Ok, nextIntent);
        }
        /// <summary>
        /// Requests the first code for this screen. On success it only stores the TwoFactorId that
        /// later verify and resend calls need; on failure twoFactorId keeps its previous value.
        /// </summary>
        async Task GetTwoAFCode()
        {
            try
            {
                if (IsInternetAvailable())
                {
                    llProgress.Visibility = ViewStates.Visible;

                    BaseEntity<TwoAFCodeRequest> response = await viewModel.GetCode(username, userGuid, deviceName);
                    if (response.IsResponseSuccess)
                    {
                        llProgress.Visibility = ViewStates.Gone;
                        twoFactorId = response.Response.TwoFactorId;
                    }
                    else
                    {
                        if (response.IsUnauthorized)
                        {
                            llProgress.Visibility = ViewStates.Gone;
                            EvveVik.Android.Common.Utils.UnAuthorizedAlert(this);
                            return;
                        }
                        else
                        {
                            llProgress.Visibility = ViewStates.Gone;
                            EvveVik.Android.Common.Utils.ServiceResponseAlert(this, response.ResponseMessage);
                            return;
                        }
                    }
                }
                else
                {
                    EvveVik.Android.Common.Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                llProgress.Visibility = ViewStates.Gone;
                EvveVik.Android.Common.Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Empties the code field and hides the error label.
        /// </summary>
        void ClearCode()
        {
            edtCode.Text = "";
            txtError.Visibility = ViewStates.Invisible;
            txtError.Text = "";
        }

        /// <summary>
        /// Clears the typed code before asking the server for a new one. A successful call replaces
        /// twoFactorId, so the next verification refers to the newest code. The toast wording
        /// assumes delivery by email.
        /// </summary>
        async Task ResendTwoAFCode()
        {
            try
            {
                if (IsInternetAvailable())
                {
                    // Runs only when online, so an offline tap keeps whatever the user had typed.
                    ClearCode();
                    llProgress.Visibility = ViewStates.Visible;
                    BaseEntity<TwoAFCodeRequest> response = await viewModel.ResendCode(username, userGuid, twoFactorId, deviceName);
                    if (response.IsResponseSuccess)
                    {
                        llProgress.Visibility = ViewStates.Gone;
                        twoFactorId = response.Response.TwoFactorId;
                        Toast.MakeText(this, "Verification code has been sent to your registered email address.", ToastLength.Long).Show();
                        Console.WriteLine("resend done");
                    }
                    else
                    {
                        if (response.IsUnauthorized)
                        {
                            llProgress.Visibility = ViewStates.Gone;
                            EvveVik.Android.Common.Utils.UnAuthorizedAlert(this);
                            return;
                        }
                        else
                        {
                            llProgress.Visibility = ViewStates.Gone;
                            EvveVik.Android.Common.Utils.ServiceResponseAlert(this, response.ResponseMessage);
                            return;
                        }
                    }
                }
                else
                {
                    EvveVik.Android.Common.Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                llProgress.Visibility = ViewStates.Gone;
                EvveVik.Android.Common.Utils.LogException(this, ex);
            }
        }
    }
}
