/*
 * Moves an Infraction through Android Parcels: five scalar fields first, then its ActionIds list
 * as a string array, read back in the same sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Util;
using EvveVik.Entity;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class InfractionParceble : Java.Lang.Object, IParcelable
    {
        public Infraction Infraction { get; set; }
        public InfractionParceble()
        { }

        /// <summary>
        /// Field order mirrors WriteToParcel; IsSelected is true only when the int read is 1.
        /// </summary>
        public InfractionParceble(Parcel parce)
        {
            Infraction = new Infraction
            {
                Id = parce.ReadInt(),
                Name = parce.ReadString(),
                Description = parce.ReadString(),
                IsSelected = parce.ReadInt() == 1 ? true : false,
                IncidentInfractionId = parce.ReadInt()
            };
            // The array is read after the scalars because WriteToParcel writes it last. It is
            // copied into a fresh List, so ActionIds is never the raw array; for example, a
            // written ["4","9"] comes back as a two-item list.
            var list = parce.CreateStringArray();
            Infraction.ActionIds = new List<string>();
            Infraction.ActionIds.AddRange(list);
        }
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<InfractionParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<InfractionParceble> _creator
            = new GenericParcelableCreator<InfractionParceble>((parcel) => new InfractionParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(Infraction.Id);
            dest.WriteString(Infraction.Name);
            dest.WriteString(Infraction.Description);
            dest.WriteInt(Infraction.IsSelected ? 1 : 0);
            dest.WriteInt(Infraction.IncidentInfractionId);
            // ActionIds must be non-null here, since ToArray is called on it.
            dest.WriteStringArray(Infraction.ActionIds.ToArray());
        }
    }
}
