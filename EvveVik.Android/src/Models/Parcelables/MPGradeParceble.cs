/*
 * Moves an MPGrade through Android Parcels as Id, Name and Grade, read back in the same order by
 * position.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Util;
using EvveVik.Entity.Grades;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class MPGradeParceble : Java.Lang.Object, IParcelable
    {
        public MPGrade MPGrade { get; set; }
        public MPGradeParceble()
        { }

        /// <summary>
        /// Any change to field order here must be matched in WriteToParcel, because a Parcel has no
        /// field names.
        /// </summary>
        public MPGradeParceble(Parcel parce)
        {
            MPGrade = new MPGrade
            {
                Id = parce.ReadInt(),
                Name = parce.ReadString(),
                Grade = parce.ReadString(),
            };
        }
        /// <summary>
        /// Exported as CREATOR, the static field Android reads to recreate these objects.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<MPGradeParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<MPGradeParceble> _creator
            = new GenericParcelableCreator<MPGradeParceble>((parcel) => new MPGradeParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// MPGrade must be assigned before this runs.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(MPGrade.Id);
            dest.WriteString(MPGrade.Name);
            dest.WriteString(MPGrade.Grade);
        }
    }
}
