/*
 * Moves a ScheduleRotationDto through Android Parcels as an int Id then a string Name, read back
 * in that order.
 */
using System;
using Android.OS;
using Android.Runtime;
using EvveVik.Entity;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class ScheduleRotationDtoParceble : Java.Lang.Object, IParcelable
    {
        public ScheduleRotationDto ScheduleRotationDto { get; set; }

        public ScheduleRotationDtoParceble()
        {

        }

        /// <summary>
        /// Reading Name before Id would misread the parcel, so the order must match WriteToParcel.
        /// </summary>
        public ScheduleRotationDtoParceble(Parcel parce)
        {
            ScheduleRotationDto = new ScheduleRotationDto()
            {
                Id = parce.ReadInt(),
                Name = parce.ReadString()
            };
        }
        /// <summary>
        /// Exported as CREATOR, the static field Android reads to rebuild instances.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<ScheduleRotationDtoParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<ScheduleRotationDtoParceble> _creator
            = new GenericParcelableCreator<ScheduleRotationDtoParceble>((parcel) => new ScheduleRotationDtoParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// ScheduleRotationDto must be assigned before this runs.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(ScheduleRotationDto.Id);
            dest.WriteString(ScheduleRotationDto.Name);
        }
    }
}
