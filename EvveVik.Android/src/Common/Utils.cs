/*
 * Collects static helpers used across the app's screens: a connectivity check, non-cancelable
 * alert dialogs, crash reporting to App Center, retry and unsaved-changes popups, intents that
 * open mail, dialer, map and SMS apps, and byte-size formatting. The dialog helpers skip a null or
 * finishing activity and route their own exceptions to LogException, which shows a connection
 * dialog for network-type errors and reports anything else with user details read from the shared
 * preferences file. The static prefs field is loaded lazily by the logging methods and reassigned
 * by UnAuthorizedAlert; dialogShown is the only other mutable state.
 */
using System;
using System.Net.Http;
using System.Net.Sockets;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.App;
using Android.Util;
using Microsoft.AppCenter.Analytics;
using Android.Content.PM;
using Bumptech.Glide.Load;
using EvveVik.Android.Activities;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using System.Collections.Generic;
using Android.Provider;
using System.IO;
using AndroidX.Activity;
using AndroidX.Fragment.App;

namespace EvveVik.Android.Common
{
    public static class Utils
    {
        /// <summary>
        /// Same "APSharedPreference" file that UserDetails wraps; null until a logging method or
        /// the unauthorized-alert OK button loads it.
        /// </summary>
        static ISharedPreferences prefs;
        /// <summary>
        /// Indexed by the power of 1024 computed in SizeSuffix, so index 2 is MB.
        /// </summary>
        private static readonly string[] SizeSuffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
        /// <summary>
        /// Keeps NetworkMessage to one visible dialog at a time; cleared when that dialog's OK is
        /// pressed or when showing it fails.
        /// </summary>
        public static bool dialogShown = false;

