/*
 * Internal callback contract: one method reports an item id with its switch state, and the other
 * shows an alert message.
 */
namespace EvveVik.Android.Classes
{
    interface INotifySettings
    {
        void SettingsChange(int itemID, bool switchState);

        void ShowNotificationSettingsAlert(string message);
    }
}
