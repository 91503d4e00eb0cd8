/*
 * Receives fingerprint authentication callbacks and forwards each one to an IFingerprintStatus
 * listener. A match becomes SuccessFingerPrint, a rejected finger becomes FailedFingerPrint, and
 * both errors and help hints become ErrorMessageFingerPrint with the platform's message id and
 * text.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Security.Keystore;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Hardware.Fingerprint;

namespace EvveVik.Android.Classes
{
    class FingerprintHandler : FingerprintManagerCompat.AuthenticationCallback
    {
        private readonly Activity activity;
        private readonly IFingerprintStatus listner;

        public FingerprintHandler(Activity _activity, IFingerprintStatus _listner)
        {
            activity = _activity;
            listner = _listner;
        }

        public override void OnAuthenticationSucceeded(FingerprintManagerCompat.AuthenticationResult result)
        {
            try
            {
                // When the result carries a cipher, a padding or block-size error is reported as a
                // failed attempt instead of a success; without a cipher, success is reported
                // directly.
                if (result.CryptoObject.Cipher != null)
                {
                    try
                    {
                        ReportSuccess();
                    }
                    catch (Javax.Crypto.BadPaddingException)
                    {
                        ReportAuthenticationFailed();
                    }
                    catch (Javax.Crypto.IllegalBlockSizeException)
                    {
                        ReportAuthenticationFailed();
                    }
                }
                else
                {
                    ReportSuccess();
                }
            }
            catch (Java.Lang.Exception e)
            {
                // Java exceptions raised while reporting are logged against the activity and not
                // rethrown.
                Common.Utils.LogException(activity, e);
            }
        }

        void ReportSuccess()
        {
            listner.SuccessFingerPrint();
        }

        void ReportScanFailure(int errMsgId, string errorMessage)
        {
            listner.ErrorMessageFingerPrint(errMsgId, errorMessage);
        }

        void ReportAuthenticationFailed()
        {
            listner.FailedFingerPrint();
        }

        public override void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString)
        {
            ReportScanFailure(errMsgId, errString.ToString());
        }

        public override void OnAuthenticationFailed()
        {
            ReportAuthenticationFailed();
        }

        public override void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString)
        {
            // Help hints reach the listener through the same method as errors, told apart only by
            // their message id and text.
            ReportScanFailure(helpMsgId, helpString.ToString());
        }
    }

}
