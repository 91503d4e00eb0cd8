/*
 * Shows a course section's attendance totals as a plain list. Each row pairs an attendance code
 * description with its count, and a divider separates the rows. Items come from the list passed at
 * construction. Binding errors are logged rather than thrown, and no click handling is attached.
 */
using System;
using System.Collections.Generic;
using EvveVik.Android.Common;
using EvveVik.Entity;
using EvveVik.Entity.Grades;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Adapters
{
    class CourseAttendanceAdapter : RecyclerView.Adapter
    {
        private readonly Activity activity;
        private readonly List<SectionAttendance> data;

        public CourseAttendanceAdapter(Activity activity, List<SectionAttendance> _list)
        {
            data = _list;
            this.activity = activity;
        }

        public override int ItemCount => data.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                CourseGradesNestedHolder mholder = holder as CourseGradesNestedHolder;
                // The local name shadows the field, so this.data is needed below to reach the
                // whole list.
                SectionAttendance data = this.data[position];
                mholder.Name.Text = data.AttendanceCodeDescription;
                mholder.Value.Text = data.Count.ToString();

                // Only the last row hides its divider: with 3 entries, positions 0 and 1 show it
                // and position 2 does not.
                if (this.data.Count == (position + 1))
                    mholder.Divider.Visibility = ViewStates.Gone;
                else
                    mholder.Divider.Visibility = ViewStates.Visible;
            }
            catch (Exception e)
            {
                Utils.LogException(activity, e);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_course_attendance, parent, false);
            return new CourseGradesNestedHolder(itemView);
        }

        /// <summary>
        /// Private to this adapter. It shares its name with the holder in CourseGradesGridAdapter
        /// but holds different views.
        /// </summary>
        private class CourseGradesNestedHolder : RecyclerView.ViewHolder
        {
            public TextView Name { get; set; }
            public TextView Value { get; set; }
            public View Divider { get; set; }

            public CourseGradesNestedHolder(View itemView) : base(itemView)
            {
                Name = itemView.FindViewById<TextView>(Resource.Id.txt_name);
                Value = itemView.FindViewById<TextView>(Resource.Id.txt_value);
                Divider = itemView.FindViewById<View>(Resource.Id.divider_view);
            }
        }
    }
}
