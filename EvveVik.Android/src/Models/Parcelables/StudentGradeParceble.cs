/*
 * Moves a StudentGrade through a Parcel as section id, section name, course and teacher name.
 * WriteToParcel and the Parcel constructor must keep this order. The exported CREATOR gives
 * Android a creator that calls that constructor.
 */
using System;
using Android.OS;
using EvveVik.Entity.Grades;
using Java.Interop;

namespace EvveVik.Android.Models.Parcelables
{
    public class StudentGradeParceble : Java.Lang.Object, IParcelable
    {
        public StudentGrade StudentGrade { get; set; }

        public StudentGradeParceble() { }

        /// <summary>
        /// Only these four fields are rebuilt; any other StudentGrade members keep their defaults
        /// after unparcelling.
        /// </summary>
        public StudentGradeParceble(Parcel parce)
        {
            StudentGrade = new StudentGrade
            {
                SectionId = parce.ReadInt(),
                SectionName = parce.ReadString(),
                Course = parce.ReadString(),
                TeacherName = parce.ReadString()
            };
        }

        [ExportField("CREATOR")]
        public static GenericParcelableCreator<StudentGradeParceble> GetCreator()
        {
            return _creator;
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [global::Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags)
        {
            // One int then three strings, matching the read order in the Parcel constructor.
            dest.WriteInt(StudentGrade.SectionId);
            dest.WriteString(StudentGrade.SectionName);
            dest.WriteString(StudentGrade.Course);
            dest.WriteString(StudentGrade.TeacherName);
        }

        private static readonly GenericParcelableCreator<StudentGradeParceble> _creator
            = new GenericParcelableCreator<StudentGradeParceble>((parcel) => { return new StudentGradeParceble(parcel); });
    }
}