        public static bool IsConnected(Context context)
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            // Below API 23 the older ActiveNetworkInfo is used; from 23 on, the active network's
            // capabilities are checked instead.
            if ((int)Build.VERSION.SdkInt < 23)
            {
                NetworkInfo activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
                return (activeNetworkInfo != null && activeNetworkInfo.IsConnected);
            }
            else
            {
                // With no active network the capabilities come back null and the check returns
                // false; the Internet capability means the network is set up to reach the
                // internet, not that a connection has been validated.
                NetworkCapabilities networkCapabilities = connectivityManager.GetNetworkCapabilities(connectivityManager.ActiveNetwork);
                if (networkCapabilities != null && networkCapabilities.HasCapability(NetCapability.Internet))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Shows a non-cancelable dialog titled with the alert string whose OK button just
        /// dismisses it.
        /// </summary>
        public static void AlertMessage(Activity activity, string serverMessage)
        {
            try
            {
                if (activity != null && !activity.IsFinishing)
                {
                    var builder = new AlertDialog.Builder(activity, global::Android.Resource.Style.ThemeMaterialLightDialogAlert);
                    var alert = builder.Create();

                    alert.SetTitle(activity.Resources.GetString(Resource.String.alert));
                    alert.SetMessage(serverMessage);
                    alert.SetCancelable(false);
                    alert.SetButton(activity.Resources.GetString(Resource.String.ok), (c, ev) =>
                    {
                        alert.Dismiss();
                    });
                    alert.Show();
                }
            }
            catch (Exception ex)
            {
                LogException(activity, ex);
            }
        }

        public static void NetworkMessage(Activity activity)
        {
            try
            {
                if (activity != null && !activity.IsFinishing)
                {
                    // A second call while the first dialog is open does nothing, so repeated
                    // failures do not stack dialogs.
                    if (!dialogShown)
                    {
                        var builder = new AlertDialog.Builder(activity, global::Android.Resource.Style.ThemeMaterialLightDialogAlert);
                        var alert = builder.Create();

                        alert.SetTitle("No Internet");
                        alert.SetMessage("Please check your internet connectivity.");
                        alert.SetCancelable(false);
                        alert.SetButton(activity.Resources.GetString(Resource.String.ok), (c, ev) =>
                        {
                            dialogShown = false;
                            alert.Dismiss();
                        });
                        // The flag is set only when the dialog is actually shown, so a finishing
                        // activity leaves it false.
                        if (!activity.IsFinishing)
                        {
                            dialogShown = true;
                            alert.Show();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Reset so one failed attempt does not block every later network dialog.
                dialogShown = false;
                LogException(activity, ex);
            }
        }

        public static void AlertMessageWithTitle(Activity activity, string title, string message)
        {
            try
            {
                if (activity != null && !activity.IsFinishing)
                {
                    var builder = new AlertDialog.Builder(activity, global::Android.Resource.Style.ThemeMaterialLightDialogAlert);
                    var alert = builder.Create();

                    alert.SetTitle(title);
                    alert.SetMessage(message);
                    alert.SetCancelable(false);
                    alert.SetButton(activity.Resources.GetString(Resource.String.ok), (c, ev) =>
                    {
                        alert.Dismiss();
                    });
                    if (!activity.IsFinishing)
                        alert.Show();
                }
            }
            catch (Exception ex)
            {
                LogException(activity, ex);
            }
        }

        public static void ServiceResponseAlert(Activity activity, string message)
        {
            try
            {
                if (activity != null && !activity.IsFinishing)
                {
                    string servermsg;
                    // Null or empty messages fall back to the unable_to_fetch_data string.
                    if (string.IsNullOrEmpty(message))
                    {
                        servermsg = activity.GetString(Resource.String.unable_to_fetch_data);
                    }
                    else
                    {
                        servermsg = message;
                    }
                    var builder = new AlertDialog.Builder(activity, global::Android.Resource.Style.ThemeMaterialLightDialogAlert);
                    var alert = builder.Create();

                    alert.SetTitle("Unexpected Error");
                    alert.SetMessage(servermsg);
                    alert.SetCancelable(false);
                    alert.SetButton(activity.Resources.GetString(Resource.String.ok), (c, ev) =>
                    {
                        alert.Dismiss();
                    });
                    if (!activity.IsFinishing)
                        alert.Show();
                }
            }
            catch (Exception ex)
            {
                LogException(activity, ex);
            }
        }

        public static void UnAuthorizedAlert(Activity activity)
        {
            try
            {
                if (activity != null && !activity.IsFinishing)
                {
                    var alert = new AlertDialog.Builder(activity, global::Android.Resource.Style.ThemeMaterialLightDialogAlert).Create();

                    alert.SetTitle(activity.Resources.GetString(Resource.String.alert));
                    alert.SetMessage(activity.Resources.GetString(Resource.String.unexpectederromessage));
                    alert.SetCancelable(false);
                    // OK turns off the fingerprint flag that UserDetails.IsFingerEnable reads,
                    // then opens LoginActivity from this activity.
                    alert.SetButton(activity.Resources.GetString(Resource.String.ok), (c, ev) =>
                    {
                        prefs = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);
                        var edit = prefs.Edit();
                        edit.PutBoolean("enabledFingerprint", false);
                        edit.Commit();
                        activity.StartActivity(typeof(LoginActivity));
                    });
                    if (!activity.IsFinishing)
                        alert.Show();
                }
            }
            catch (Exception ex)
            {
                LogException(activity, ex);
            }
        }


        /// <summary>
        /// Network-type failures, including TaskCanceledException because it derives from
        /// OperationCanceledException, are shown to the user as a connection dialog and are not
        /// reported. Everything else goes to App Center with the school code, email and user name
        /// attached.
        /// </summary>
        public static void LogException(Activity activity, Exception ex)
        {
            try
            {
                if (ex is OperationCanceledException || ex is SocketException || ex is HttpRequestException)
                {
                    Utils.AlertMessageWithTitle(activity, "Connection Failed", "There may be a problem in your internet connection. Please try again.");
                }
                else
                {
                    if (prefs == null)
                        prefs = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);

                    // Each value is read twice from preferences; empty or missing values become
                    // "--" so every property has text.
                    string schoolCode = !string.IsNullOrEmpty(prefs.GetString("schoolCode", "")) ? prefs.GetString("schoolCode", "") : "--";
                    string email = !string.IsNullOrEmpty(prefs.GetString("emailID", "")) ? prefs.GetString("emailID", "") : "--";
                    string apUsrname = !string.IsNullOrEmpty(prefs.GetString("userName", "")) ? prefs.GetString("userName", "") : "--";

                    var properties = new Dictionary<string, string>
                {
                    { "SchoolCode", schoolCode },
                    { "Username", email },
                    {"AP User Name", apUsrname }
                };

                    Crashes.TrackError(ex, properties);
                }
            }
            catch (Exception ec)
            {
                LogError("TAG", "Issue=" + ec.Message);
            }
        }

        /// <summary>
        /// Same report as LogException without needing an activity, so no dialog is shown and
        /// network-type exceptions are reported like any other.
        /// </summary>
        public static void LogException_NonActivity(Exception ex)
        {
            try
            {
                if (prefs == null)
                    prefs = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);

                string schoolCode = !string.IsNullOrEmpty(prefs.GetString("schoolCode", "")) ? prefs.GetString("schoolCode", "") : "--";
                string email = !string.IsNullOrEmpty(prefs.GetString("emailID", "")) ? prefs.GetString("emailID", "") : "--";
                string apUsrname = !string.IsNullOrEmpty(prefs.GetString("userName", "")) ? prefs.GetString("userName", "") : "--";

                var properties = new Dictionary<string, string>
            {
                { "SchoolCode", schoolCode },
                { "Username", email },
                {"AP User Name", apUsrname }
            };

                Crashes.TrackError(ex, properties);
            }
            catch (Exception ec)
            {
                LogError("TAG", "Issue in Non-Activity =" + ec.Message);
            }
        }

        /// <summary>
        /// Returns null or empty input unchanged and cuts longer text to maxLength, e.g. ("Hello",
        /// 3) gives "Hel" and ("Hi", 3) gives "Hi"; a negative maxLength makes Substring throw.
        /// </summary>
        public static string TruncateText(string inputText, int maxLength) 
        {
            if (string.IsNullOrEmpty(inputText)) return inputText;
            return inputText.Substring(0, Math.Min(inputText.Length, maxLength));
        }

        public static void LogDebug(string tag, string message)
        {
        }

        public static void LogError(string tag, string message)
        {
        }

        /// <summary>
        /// Each call builds new options: images are cropped to a circle, cached on disk with
        /// Glide's automatic strategy and in memory, and decoded preferring RGB565, which uses two
        /// bytes per pixel and has no alpha.
        /// </summary>
        public static Bumptech.Glide.Request.RequestOptions ImageRequestOptions()
        {
            Bumptech.Glide.Request.RequestOptions options = new Bumptech.Glide.Request.RequestOptions().CircleCrop();
            options.DiskCacheStrategy_T(Bumptech.Glide.Load.Engine.DiskCacheStrategy.Automatic);
            options.SkipMemoryCache(false);
            options.Format_T(DecodeFormat.PreferRgb565);
            return options;
        }

        /// <summary>
        /// Inflates the apiretry layout into a non-cancelable dialog, so only its two buttons close
        /// it: txtNo just dismisses, while txtYes dismisses and then runs action on the UI thread.
        /// </summary>
        internal static void ShowErrorRetryPopup(ComponentActivity appCompatActivity, Action action, string message)
        {
            global::Android.App.AlertDialog errorPopup = new global::Android.App.AlertDialog.Builder(appCompatActivity).Create();
            View popupView = appCompatActivity.LayoutInflater.Inflate(Resource.Layout.apiretry, null);
            popupView.FindViewById<TextView>(Resource.Id.txtAlert).Text = message;
            popupView.FindViewById<TextView>(Resource.Id.txtNo).Click += delegate
            {
                if (errorPopup != null) errorPopup.Dismiss();
            };
            popupView.FindViewById<TextView>(Resource.Id.txtYes).Click += delegate
            {
                if (errorPopup != null) errorPopup.Dismiss();
                action.Invoke();
            };
            errorPopup.SetView(popupView);
            errorPopup.SetCancelable(false);
            errorPopup.Show();
        }

        /// <summary>
        /// Builds a non-cancelable popup from popup_unsavedchanges with the error text hidden. The
        /// btnOK view shows the cancel string and, when tapped, dismisses and finishes the
        /// activity; btnCancel shows the unsaved_selections_message string and only dismisses.
        /// </summary>
        internal static void ShowUnsavedPopup(ComponentActivity appCompatActivity)
        {
            global::Android.App.AlertDialog UnsavedChanges = new global::Android.App.AlertDialog.Builder(appCompatActivity).Create();
            View viewInflater = appCompatActivity.LayoutInflater.Inflate(Resource.Layout.popup_unsavedchanges, null);
            TextView txtYes = (TextView)viewInflater.FindViewById(Resource.Id.btnOK);
            TextView txtNo = (TextView)viewInflater.FindViewById(Resource.Id.btnCancel);
            TextView txtApiErr = (TextView)viewInflater.FindViewById(Resource.Id.txtApiErr);
            txtApiErr.Visibility = ViewStates.Gone;
            txtYes.Text = appCompatActivity.Resources.GetString(Resource.String.cancel);
            txtNo.Text = appCompatActivity.Resources.GetString(Resource.String.unsaved_selections_message);
            UnsavedChanges.SetView(viewInflater);
            UnsavedChanges.SetCancelable(false);
            UnsavedChanges.Show();
            // Handlers added after Show still catch every tap, since clicks are delivered later on
            // the UI thread.
            txtYes.Click += delegate
            {
                if (UnsavedChanges != null)
                {
                    UnsavedChanges.Dismiss();
                    appCompatActivity.Finish();
                }
            };
            txtNo.Click += delegate
            {
                if (UnsavedChanges != null)
                {
                    UnsavedChanges.Dismiss();
                }
            };
        }

        /// <summary>
        /// Sends to any app that accepts "message/rfc822", with the addresses prefilled; NewTask is
        /// required because the intent is started from the application context, not an activity.
        /// </summary>
        internal static void SendEmail(string[] emails)
        {
            var email = new Intent(Intent.ActionSend);
            email.PutExtra(Intent.ExtraEmail, emails);
            email.SetType("message/rfc822");

            ActivityFlags flagactivity = ActivityFlags.ClearTop | ActivityFlags.NewTask;
            email.SetFlags(flagactivity);

            Application.Context.StartActivity(email);
        }

        /// <summary>
        /// ACTION_DIAL opens the dialer with the number filled in but places no call, so no call
        /// permission is needed.
        /// </summary>
        internal static void CallPhone(string phone)
        {
            var call = new Intent(Intent.ActionDial);
            call.SetData(global::Android.Net.Uri.Parse("tel:" + phone));

            ActivityFlags flagactivity = ActivityFlags.ClearTop | ActivityFlags.NewTask;
            call.SetFlags(flagactivity);

            Application.Context.StartActivity(call);
        }

        /// <summary>
        /// Opens whatever app handles the uri's scheme; the flags serve the same
        /// application-context start as SendEmail.
        /// </summary>
        internal static void OpenMap(string uri)
        {

            var call = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri));

