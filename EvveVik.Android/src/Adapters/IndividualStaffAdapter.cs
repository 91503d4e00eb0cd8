/*
 * Shows staff members as selectable rows with a name, a checked or unchecked image, and either a
 * decoded photo or their initials. Row position picks the background: top-rounded for the first
 * row, white for middle rows and rounded for the last, with a bottom spacer only on the last. Taps
 * go from the holder to OnClick and out through ItemClick as positions. UpdateStaffList swaps in a
 * new list and rebinds every row.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Common;
using EvveVik.Entity.Common;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    class IndividualStaffAdapter : RecyclerView.Adapter
    {
        List<StaffWithSelection> items;

        Activity activity;

        public event EventHandler<int> ItemClick;

        /// <summary>
        /// GetItemViewType returns this for every position, so all rows share one holder type and
        /// one recycling pool.
        /// </summary>
        readonly int TYPE_ITEM = 1;

        public IndividualStaffAdapter(Activity _activity, List<StaffWithSelection> content)
        {
            items = content;
            activity = _activity;
        }

        public override int GetItemViewType(int position)
        {
            return TYPE_ITEM;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {            
            return new StaffListHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.IndividualGradeStaffListRow, parent, false), OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                var item = items[position];

                StaffListHolder vh = viewHolder as StaffListHolder;

                vh.Gradetitle.Text = item.FullName;

                // Records that the photo branch was entered, so the initials fallback runs only
                // when Photo is null or empty.
                bool flagCheckedApplied = false;
                if (item.IsSelected)
                    vh.ImgGrade.SetImageResource(Resource.Drawable.res_checked);
                else
                    vh.ImgGrade.SetImageResource(Resource.Drawable.res_unchecked);

                //Set Staff Photo
                if (item.Photo != null && item.Photo.Length != 0)
                {
                    try
                    {
                        flagCheckedApplied = true;

                        var data = item.Photo;

                        // The whole byte array is decoded into one Bitmap. An exception here is
                        // caught by the inner handler, so binding continues with the divider and
                        // background steps.
                        Bitmap bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);

                        vh.Studentpic.SetImageBitmap(bitmap);
                        vh.Studentpic.Visibility = ViewStates.Visible;
                        vh.TxtStudentpic.Visibility = ViewStates.Gone;
                    }
                    catch (Exception ex)
                    {
                        Common.Utils.LogException(activity, ex);
                    }
                }

                if (!flagCheckedApplied)
                {
                    // Initials are read as stored on the entry rather than built from the name
                    // here.
                    vh.TxtStudentpic.Text = item.Initials;

                    vh.Studentpic.Visibility = ViewStates.Gone;
                    vh.TxtStudentpic.Visibility = ViewStates.Visible;
                }

                // The tag keeps the bound position on the row view, while taps report
                // LayoutPosition.
                vh.ItemView.Tag = position;

                // With one staff member, position 0 wins, so the only row gets the top-rounded
                // background with a divider and no bottom spacer.
                if (position == 0)
                {
                    vh.Divider.Visibility = ViewStates.Visible;
                    vh.BottomSpace.Visibility = ViewStates.Gone;
                    vh.Layout.SetBackgroundResource(Resource.Drawable.top_rounded_corner);
                }
                else if (position > 0 && position < items.Count - 1)
                {
                    vh.BottomSpace.Visibility = ViewStates.Gone;
                    vh.Divider.Visibility = ViewStates.Visible;
                    vh.Layout.SetBackgroundColor(Color.White);
                }
                else
                {
                    vh.Divider.Visibility = ViewStates.Gone;
                    vh.BottomSpace.Visibility = ViewStates.Visible;
                    vh.Layout.SetBackgroundResource(Resource.Drawable.rounded_corner);
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        void OnClick(int position)
        {
            // Exceptions thrown by ItemClick subscribers are caught and passed to
            // Common.Utils.LogException instead of reaching the click handler.
            try
            {
                ItemClick?.Invoke(this, position);
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        public override int ItemCount
        {
            get
            {
                return items != null ? items.Count : 0;
            }
        }


        /// <summary>
        /// Only the list and activity are stored. NotifyDataSetChanged then rebinds every row,
        /// which also refreshes which row counts as the last one.
        /// </summary>
        public void UpdateStaffList(Activity _activity, List<StaffWithSelection> staffContent,
            int pageIndex, int pageSize)
        {
            try
            {
                items = staffContent;
                activity = _activity;
                NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        public class StaffListHolder : RecyclerView.ViewHolder
        {
            public TextView Gradetitle { get; set; }
            public ImageView ImgGrade { get; set; }
            public ImageView Studentpic { get; set; }
            public TextView TxtStudentpic;
            public LinearLayout Divider { get; set; }
            public TextView BottomSpace { get; set; }
            public LinearLayout Layout { get; set; }
            

            /// <summary>
            /// The whole row listens for taps, and LayoutPosition is read when the tap happens.
            /// </summary>
            public StaffListHolder(View itemView, Action<int> listener) : base(itemView)
            {
                Gradetitle = itemView.FindViewById<TextView>(Resource.Id.tv_grade_name);
                ImgGrade = itemView.FindViewById<ImageView>(Resource.Id.imgGradeSelection);
                Studentpic = itemView.FindViewById<ImageView>(Resource.Id.studentpic);
                TxtStudentpic = itemView.FindViewById<TextView>(Resource.Id.studentpic_text);
                Divider = itemView.FindViewById<LinearLayout>(Resource.Id.view_divider);
                BottomSpace = itemView.FindViewById<TextView>(Resource.Id.bottom_space);
                Layout = itemView.FindViewById<LinearLayout>(Resource.Id.ll_out);
                itemView.Click += (sender, e) => listener(base.LayoutPosition);
            }
        }

    }
}
