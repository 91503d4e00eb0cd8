/*
 * Carries a StudentBase through a Parcel. WriteToParcel writes Id, Name and APId, and the Parcel
 * constructor reads them back in that order. The static CREATOR field exported to Java lets
 * Android build instances from a parcel.
 */
using System;
using Android.OS;
using EvveVik.Entity.Common;
using Java.Interop;

namespace EvveVik.Android.Models.Parcelables
{
    public class StudentBaseParceble : Java.Lang.Object, IParcelable
    {
        public StudentBase StudentBase { get; set; }

        public StudentBaseParceble() { }

        /// <summary>
        /// Changing the order or type of a read here without the same change in WriteToParcel
        /// misreads every later field.
        /// </summary>
        public StudentBaseParceble(Parcel parce)
        {
            StudentBase = new StudentBase
            {
                Id = parce.ReadInt(),
                Name = parce.ReadString(),
                APId = parce.ReadString()
            };
        }

        /// <summary>
        /// Exported as a Java static field because Android looks up CREATOR by that name when
        /// unparcelling.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<StudentBaseParceble> GetCreator()
        {
            return _creator;
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [global::Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(StudentBase.Id);
            dest.WriteString(StudentBase.Name);
            dest.WriteString(StudentBase.APId);
        }

        private static readonly GenericParcelableCreator<StudentBaseParceble> _creator
            = new GenericParcelableCreator<StudentBaseParceble>((parcel) => { return new StudentBaseParceble(parcel); });
    }
}
