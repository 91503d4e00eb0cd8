/*
 * Carries a GradeLevelDTO across Android Parcels by writing IsSelected as an int flag, then Id,
 * then Name, and reading them back in the same order.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class GradeLevelDTOParceble : Java.Lang.Object, IParcelable
    {
        public GradeLevelDTO gradeLevel { get; set; }
        public GradeLevelDTOParceble()
        {

        }

        /// <summary>
        /// Reads in the exact order WriteToParcel writes; IsSelected becomes true only when the int
        /// read is 1.
        /// </summary>
        public GradeLevelDTOParceble(Parcel parce)
        {
            gradeLevel = new GradeLevelDTO
            {
                IsSelected = parce.ReadInt() == 1,
                Id = parce.ReadInt(),
                Name = parce.ReadString(),
            };
        }
        /// <summary>
        /// Exported as the static Java field CREATOR, which Android looks up to rebuild instances
        /// from a Parcel.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<GradeLevelDTOParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<GradeLevelDTOParceble> _creator
            = new GenericParcelableCreator<GradeLevelDTOParceble>((parcel) => new GradeLevelDTOParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// gradeLevel must be set first because it is dereferenced here; true is written as 1 and
        /// false as 0.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(gradeLevel.IsSelected ? 1 : 0);
            dest.WriteInt(gradeLevel.Id);
            dest.WriteString(gradeLevel.Name);
        }
    }
}
