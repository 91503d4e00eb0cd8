// Stand-in for AndroidX.Core.Hardware.Fingerprint.FingerprintManagerCompat: the phone's fingerprint sensor (phone stand-in).
using System;
using Android.Content;
using Android.OS;

namespace AndroidX.Core.Hardware.Fingerprint
{
    /// <summary>Hardware and enrolment come from the phone; Authenticate waits for the phone's `finger ok|fail`.</summary>
    public class FingerprintManagerCompat : Java.Lang.Object
    {
        FingerprintManagerCompat() { }

        public static FingerprintManagerCompat From(Context context) => new FingerprintManagerCompat();

        public bool IsHardwareDetected => StandIn.Device.FingerprintHardware;

        public bool HasEnrolledFingerprints => StandIn.Device.FingerprintHardware && StandIn.Device.FingerEnrolled;

        /// <summary>
        /// Waits for a finger: a recognised one gives OnAuthenticationSucceeded (with the crypto object), an
        /// unrecognised one OnAuthenticationFailed (and keeps waiting); cancelling the signal ends the wait.
        /// </summary>
        public void Authenticate(CryptoObject crypto, int flags, AndroidX.Core.OS.CancellationSignal cancel, AuthenticationCallback callback, Handler handler)
        {
            if (cancel != null && cancel.IsCanceled)
                return;
            if (!HasEnrolledFingerprints)
            {
                callback.OnAuthenticationError(1, new Java.Lang.String("Fingerprint hardware not available."));
                return;
            }
            StandIn.Device.AwaitFinger(ok =>
            {
                if (ok)
                    callback.OnAuthenticationSucceeded(new AuthenticationResult(crypto));
                else
                    callback.OnAuthenticationFailed();
            }, () => cancel != null && cancel.IsCanceled);
        }

        public class CryptoObject : Java.Lang.Object
        {
            public CryptoObject(Javax.Crypto.Cipher cipher) { Cipher = cipher; }

            public Javax.Crypto.Cipher Cipher { get; }
        }

        public sealed class AuthenticationResult : Java.Lang.Object
        {
            public AuthenticationResult(CryptoObject crypto) { CryptoObject = crypto; }

            public CryptoObject CryptoObject { get; }
        }

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString) { }
            public virtual void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString) { }
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
            public virtual void OnAuthenticationFailed() { }
        }
    }
}
