/*
 * Shows one row per StudentGrade with its course, teacher, first two marking-period grades and
 * names, and an optional HTML comment. OnCreateViewHolder inflates the row and gives the holder a
 * callback, and OnBindViewHolder fills the row from the list passed to the constructor. A tap goes
 * from the holder's click handler to OnClick, which raises ItemClick with the StudentGrade at the
 * tapped position. Any exception while binding is passed to Common.Utils.LogException instead of
 * escaping to RecyclerView.
 */
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Text;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Common;
using EvveVik.Entity.Grades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvveVik.Android.Adapters
{
    class GradesAdapter : RecyclerView.Adapter
    {
        readonly Activity activity;
        /// <summary>
        /// The list is kept by reference, not copied, so later changes to it show up the next time
        /// a row is bound.
        /// </summary>
        readonly List<StudentGrade> Data;
        public event EventHandler<StudentGrade> ItemClick;

        internal GradesAdapter(Activity activity, List<StudentGrade> content)
        {
            this.activity = activity;
            Data = content;
        }

        /// <summary>
        /// A null list gives zero rows rather than an exception.
        /// </summary>
        public override int ItemCount => Data != null ? Data.Count : 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                GradesAdapterHolder item = (GradesAdapterHolder)holder;
                var itemValue = Data[position];
                item.SubjectName.Text = itemValue.Course;
                item.TeacherName.Text = itemValue.TeacherName;
                // Trimming makes a comment of only whitespace count as empty, so the comment view
                // is hidden for it below.
                string commentString = itemValue.GetFullCommentString().Trim();
                // A missing marking-period grade shows as empty text.
                var firstGrade = itemValue.MPGrades.ElementAtOrDefault(0);
                var secondGrade = itemValue.MPGrades.ElementAtOrDefault(1);
                item.FirstGradeID.Text = firstGrade?.GetGrade() ?? string.Empty;
                item.SecondGradeID.Text = secondGrade?.GetGrade() ?? string.Empty;
                item.FirstMP.Text = firstGrade?.Name ?? string.Empty;
                item.SecondMP.Text = secondGrade?.Name ?? string.Empty;

                if (!string.IsNullOrEmpty(commentString))
                {
                    // The comment is parsed as HTML, so markup in it is shown as styled text
                    // rather than as tags.
                    item.Comment.SetText(HtmlCompat.FromHtml(commentString, HtmlCompat.FromHtmlModeLegacy), TextView.BufferType.Normal);
                    item.Comment.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Gone takes no space in the row. The view must be set on every bind because a
                    // recycled holder may still show an earlier row's comment.
                    item.Comment.Visibility = ViewStates.Gone;
                }

                // Only the last row shows the divider. With three grades, position 2 gives 2 + 1
                // == 3 and shows it, while positions 0 and 1 hide it.
                if (Data.Count == position + 1) { item.Divider.Visibility = ViewStates.Visible; }
                else { item.Divider.Visibility = ViewStates.Gone; }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        void OnClick(int position)
        {
            ItemClick?.Invoke(this, Data[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new GradesAdapterHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.GradesAdapter, parent, false), OnClick);
        }

        public class GradesAdapterHolder : RecyclerView.ViewHolder
        {
            public TextView SubjectName { get; private set; }
            public TextView TeacherName { get; private set; }
            public TextView Comment { get; private set; }
            public TextView FirstGradeID { get; private set; }
            public TextView SecondGradeID { get; private set; }
            public TextView FirstMP { get; private set; }
            public TextView SecondMP { get; private set; }
            public View Divider { get; private set; }

            public GradesAdapterHolder(View itemView, Action<int> listener) : base(itemView)
            {
                SubjectName = itemView.FindViewById<TextView>(Resource.Id.txtSubjectName);
                TeacherName = itemView.FindViewById<TextView>(Resource.Id.txtTeacherName);
                Comment = itemView.FindViewById<TextView>(Resource.Id.txtComment);
                FirstGradeID = itemView.FindViewById<TextView>(Resource.Id.firstgradeid);
                SecondGradeID = itemView.FindViewById<TextView>(Resource.Id.secondgradeid);
                FirstMP = itemView.FindViewById<TextView>(Resource.Id.firstmp);
                SecondMP = itemView.FindViewById<TextView>(Resource.Id.secondmp);
                Divider = itemView.FindViewById<View>(Resource.Id.viewadapterdivider);
                // LayoutPosition is read when the tap happens, so OnClick indexes Data with the
                // row's current position rather than the one it was bound at.
                itemView.Click += (sender, e) => listener(LayoutPosition);
            }
        }
    }
}