            ActivityFlags flagactivity = ActivityFlags.ClearTop | ActivityFlags.NewTask;
            call.SetFlags(flagactivity);

            Application.Context.StartActivity(call);
        }

        /// <summary>
        /// Views the given uri, so the caller chooses the scheme and recipient.
        /// </summary>
        internal static void SendSMS(global::Android.Net.Uri uri)
        {

            var call = new Intent(Intent.ActionView);
            call.SetData(uri);

            ActivityFlags flagactivity = ActivityFlags.ClearTop | ActivityFlags.NewTask;
            call.SetFlags(flagactivity);

            Application.Context.StartActivity(call);
        }

        /// <summary>
        /// Formats a byte count with the unit of its largest power of 1024, e.g. 1536 with one
        /// decimal gives mag 1 and 1536 / 1024 = 1.5, printed "1.5 KB". Negative values get a
        /// leading minus, zero prints "0.0 bytes", and negative decimalPlaces throws.
        /// </summary>
        public static string SizeSuffix(long value, int decimalPlaces = 1)
        {
            if (decimalPlaces < 0) { throw new ArgumentOutOfRangeException("decimalPlaces"); }
            if (value < 0) { return "-" + SizeSuffix(-value, decimalPlaces); }
            if (value == 0) { return string.Format("{0:n" + decimalPlaces + "} bytes", 0); }

            // mag is 0 for bytes, 1 for KB, 2, for MB, etc.
            int mag = (int)Math.Log(value, 1024);

            // 1L << (mag * 10) == 2 ^ (10 * mag) 
            // [i.e. the number of bytes in the unit corresponding to mag]
            decimal adjustedSize = (decimal)value / (1L << (mag * 10));

            // make adjustment when the value is large enough that
            // it would round up to 1000 or more
            if (Math.Round(adjustedSize, decimalPlaces) >= 1000)
            {
                // For example 1024000 bytes gives exactly 1000 KB, which moves up to mag 2 and
                // 1000 / 1024 ≈ 0.98, printed "1.0 MB", so no result reaches 1000 of a unit.
                mag += 1;
                adjustedSize /= 1024;
            }

            // The n format applies the current culture's digit grouping and decimal separator.
            return string.Format("{0:n" + decimalPlaces + "} {1}",
                adjustedSize,
                SizeSuffixes[mag]);
        }
    }
}
