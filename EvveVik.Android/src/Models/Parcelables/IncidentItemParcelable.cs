/*
 * Lets an IncidentItem travel in Android bundles and intents. WriteToParcel writes its fields to a
 * Parcel and the Parcel constructor reads them back in the same order. The exported CREATOR field
 * gives Android a creator that calls that constructor.
 */
using System;
using System.Globalization;
using Android.OS;
using EvveVik.Entity.Discipline;
using Java.Interop;

namespace EvveVik.Android.Models.Parcelables
{
    public class IncidentItemParcelable : Java.Lang.Object, IParcelable
    {
        public IncidentItem IncidentItem { get; set; }
        public IncidentItemParcelable() { }

        public IncidentItemParcelable(Parcel parce)
        {
            // Reads must mirror WriteToParcel exactly: id, description, date string, then the
            // submitted flag.
            IncidentItem = new IncidentItem
            {
                IncidentId = parce.ReadInt(),
                InfractionDescription = parce.ReadString(),
                IncidentDate = DateTime.Parse(parce.ReadString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                IsSubmitted = parce.ReadInt() == 1 ? true : false
            };
        }

        [ExportField("CREATOR")]
        public static GenericParcelableCreator<IncidentItemParcelable> GetCreator()
        {
            return _creator;
        }

        /// <summary>
        /// Zero means the parcel holds no file descriptors.
        /// </summary>
        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [global::Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(IncidentItem.IncidentId);
            dest.WriteString(IncidentItem.InfractionDescription);
            // The round-trip format keeps the full time of day and DateTimeKind.
            dest.WriteString(IncidentItem.IncidentDate.ToString("o", CultureInfo.InvariantCulture));
            // The flag is stored as 1 or 0; when read back, only 1 counts as submitted.
            dest.WriteInt(IncidentItem.IsSubmitted ? 1 : 0);
        }

        private static readonly GenericParcelableCreator<IncidentItemParcelable> _creator
            = new GenericParcelableCreator<IncidentItemParcelable>((parcel) => { return new IncidentItemParcelable(parcel); });
    }
}
