/*
 * Moves a ScheduleSettingSelectionDto through Android Parcels as its CourseLengthId int, followed
 * by the SelectedRotations list as an int array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Content;
using Android.Util;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using EvveVik.Entity;

namespace EvveVik.Android.Models.Parcelables
{
    public class ScheduleSettingSelectionDtoParceble : Java.Lang.Object, IParcelable
    {
        public ScheduleSettingSelectionDto ScheduleSettingSelectionDto { get; set; }
        public ScheduleSettingSelectionDtoParceble()
        { }

        /// <summary>
        /// CourseLengthId is read first because WriteToParcel writes it before the array.
        /// </summary>
        public ScheduleSettingSelectionDtoParceble(Parcel parce)
        {
            ScheduleSettingSelectionDto = new ScheduleSettingSelectionDto
            { 
                CourseLengthId = parce.ReadInt()
            };
            // The array is copied into a new List; a written [2, 5] becomes a two-item
            // SelectedRotations, and an empty list comes back empty.
            var list = parce.CreateIntArray();
            ScheduleSettingSelectionDto.SelectedRotations = new List<int>();
            ScheduleSettingSelectionDto.SelectedRotations.AddRange(list);
        }
        /// <summary>
        /// Exported as CREATOR so Android can call the parcel constructor.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<ScheduleSettingSelectionDtoParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<ScheduleSettingSelectionDtoParceble> _creator 
            = new GenericParcelableCreator<ScheduleSettingSelectionDtoParceble>((parcel) => new ScheduleSettingSelectionDtoParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(ScheduleSettingSelectionDto.CourseLengthId);
            // SelectedRotations must be non-null because ToArray is called on it.
            dest.WriteIntArray(ScheduleSettingSelectionDto.SelectedRotations.ToArray());
        }
    }
}
