using Android.Content;
using EvveVik.Android.Fragments.Notify;
using EvveVik.Entity;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Java.Lang;
using System.Collections.Generic;
using System.Linq;

namespace EvveVik.Android.Adapters.PageAdapter
{
    /// <summary>
    /// Three fixed tabs. Each tab lists the settings for one recipient type.
    /// </summary>
    public class NotifySettingPageAadapter : FragmentPagerAdapter
    {
        #region Declarations

        readonly List<string> titles;
        readonly List<NotifySettingsResponse> notifySettingsResponse;
        readonly AppCompatActivity? activity;
        #endregion

        #region Constructor

        public NotifySettingPageAadapter(List<string> _titles, FragmentManager _fragmentManage, List<NotifySettingsResponse> _notifySettingsResponse, AppCompatActivity? _activity) : base(_fragmentManage)
        {
            titles = _titles;
            notifySettingsResponse = _notifySettingsResponse;
            activity = _activity;
        }
        #endregion

        #region Methods

        public override int Count => 3;

        public override Fragment GetItem(int position)
        {
            Fragment fragment;

            // Position 0 is student, 1 is contact, and anything else is staff. The type is matched
            // ignoring case, so the differing casing of these literals has no effect.
            if (position == 0)
            {
                var studentLists = GetListForTabs("student");
                
                fragment = NotifySettingFragment.NewInstance(titles[position], studentLists);
            }
            else if (position == 1)
            {
                var contactLists = GetListForTabs("Contact");

                fragment = NotifySettingFragment.NewInstance(titles[position], contactLists);
            }
            else
            {
                var staffLists = GetListForTabs("staff");

                fragment = NotifySettingFragment.NewInstance(titles[position], staffLists);
            }
            return fragment;
        }

        /// <summary>
        /// Builds a sectioned list in this order: SMS header, Text rows, email header, E-Mail rows,
        /// voice header, Voice rows. Header rows have ID 0 and an empty MessageType, and their
        /// label is in SendNotification.
        /// </summary>
        List<NotifySettingsResponse> GetListForTabs(string type)
        {
            // MessageType is compared exactly and with case, so other message types are dropped.
            // For example, 2 Text, 0 E-Mail and 1 Voice entries give 6 rows, because every header
            // is added even when its section is empty.
            var filteredNotifySettingsResponse = notifySettingsResponse.Where(x => string.Equals(x.RecipientType, type, System.StringComparison.OrdinalIgnoreCase)).ToList();

            var addedListsLists = new List<NotifySettingsResponse>();

            var textData = filteredNotifySettingsResponse.Where(x => x.MessageType == "Text").ToList();

            var emailData = filteredNotifySettingsResponse.Where(x => x.MessageType == "E-Mail").ToList();

            var voiceData = filteredNotifySettingsResponse.Where(x => x.MessageType == "Voice").ToList();

            addedListsLists.Add(new NotifySettingsResponse { ID = 0, MessageType = "", NotificationTo = "", RecipientType = "", SendNotification = activity.Resources.GetString(Resource.String.sms) });

            addedListsLists.AddRange(textData);

            addedListsLists.Add(new NotifySettingsResponse { ID = 0, MessageType = "", NotificationTo = "", RecipientType = "", SendNotification = activity.Resources.GetString(Resource.String.email) });

            addedListsLists.AddRange(emailData);

            addedListsLists.Add(new NotifySettingsResponse { ID = 0, MessageType = "", NotificationTo = "", RecipientType = "", SendNotification = activity.Resources.GetString(Resource.String.voice_text) });

            addedListsLists.AddRange(voiceData);

            return addedListsLists;
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(titles[position]);
        }
        #endregion
    }
}
