/*
 * Moves a Place through Android Parcels as Id, Name, Description, an IsSelected flag and
 * IncidentLocationId, in one fixed order.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using EvveVik.Entity;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class PlaceParceble : Java.Lang.Object, IParcelable
    {
        public Place Place { get; set; }
        public PlaceParceble()
        { }

        /// <summary>
        /// The order must match WriteToParcel exactly; IsSelected is true only when the int read is
        /// 1.
        /// </summary>
        public PlaceParceble(Parcel parce)
        {
            Place = new Place
            {
                Id = parce.ReadInt(),
                Name = parce.ReadString(),
                Description = parce.ReadString(),
                IsSelected = parce.ReadInt() == 1 ? true : false,
                IncidentLocationId = parce.ReadInt()
            };
        }
        /// <summary>
        /// Exported as CREATOR, the field Android reads to recreate instances.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<PlaceParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<PlaceParceble> _creator
            = new GenericParcelableCreator<PlaceParceble>((parcel) => new PlaceParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// Place must be set first; true is written as 1 and false as 0.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(Place.Id);
            dest.WriteString(Place.Name);
            dest.WriteString(Place.Description);
            dest.WriteInt(Place.IsSelected ? 1 : 0);
            dest.WriteInt(Place.IncidentLocationId);
        }
    }
}
