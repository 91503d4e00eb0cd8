/*
 * Shows MPGrade items as tappable cells, each with the grade text returned by GetGrade and the
 * item's name. A tap travels from the holder's click handler through OnClick to the ItemClick
 * event, carrying the cell's position. Exceptions raised while binding, or by a subscriber, are
 * logged through Utils.LogException rather than thrown.
 */
using System;
using System.Collections.Generic;
using EvveVik.Android.Common;
using EvveVik.Entity.Grades;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Adapters
{
    class CourseGradesGridAdapter : RecyclerView.Adapter
    {
        private readonly Activity activity;
        private readonly List<MPGrade> data;
        public event EventHandler<int> ItemClick;

        public CourseGradesGridAdapter(Activity activity, List<MPGrade> _data)
        {
            this.activity = activity;
            data = _data;
        }

        public override int ItemCount => data.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                CourseGradesNestedHolder mholder = holder as CourseGradesNestedHolder;
                MPGrade data = this.data[position];
                mholder.GradeId.Text = data.GetGrade();
                mholder.Name.Text = data.Name;
            }
            catch (Exception e)
            {
                Utils.LogException(activity, e);
            }
        }
        /// <summary>
        /// Without a subscriber a tap does nothing. An exception from a subscriber is caught here,
        /// so it does not escape the click callback.
        /// </summary>
        private void OnClick(int position)
        {
            try
            {
                if (ItemClick != null)
                    ItemClick(this, position);
            }
            catch (Exception exception)
            {
                Utils.LogException(activity, exception);
            }

        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_course_grade_h_item, parent, false);
            return new CourseGradesNestedHolder(itemView, OnClick);
        }

        private class CourseGradesNestedHolder : RecyclerView.ViewHolder
        {
            public TextView GradeId { get; set; }
            public TextView Name { get; set; }

            public CourseGradesNestedHolder(View itemView, Action<int> listener) : base(itemView)
            {
                GradeId = itemView.FindViewById<TextView>(Resource.Id.course_term_grade_id);
                Name = itemView.FindViewById<TextView>(Resource.Id.term_grade_id_name);

                // LayoutPosition is read when the tap happens, so a recycled holder reports the
                // row it currently shows.
                itemView.Click += (sender, e) => listener(LayoutPosition);
            }
        }
    }
}
