/*
 * Moves a SchedulePeriod through Android Parcels as six strings (CourseName, Room, TeacherName,
 * PeriodTime, PeriodNumber, Block), followed by an IsConflict flag.
 */
using System;
using Android.OS;
using Android.Runtime;
using EvveVik.Entity;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class SchedulePeriodParceble : Java.Lang.Object, IParcelable
    {
        public SchedulePeriod SchedulePeriod { get; set; }
        public SchedulePeriodParceble()
        { }

        /// <summary>
        /// All six strings are read before the flag because WriteToParcel writes them first.
        /// Because each value is just a string, swapping any two would silently put values in the
        /// wrong fields.
        /// </summary>
        public SchedulePeriodParceble(Parcel parce)
        {
            SchedulePeriod = new SchedulePeriod
            {
                CourseName = parce.ReadString(),
                Room = parce.ReadString(),
                TeacherName = parce.ReadString(),
                PeriodTime = parce.ReadString(),
                PeriodNumber = parce.ReadString(),
                Block = parce.ReadString(),
                IsConflict = parce.ReadInt() == 1 ? true : false,
            };
        }
        /// <summary>
        /// Exported as CREATOR so Android can rebuild instances.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<SchedulePeriodParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<SchedulePeriodParceble> _creator
            = new GenericParcelableCreator<SchedulePeriodParceble>((parcel) => new SchedulePeriodParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(SchedulePeriod.CourseName);
            dest.WriteString(SchedulePeriod.Room);
            dest.WriteString(SchedulePeriod.TeacherName);
            dest.WriteString(SchedulePeriod.PeriodTime);
            dest.WriteString(SchedulePeriod.PeriodNumber);
            dest.WriteString(SchedulePeriod.Block);
            // Comparing with true writes 1 only for a true value; the constructor maps 1 back to
            // true and anything else to false.
            dest.WriteInt(SchedulePeriod.IsConflict == true ? 1 : 0);
        }
    }
}
