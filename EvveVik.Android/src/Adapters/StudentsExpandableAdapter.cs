/*
 * Backs an ExpandableListView whose groups are grade levels and whose children are students,
 * keeping per-grade selection in the StudentsByGradeLevel objects themselves. GetGroupView draws
 * the grade header: a selection icon, a count or "All selected" label, an expand arrow and a
 * shimmer loader. GetChildView draws a student with a tick, a photo or initials, and a footer
 * after the last row. Tapping a grade's selection icon runs Img_gradeSelection_Click, which
 * selects or clears every student of that grade in the data. It then calls NotifyDataSetChanged,
 * so both kinds of view redraw from that data.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Common;
using EvveVik.Entity;
using EvveVik.ServiceAccess;
using Facebook.Shimmer;
using Android.Graphics.Drawables;
using System;
using System.Linq;

namespace EvveVik.Android.Adapters
{
    class StudentsExpandableAdapter : BaseExpandableListAdapter
    {
        readonly Activity _context;
        /// <summary>
        /// The caller's list of grades, held by reference. The click handler writes selection state
        /// back into its entries.
        /// </summary>
        readonly List<StudentsByGradeLevel> listDataHeader;

        public StudentsExpandableAdapter(Activity context, List<StudentsByGradeLevel> _listDataHeader) : base()
        {
            _context = context;
            listDataHeader = _listDataHeader;
        }

        /// <summary>
        /// Returns the student's FullName, or an empty string when the grade has no StudentDetails
        /// list or the lookup throws. The string converts implicitly to the Java object the base
        /// class expects.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            try
            {
                if (listDataHeader[groupPosition].StudentDetails != null)
                {
                    return listDataHeader[groupPosition].StudentDetails[childPosition].FullName;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(_context, ex);
            }

            return "";
        }
        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override View GetChildView(int groupPosition, int childPosition,
            bool isLastChild, View convertView, ViewGroup parent)
        {
            try
            {
                if (convertView == null)
                {
                    convertView = _context.LayoutInflater.Inflate(Resource.Layout.student_list_item, null);
                }

                // GetChild's result is cast back to a string, which is empty when that lookup
                // failed.
                string childText = (string)GetChild(groupPosition, childPosition);

                TextView tvstudentname = (TextView)convertView.FindViewById(Resource.Id.txt_student_name);
                ImageView img_selection = (ImageView)convertView.FindViewById<ImageView>(Resource.Id.img_selection);
                ImageView studentImage = (ImageView)convertView.FindViewById<ImageView>(Resource.Id.img_studentview);
                TextView txt_profile_name = (TextView)convertView.FindViewById<TextView>(Resource.Id.txt_profile_name);
                LinearLayout linearLayout = (LinearLayout)convertView.FindViewById<LinearLayout>(Resource.Id.txt_grade_linear);
                LinearLayout LinearLayout_LastItem = (LinearLayout)convertView.FindViewById<LinearLayout>(Resource.Id.LinearLayout_LastItem);
                // The footer is hidden first because a recycled convertView may still show it from
                // an earlier last row. It is shown again further down, only for the last student.
                LinearLayout_LastItem.Visibility = ViewStates.Gone;
                tvstudentname.Text = childText;

                StudentDetails studentDetails = listDataHeader[groupPosition].StudentDetails[childPosition];

                // The tick reflects IsSelected, which Img_gradeSelection_Click sets for every
                // student of a grade at once.
                if (studentDetails.IsSelected)
                {
                    img_selection.SetImageResource(Resource.Drawable.ic_tick_student);
                }
                else
                {
                    img_selection.SetImageResource(Resource.Drawable.ic_untick_student);
                }

                // A photo array with at least one byte is decoded and shown in place of the
                // initials. Null or empty photos go to the initials branch.
                if ((studentDetails.Photo != null) && (studentDetails.Photo.Length > 0))
                {
                    try
                    {
                        byte[] bitmapData = studentDetails.Photo;

                        Bitmap b = BitmapFactory.DecodeByteArray(bitmapData, 0, bitmapData.Length);

                        studentImage.SetImageBitmap(b);
                        studentImage.Visibility = ViewStates.Visible;
                        txt_profile_name.Visibility = ViewStates.Gone;

                    }
                    catch (Exception ex)
                    {

                        // A decoding failure is logged, and the row keeps the image and visibility
                        // it had before.
                        Utils.LogException(_context, ex);
                    }
                }
                else
                {

                    // With both names, the initials are their first letters, so Ann Lee gives AL.
                    // With only a first name, they are its first two letters, so Ann gives An; a
                    // lone last name works the same way, and with neither the text is empty. A
                    // one-letter lone name makes index 1 out of range, and the outer catch logs
                    // it.
                    string nameinitails = "";
                    if (!string.IsNullOrEmpty(studentDetails.FirstName) && !string.IsNullOrEmpty(studentDetails.LastName))
                    {
                        nameinitails = studentDetails.FirstName[0].ToString() + studentDetails.LastName[0].ToString();
                    }
                    else if (!string.IsNullOrEmpty(studentDetails.FirstName))
                    {
                        nameinitails = studentDetails.FirstName[0].ToString() + studentDetails.FirstName[1].ToString();
                    }
                    else if (!string.IsNullOrEmpty(studentDetails.LastName))
                    {
                        nameinitails = studentDetails.LastName[0].ToString() + studentDetails.LastName[1].ToString();
                    }
                    else
                    {
                        nameinitails = "";
                    }


                    txt_profile_name.Text = nameinitails; // Initials from first and last names

                    studentImage.Visibility = ViewStates.Gone;
                    txt_profile_name.Visibility = ViewStates.Visible;
                }
                // The footer test uses TotalRowCount rather than StudentDetails.Count. With
                // TotalRowCount 25 and 20 entries in StudentDetails, child 19 is the last row
                // drawn, but 19 is not 24, so no footer appears.
                if (childPosition == (listDataHeader[groupPosition].TotalRowCount - 1))
                {
                    LinearLayout_LastItem.Visibility = ViewStates.Visible;
                }

            }
            catch (Exception ex)
            {
                Utils.LogException(_context, ex);
            }

            // The view is returned even after a caught exception, filled only up to the failing
            // step.
            return convertView;
        }

        /// <summary>
        /// Counts the entries in StudentDetails, giving 0 when that list is null or the grade
        /// lookup throws.
        /// </summary>
        public override int GetChildrenCount(int groupPosition)
        {

            int rtnValue = 0;
            try
            {
                if (listDataHeader[groupPosition].StudentDetails != null)
                {
                    rtnValue = listDataHeader[groupPosition].StudentDetails.Count;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(_context, ex);
            }

            return rtnValue;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return listDataHeader[groupPosition].GradeName;
        }

        public override int GroupCount
        {
            get { return listDataHeader.Count; }
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            if (convertView == null)
                convertView = _context.LayoutInflater.Inflate(Resource.Layout.student_group_item, null);
            try
            {
                LinearLayout txt_grade_linear = (LinearLayout)convertView.FindViewById<LinearLayout>(Resource.Id.txt_grade_linear);


                string gradeTitle = (string)GetGroup(groupPosition);
                TextView txt_grade = (TextView)convertView.FindViewById(Resource.Id.txt_grade);
                if (isExpanded)
                {
                    txt_grade_linear.SetBackgroundResource(Resource.Color.DarkBlueThemeColor);
                }
                else
                {
                    txt_grade_linear.SetBackgroundResource(Resource.Color.GrayLight);
                }
                ShimmerFrameLayout shimmer_grade_loader = (ShimmerFrameLayout)convertView.FindViewById<ShimmerFrameLayout>(Resource.Id.shimmer_grade_loader);
                // The loader is hidden up front and shown again only for an expanded grade whose
                // PageSize is -1.
                shimmer_grade_loader.Visibility = ViewStates.Gone;
                TextView txt_grade_allselected = (TextView)convertView.FindViewById<TextView>(Resource.Id.txt_grade_allselected);
                ImageView img_gradeSelection = (ImageView)convertView.FindViewById<ImageView>(Resource.Id.img_gradeSelection);
                // The tag carries the group position to Img_gradeSelection_Click, which reads it
                // back to find the grade.
                img_gradeSelection.Tag = groupPosition;
                ImageView grade_list_icon = (ImageView)convertView.FindViewById<ImageView>(Resource.Id.grade_list_icon);


                txt_grade.Text = gradeTitle;
                var studentsByGradeLevel = listDataHeader[groupPosition];

                // GradeSelectionState 0 means none selected and 1 means all selected. Any other
                // value draws the half tick with the count, so a SelectedCount of 3 gives "3
                // selected". The no-students branch below can override this icon and text.
                if (studentsByGradeLevel.GradeSelectionState == 0)
                {
                    img_gradeSelection.SetImageResource(Resource.Drawable.ic_untick_student);
                    txt_grade_allselected.Text = "";
                }
                else if (studentsByGradeLevel.GradeSelectionState == 1)
                {
                    img_gradeSelection.SetImageResource(Resource.Drawable.ic_tick_student);
                    txt_grade_allselected.Text = "All selected";
                }
                else
                {
                    img_gradeSelection.SetImageResource(Resource.Drawable.ic_grade_half_tick);
                    txt_grade_allselected.Text = studentsByGradeLevel.SelectedCount.ToString() + " selected";
                }

                // Each of the three branches sets the alphas, the arrow visibility, the
                // selection-icon size and the shimmer visibility, so a recycled header carries
                // none of these over.
                if (isExpanded)
                {
                    txt_grade_allselected.Alpha = 1.0f;
                    img_gradeSelection.Alpha = 1.0f;
                    txt_grade.Alpha = 1.0f;
                    grade_list_icon.Visibility = ViewStates.Visible;
                    grade_list_icon.SetImageResource(Resource.Drawable.ic_grade_collapse_arrow);
                    img_gradeSelection.Visibility = ViewStates.Visible;


                    RelativeLayout.LayoutParams _layoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent,
                            RelativeLayout.LayoutParams.WrapContent);
                    _layoutParams.AddRule(LayoutRules.AlignParentRight);
                    img_gradeSelection.LayoutParameters = _layoutParams;

                    // A PageSize of -1 starts the shimmer loader on the expanded header. Any other
                    // value hides it.
                    if (studentsByGradeLevel.PageSize == -1)
                    {
                        shimmer_grade_loader.Visibility = ViewStates.Visible;
                        shimmer_grade_loader.StartShimmer();
                    }
                    else
                        shimmer_grade_loader.Visibility = ViewStates.Gone;

                }
                else if (studentsByGradeLevel.NoStudentsInGrade && studentsByGradeLevel.PageSize != -1)
                {
                    // Reached only for collapsed headers. A grade flagged NoStudentsInGrade whose
                    // PageSize is not -1 is dimmed to 0.4 alpha and labelled No Students,
                    // overriding the state label set above.
                    img_gradeSelection.SetImageResource(Resource.Drawable.ic_untick_student);
                    grade_list_icon.Visibility = ViewStates.Invisible;
                    img_gradeSelection.Visibility = ViewStates.Invisible;
                    shimmer_grade_loader.Visibility = ViewStates.Gone;
                    txt_grade_allselected.Text = "No Students";
                    txt_grade_allselected.Alpha = 0.4f;
                    img_gradeSelection.Alpha = 0.4f;
                    txt_grade.Alpha = 0.4f;


                    // Invisible views still take layout space, so the icon is also shrunk to 1 by
                    // 1 pixel. The other two branches set WrapContent again for recycled headers.
                    RelativeLayout.LayoutParams _layoutParams = new RelativeLayout.LayoutParams(1, 1);
                    _layoutParams.AddRule(LayoutRules.AlignParentRight);
                    img_gradeSelection.LayoutParameters = _layoutParams;
                }
                else
                {
                    txt_grade_allselected.Alpha = 1.0f;
                    img_gradeSelection.Alpha = 1.0f;
                    txt_grade.Alpha = 1.0f;
                    grade_list_icon.Visibility = ViewStates.Visible;
                    grade_list_icon.SetImageResource(Resource.Drawable.ic_grade_expand_arrow);
                    img_gradeSelection.Visibility = ViewStates.Visible;

                    RelativeLayout.LayoutParams _layoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent,
                            RelativeLayout.LayoutParams.WrapContent);
                    _layoutParams.AddRule(LayoutRules.AlignParentRight);
                    img_gradeSelection.LayoutParameters = _layoutParams;

                    shimmer_grade_loader.Visibility = ViewStates.Gone;
                }

                // Removing before adding leaves one subscription on a recycled header, so one tap
                // toggles the grade once.
                img_gradeSelection.Click -= Img_gradeSelection_Click;
                img_gradeSelection.Click += Img_gradeSelection_Click;

            }
            catch (Exception ex)
            {
                Utils.LogException(_context, ex);
            }
            return convertView;
        }

        private void Img_gradeSelection_Click(object sender, EventArgs e)
        {
            try
            {
                int position = (int)((ImageView)sender).Tag;
                // Only state 0 selects; state 1 and any partial state both clear. For example, a
                // grade with 3 of 10 selected goes to state 0 with SelectedCount 0 after one tap.
                if (listDataHeader[position].GradeSelectionState == 0)
                {
                    listDataHeader[position].GradeSelectionState = 1;
                    // Students are marked only when the grade has rows and is not flagged empty,
                    // but the state, IsAllSelected and SelectedCount are set either way.
                    // SelectedCount comes from TotalRowCount, so it can be 25 even if
                    // StudentDetails holds fewer entries.
                    if (listDataHeader[position].TotalRowCount > 0 && !listDataHeader[position].NoStudentsInGrade)
                    {
                        listDataHeader[position].StudentDetails.ForEach(x => x.IsSelected = true);
                    }
                    listDataHeader[position].IsAllSelected = true;
                    listDataHeader[position].SelectedCount = listDataHeader[position].TotalRowCount;
                }
                else
                {
                    listDataHeader[position].GradeSelectionState = 0;
                    if (listDataHeader[position].TotalRowCount > 0)
                    {
                        listDataHeader[position].StudentDetails.ForEach(x => x.IsSelected = false);
                    }
                    listDataHeader[position].IsAllSelected = false;
                    listDataHeader[position].SelectedCount = 0;
                }
                // Redraws headers and children so icons, labels and ticks pick up the new state.
                NotifyDataSetChanged();

            }
            catch (Exception ex)
            {
                Utils.LogException(_context, ex);
            }
            return;
        }

        /// <summary>
        /// Group and child ids are plain positions, so they are not stable across data changes.
        /// </summary>
        public override bool HasStableIds
        {
            get { return false; }
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}
