/*
 * Moves a NotifySettingsResponse through Android Parcels as an int ID followed by the
 * RecipientType, MessageType, NotificationTo and SendNotification strings.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Util;
using EvveVik.Entity;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class NotifySettingsParceble : Java.Lang.Object, IParcelable
    {
        public NotifySettingsResponse NotifySetting { get; set; }

        public NotifySettingsParceble()
        { }

        /// <summary>
        /// Reads in WriteToParcel's order; SendNotification is read as a string, like the three
        /// fields before it.
        /// </summary>
        public NotifySettingsParceble(Parcel parce)
        {
            NotifySetting = new NotifySettingsResponse
            {
                ID = parce.ReadInt(),
                RecipientType = parce.ReadString(),
                MessageType = parce.ReadString(),
                NotificationTo = parce.ReadString(),
                SendNotification = parce.ReadString()
            };
        }
        /// <summary>
        /// Exported as CREATOR so Android can call the parcel constructor.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<NotifySettingsParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<NotifySettingsParceble> _creator
            = new GenericParcelableCreator<NotifySettingsParceble>((parcel) => new NotifySettingsParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// NotifySetting must be set first; the four strings follow the ID in the same order the
        /// constructor reads them.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(NotifySetting.ID);
            dest.WriteString(NotifySetting.RecipientType);
            dest.WriteString(NotifySetting.MessageType);
            dest.WriteString(NotifySetting.NotificationTo);
            dest.WriteString(NotifySetting.SendNotification);
        }
    }
}
