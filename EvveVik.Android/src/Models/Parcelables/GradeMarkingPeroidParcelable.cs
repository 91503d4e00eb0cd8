/*
 * Carries a GradeMarkingPeroid through Android Parcels as two ints, ApMarkingPeriodId and MpId,
 * followed by the strings Char25, Char5, Char3 and Type. The parcel constructor and WriteToParcel
 * must list these six fields in the same order, because a Parcel has no field names and is read
 * purely by position.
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
    public class GradeMarkingPeroidParcelable : Java.Lang.Object, IParcelable
    {
        public GradeMarkingPeroid GradeMarkingPeroid { get; set; }
        /// <summary>
        /// Used when building an instance to write; GradeMarkingPeroid must be assigned before
        /// WriteToParcel runs.
        /// </summary>
        public GradeMarkingPeroidParcelable()
        { }

        public GradeMarkingPeroidParcelable(Parcel parce)
        {
            GradeMarkingPeroid = new GradeMarkingPeroid
            {
                ApMarkingPeriodId = parce.ReadInt(),
                MpId = parce.ReadInt(),
                Char25 = parce.ReadString(),
                Char5 = parce.ReadString(),
                Char3 = parce.ReadString(),
                Type = parce.ReadString()
            };
        }
        /// <summary>
        /// Android finds this through the exported static CREATOR field and calls back into the
        /// parcel constructor.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<GradeMarkingPeroidParcelable> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<GradeMarkingPeroidParcelable> _creator
            = new GenericParcelableCreator<GradeMarkingPeroidParcelable>((parcel) => new GradeMarkingPeroidParcelable(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(GradeMarkingPeroid.ApMarkingPeriodId);
            dest.WriteInt(GradeMarkingPeroid.MpId);
            dest.WriteString(GradeMarkingPeroid.Char25);
            dest.WriteString(GradeMarkingPeroid.Char5);
            dest.WriteString(GradeMarkingPeroid.Char3);
            dest.WriteString(GradeMarkingPeroid.Type);
        }
    }
}
