/*
 * Moves a StaffWithSelection through Android Parcels as StaffId, StaffName, Initials, an
 * IsSelected flag, FullName and IncidentTeacherId, in that fixed order.
 */
using System;
using Android.OS;
using Android.Runtime;
using EvveVik.Entity.Common;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class StaffSelectionParceble : Java.Lang.Object, IParcelable
    {
        public StaffWithSelection StaffWithSelection { get; set; }
        public StaffSelectionParceble()
        { }

        /// <summary>
        /// Reads must mirror WriteToParcel. StaffName, Initials and FullName are all strings, so
        /// reordering them would not fail but would swap their values. IsSelected is true only for
        /// an int value of 1.
        /// </summary>
        public StaffSelectionParceble(Parcel parce)
        {
            StaffWithSelection = new StaffWithSelection
            {
                StaffId = parce.ReadInt(),
                StaffName = parce.ReadString(),
                Initials = parce.ReadString(),
                IsSelected = parce.ReadInt() == 1 ? true : false,
                FullName = parce.ReadString(),
                IncidentTeacherId = parce.ReadInt()
            };
        }
        /// <summary>
        /// Exported as CREATOR so Android can rebuild instances.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<StaffSelectionParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<StaffSelectionParceble> _creator
            = new GenericParcelableCreator<StaffSelectionParceble>((parcel) => new StaffSelectionParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// StaffWithSelection must be set before writing; the flag is written as 1 or 0.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(StaffWithSelection.StaffId);
            dest.WriteString(StaffWithSelection.StaffName);
            dest.WriteString(StaffWithSelection.Initials);
            dest.WriteInt(StaffWithSelection.IsSelected ? 1 : 0);
            dest.WriteString(StaffWithSelection.FullName);
            dest.WriteInt(StaffWithSelection.IncidentTeacherId);
        }
    }
}
