/*
 * Moves a StudentDemoFieldResponse through a Parcel as the selected flag, field id and field name,
 * written and read back in that order. The exported CREATOR rebuilds instances through the Parcel
 * constructor.
 */
using System;
using Android.OS;
using EvveVik.Entity;
using Java.Interop;

namespace EvveVik.Android.Models.Parcelables
{
    public class StudentDemoFieldParceble : Java.Lang.Object, IParcelable
    {
        public StudentDemoFieldResponse StudentDemoFieldResponse { get; set; }

        public StudentDemoFieldParceble() { }

        /// <summary>
        /// The selection flag is read first as an int; only 1 means selected and any other value
        /// gives false.
        /// </summary>
        public StudentDemoFieldParceble(Parcel parce)
        {
            StudentDemoFieldResponse = new StudentDemoFieldResponse
            {
                IsSelected = parce.ReadInt() == 1 ? true : false,
                FieldId = parce.ReadInt(),
                FieldName = parce.ReadString()
            };
        }

        [ExportField("CREATOR")]
        public static GenericParcelableCreator<StudentDemoFieldParceble> GetCreator()
        {
            return _creator;
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [global::Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags)
        {
            // Booleans are written as ints here, 1 for true and 0 for false.
            dest.WriteInt(StudentDemoFieldResponse.IsSelected ? 1 : 0);
            dest.WriteInt(StudentDemoFieldResponse.FieldId);
            dest.WriteString(StudentDemoFieldResponse.FieldName);
        }

        private static readonly GenericParcelableCreator<StudentDemoFieldParceble> _creator
            = new GenericParcelableCreator<StudentDemoFieldParceble>((parcel) => { return new StudentDemoFieldParceble(parcel); });
    }

}
