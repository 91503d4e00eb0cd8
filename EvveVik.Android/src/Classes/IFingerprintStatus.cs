/*
 * Callback contract with three outcomes: fingerprint failure, fingerprint success, and an error
 * that carries an integer id and a message.
 */
namespace EvveVik.Android.Classes
{
    public interface IFingerprintStatus
    {
        void FailedFingerPrint();

        void SuccessFingerPrint();

        void ErrorMessageFingerPrint(int id, string message);
    }
}
