/*
 * Moves a NotifyPermissionResponse through Android Parcels as four booleans encoded as ints, plus
 * the CallerId string, which sits between SendNotifications and IntSchool.
 */
using Android.OS;
using Android.Runtime;
using EvveVik.Entity;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class NotifyPermissionParceble : Object, IParcelable
    {
        public NotifyPermissionResponse NotifyPermission { get; set; }

        /// <summary>
        /// Used when building an instance to write.
        /// </summary>
        public NotifyPermissionParceble()
        { }

        /// <summary>
        /// Reads APNotify, APNotifyEnabled, SendNotifications, CallerId and IntSchool in
        /// WriteToParcel's order; each flag is true only when its int is 1.
        /// </summary>
        public NotifyPermissionParceble(Parcel parce)
        {
            NotifyPermission = new NotifyPermissionResponse
            {
                APNotify = parce.ReadInt() == 1 ? true : false,
                APNotifyEnabled = parce.ReadInt() == 1 ? true : false,
                SendNotifications = parce.ReadInt() == 1 ? true : false,
                CallerId = parce.ReadString(),
                IntSchool = parce.ReadInt() == 1 ? true : false
            };
        }
        /// <summary>
        /// Exported as CREATOR so Android can rebuild instances.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<NotifyPermissionParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<NotifyPermissionParceble> _creator
            = new GenericParcelableCreator<NotifyPermissionParceble>((parcel) => new NotifyPermissionParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// NotifyPermission must be set before writing.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(NotifyPermission.APNotify ? 1 : 0);
            dest.WriteInt(NotifyPermission.APNotifyEnabled ? 1 : 0);
            dest.WriteInt(NotifyPermission.SendNotifications ? 1 : 0);
            dest.WriteString(NotifyPermission.CallerId);
            // Comparing with true writes 1 only for a true value and 0 otherwise.
            dest.WriteInt(NotifyPermission.IntSchool == true ? 1 : 0);
        }
    }
}
