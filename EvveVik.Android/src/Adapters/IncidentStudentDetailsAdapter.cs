/*
 * Shows incident students as rows with a full name and an initials badge, in one of two modes set
 * by cardType. With cardType 1 every entry is shown read-only, with a divider between rows. With
 * any other value only entries whose FieldChecked is true are shown, each with a remove area, and
 * the rest are collapsed to zero size. Only a tap on the remove area reaches OnClick, which raises
 * ItemClick with the row position. UpdateList replaces the list, activity and mode together and
 * rebinds every row.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    class IncidentStudentDetailsAdapter : RecyclerView.Adapter
    {
        List<IncidentStudentStaffModel> datalist;
        Activity _activity;
        /// <summary>
        /// 1 selects the read-only list of all entries; any other value selects the checked-only
        /// list with remove areas.
        /// </summary>
        int cardType;
        public event EventHandler<int> ItemClick;

        public IncidentStudentDetailsAdapter(Activity _activity, List<IncidentStudentStaffModel> _list, int _type)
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
                // Hidden entries still hold a position, so positions sent through ItemClick match
                // indexes in datalist.
                if (cardType == 1 || datalist[position].FieldChecked == true)
                {
                    viewholder.ItemView.Visibility = ViewStates.Visible;
                    // Layout parameters are reset for shown rows because a recycled holder may
                    // still carry the 0 by 0 size given to a hidden row.
                    viewholder.ItemView.LayoutParameters = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                    var studentholder = viewholder as StudentDetailsViewHolder;

                    var item = datalist[position];
                    studentholder.txt_studentname.Text = item.FirstName + " " + item.LastName;
                    if (cardType == 1)
                    {
                        studentholder.ll_removeArea.Visibility = ViewStates.Gone;
                        studentholder.view_divider2.Visibility = ViewStates.Gone;
                        // In read-only mode the last row, where Count equals position + 1, drops
                        // its divider; with 4 entries that is position 3.
                        if (datalist.Count == position + 1) { studentholder.view_divider.Visibility = ViewStates.Gone; }
                        else { studentholder.view_divider.Visibility = ViewStates.Visible; }
                    }
                    else
                    {
                        studentholder.ll_removeArea.Visibility = ViewStates.Visible;
                        // The tag keeps the bound position on the remove area, while the click
                        // itself reports LayoutPosition.
                        studentholder.ll_removeArea.Tag = position;
                        studentholder.view_divider2.Visibility = ViewStates.Visible;
                        studentholder.view_divider.Visibility = ViewStates.Gone;
                    }
                    string sample = "";
                    // Initials take the first letter of each name: "Maria" and "Stone" give "MS".
                    // With only a first name, its first two letters are used, so "Maria" alone
                    // gives "Ma".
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

                    // The image view is hidden on every shown row and the initials text is shown
                    // instead.
                    studentholder.img_studentpic.Visibility = ViewStates.Gone;
                    studentholder.txt_studentpic.Visibility = ViewStates.Visible;
                }
                else
                {
                    viewholder.ItemView.Visibility = ViewStates.Gone;
                    // Hiding is paired with a 0 by 0 layout size so an unchecked entry takes no
                    // room in the list.
                    viewholder.ItemView.LayoutParameters = new RecyclerView.LayoutParams(0, 0);
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(_activity, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.StudentListRow, parent, false);           

            return new StudentDetailsViewHolder(itemView, OnClick);
        }

        void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        public void UpdateList(Activity _activity,List<IncidentStudentStaffModel> _list, int _type)
        {
            datalist = _list;
            this._activity = _activity;
            cardType = _type;
            // NotifyDataSetChanged rebinds every row, which re-applies the mode and the hidden or
            // shown state of each entry.
            NotifyDataSetChanged();
        }
    }

    /// <summary>
    /// Holds the row views. The click listener is attached only to the remove area, so taps
    /// elsewhere on the row raise nothing.
    /// </summary>
    public class StudentDetailsViewHolder : RecyclerView.ViewHolder
    {
        public TextView txt_studentname { get; set; }
        public ImageView img_studentpic { get; set; }
        public TextView txt_studentpic { get; set; }
        public LinearLayout view_divider { get; set; }
        public LinearLayout view_divider2 { get; set; }
        public LinearLayout ll_removeArea { get; set; }
        public StudentDetailsViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            txt_studentname = itemView.FindViewById<TextView>(Resource.Id.tvname);
            img_studentpic = itemView.FindViewById<ImageView>(Resource.Id.studentpic);
            txt_studentpic = itemView.FindViewById<TextView>(Resource.Id.studentpic_text);
            ll_removeArea = itemView.FindViewById<LinearLayout>(Resource.Id.llremovearea);
            view_divider = itemView.FindViewById<LinearLayout>(Resource.Id.view_divider);
            view_divider2 = itemView.FindViewById<LinearLayout>(Resource.Id.view_divider2);
            ll_removeArea.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
