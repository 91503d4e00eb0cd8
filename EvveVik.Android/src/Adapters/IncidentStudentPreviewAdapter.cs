/*
 * Shows a read-only preview of incident students. Each row has the full name, a divider except on
 * the last row, and a two-letter initials badge in place of the photo. Every entry in the list is
 * shown, whatever cardType holds. A tap on a row's image area goes to OnClick, which raises
 * ItemClick with a string joining the row position and cardType, so a handler also receives the
 * card type the row belongs to.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    class IncidentStudentPreviewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The list reference and mode are fixed at construction because the fields are readonly.
        /// </summary>
        readonly List<IncidentStudentStaffModel> datalist;
        readonly Activity _activity;
        /// <summary>
        /// Used only to build the click result string.
        /// </summary>
        readonly int cardType;

        public event EventHandler<string> ItemClick;

        public IncidentStudentPreviewAdapter(Activity _activity, List<IncidentStudentStaffModel> _list, int _type)
        {
            datalist = _list;
            this._activity = _activity;
            cardType = _type;
        }

        public override int ItemCount => datalist.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewholder, int position)
        {
            try
            {
                var studentholder = viewholder as StudentPreviewDetailsViewHolder;

                var item = datalist[position];
                studentholder.txt_studentname.Text = item.FirstName + " " + item.LastName;
                // Count == position + 1 marks the last row; with 2 entries, position 1 hides its
                // divider and position 0 shows it.
                if (datalist.Count == position + 1) { studentholder.view_divider.Visibility = ViewStates.Gone; }
                else { studentholder.view_divider.Visibility = ViewStates.Visible; }
                string sample = "";
                // Initials take the first letter of each name: "Maria" and "Stone" give "MS". With
                // only a last name, its first two letters are used, so "Stone" alone gives "St".
                if (!string.IsNullOrEmpty(item.FirstName) && !string.IsNullOrEmpty(item.LastName))
                {
                    sample = item.FirstName[0].ToString() + item.LastName[0].ToString();
                }
                else if (!string.IsNullOrEmpty(item.FirstName))
                {
                    sample = item.FirstName[0].ToString() + item.FirstName[1].ToString();
                }
                else if (!string.IsNullOrEmpty(item.LastName))
                {
                    sample = item.LastName[0].ToString() + item.LastName[1].ToString();
                }
                else
                {
                    sample = "";
                }

                studentholder.txt_studentpic.Text = sample;

                // The photo view is hidden on every row, so only the initials badge is shown.
                studentholder.img_studentpic.Visibility = ViewStates.Gone;
                studentholder.txt_studentpic.Visibility = ViewStates.Visible;
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(_activity, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.StudentDetailsRow, parent, false);

            return new StudentPreviewDetailsViewHolder(itemView, OnClick);
        }

        private void OnClick(int position)
        {
            // The position comes first, then %, then cardType; position 3 with cardType 2 gives
            // "3%2".
            ItemClick?.Invoke(this, position+"%"+cardType);
        }
    }

    public class StudentPreviewDetailsViewHolder : RecyclerView.ViewHolder
    {
        public TextView txt_studentname { get; set; }
        public ImageView img_studentpic { get; set; }
        public TextView txt_studentpic { get; set; }
        public LinearLayout view_divider { get; set; }
        public RelativeLayout ll_studentimgarea { get; set; }
        public StudentPreviewDetailsViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            txt_studentname = itemView.FindViewById<TextView>(Resource.Id.tvname);
            img_studentpic = itemView.FindViewById<ImageView>(Resource.Id.studentpic);
            txt_studentpic = itemView.FindViewById<TextView>(Resource.Id.studentpic_text);
            ll_studentimgarea = itemView.FindViewById<RelativeLayout>(Resource.Id.llstudentimgarea);
            view_divider = itemView.FindViewById<LinearLayout>(Resource.Id.view_divider);
            // Only the image area listens for taps, and LayoutPosition is read when the tap
            // happens.
            ll_studentimgarea.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
