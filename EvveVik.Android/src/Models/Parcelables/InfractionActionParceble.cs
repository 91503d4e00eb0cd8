/*
 * Moves an InfractionAction through Android Parcels as Id, Name, Description, an IsSelected flag,
 * ActionDate and IncidentActionId, in that order.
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
    public class InfractionActionParceble : Java.Lang.Object, IParcelable
    {
        public InfractionAction InfractionAction { get; set; }
        public InfractionActionParceble()
        { }

        /// <summary>
        /// Reads by position, so a new field must be added at the same place here and in
        /// WriteToParcel; IsSelected is true only for an int value of 1.
        /// </summary>
        public InfractionActionParceble(Parcel parcel)
        {
            InfractionAction = new InfractionAction
            {
                Id = parcel.ReadInt(),
                Name = parcel.ReadString(),
                Description = parcel.ReadString(),
                IsSelected = parcel.ReadInt() == 1 ? true : false,
                ActionDate = parcel.ReadString(),
                IncidentActionId = parcel.ReadInt()
            };
        }
        /// <summary>
        /// Exported as CREATOR so Android can rebuild instances through the parcel constructor.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<InfractionActionParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<InfractionActionParceble> _creator
            = new GenericParcelableCreator<InfractionActionParceble>((parcel) => new InfractionActionParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// InfractionAction must be non-null here; the flag is written as 1 for true and 0 for
        /// false.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(InfractionAction.Id);
            dest.WriteString(InfractionAction.Name);
            dest.WriteString(InfractionAction.Description);
            dest.WriteInt(InfractionAction.IsSelected ? 1 : 0);
            dest.WriteString(InfractionAction.ActionDate);
            dest.WriteInt(InfractionAction.IncidentActionId);
        }
    }
}
