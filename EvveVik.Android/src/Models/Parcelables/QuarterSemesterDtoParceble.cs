/*
 * Moves a ScheduleRotationDto, held as CourseLengthNames, through Android Parcels as an int Id
 * followed by a string Name.
 */
using System;
using Android.OS;
using Android.Runtime;
using EvveVik.Entity;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class QuarterSemesterDtoParceble : Java.Lang.Object, IParcelable
    {
        public ScheduleRotationDto CourseLengthNames { get; set; }

        /// <summary>
        /// Used when building an instance to write.
        /// </summary>
        public QuarterSemesterDtoParceble()
        { }

        /// <summary>
        /// Uses the same Id-then-Name layout as ScheduleRotationDtoParceble; reads must stay in
        /// WriteToParcel's order.
        /// </summary>
        public QuarterSemesterDtoParceble(Parcel parce)
        {
            CourseLengthNames = new ScheduleRotationDto
            {
                Id = parce.ReadInt(),
                Name = parce.ReadString()
            };
        }
        /// <summary>
        /// Exported as CREATOR so Android can rebuild instances.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<QuarterSemesterDtoParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<QuarterSemesterDtoParceble> _creator
            = new GenericParcelableCreator<QuarterSemesterDtoParceble>((parcel) => new QuarterSemesterDtoParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// CourseLengthNames must be set before writing.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(CourseLengthNames.Id);
            dest.WriteString(CourseLengthNames.Name);
        }
    }
}
