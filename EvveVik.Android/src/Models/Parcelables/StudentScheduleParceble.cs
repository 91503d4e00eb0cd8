/*
 * Moves a StudentSchedule through a Parcel as id, name and selected flag, written and read back in
 * that order. The exported CREATOR rebuilds instances through the Parcel constructor.
 */
using System;
using Android.OS;
using EvveVik.Entity;

namespace EvveVik.Android.Models.Parcelables
{
    public class StudentScheduleParceble : Java.Lang.Object, IParcelable
    {
        public StudentSchedule StudentSchedule { get; set; }
        public StudentScheduleParceble() { }

        /// <summary>
        /// SchedulePeriods is not part of the parcel, so an unparcelled schedule does not get its
        /// periods back. The caller must restore them, as DayScheduleFragment does from its
        /// separate argument list.
        /// </summary>
        public StudentScheduleParceble(Parcel parce)
        {
            StudentSchedule = new StudentSchedule
            {
                Id = parce.ReadInt(),
                Name = parce.ReadString(),
                IsSelected = parce.ReadInt() == 1 ? true : false
            };
        }

        [Java.Interop.ExportField("CREATOR")]
        public static GenericParcelableCreator<StudentScheduleParceble> GetCreator()
        {
            return _creator;
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [global::Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(StudentSchedule.Id);
            dest.WriteString(StudentSchedule.Name);
            dest.WriteInt(StudentSchedule.IsSelected ? 1 : 0);
        }

        private static readonly GenericParcelableCreator<StudentScheduleParceble> _creator
            = new GenericParcelableCreator<StudentScheduleParceble>((parcel) => { return new StudentScheduleParceble(parcel); });
    }
}
