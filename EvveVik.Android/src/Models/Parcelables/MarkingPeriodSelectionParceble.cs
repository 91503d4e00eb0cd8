/*
 * Moves a MarkingPeriodSelection through Android Parcels: Grade1Selection, Grade2Selection and
 * CourseOrder as ints, then CommentSelection as an int array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Util;
using EvveVik.Entity;
using Java.Interop;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class MarkingPeriodSelectionParceble : Java.Lang.Object, IParcelable
    {
        public MarkingPeriodSelection MarkingPeriodSelection { get; set; }
        public MarkingPeriodSelectionParceble()
        { }

        /// <summary>
        /// The three ints are read before the array because WriteToParcel writes them first.
        /// </summary>
        public MarkingPeriodSelectionParceble(Parcel parce)
        {
            MarkingPeriodSelection = new MarkingPeriodSelection
            {
                Grade1Selection = parce.ReadInt(),
                Grade2Selection = parce.ReadInt(),
                CourseOrder = parce.ReadInt()
            };
            // The array is copied into a new List, so a written CommentSelection of [3, 7] comes
            // back as a separate two-item list, and an empty list comes back empty.
            var list = parce.CreateIntArray();
            MarkingPeriodSelection.CommentSelection = new List<int>();
            MarkingPeriodSelection.CommentSelection.AddRange(list);
        }
        /// <summary>
        /// Exported as CREATOR so Android can rebuild instances through the parcel constructor.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<MarkingPeriodSelectionParceble> GetCreator()
        {
            return _creator;
        }

        private static readonly GenericParcelableCreator<MarkingPeriodSelectionParceble> _creator
            = new GenericParcelableCreator<MarkingPeriodSelectionParceble>((parcel) => new MarkingPeriodSelectionParceble(parcel));

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// CommentSelection must be non-null because ToArray is called on it.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(MarkingPeriodSelection.Grade1Selection);
            dest.WriteInt(MarkingPeriodSelection.Grade2Selection);
            dest.WriteInt(MarkingPeriodSelection.CourseOrder);
            dest.WriteIntArray(MarkingPeriodSelection.CommentSelection.ToArray());
        }
    }
}
