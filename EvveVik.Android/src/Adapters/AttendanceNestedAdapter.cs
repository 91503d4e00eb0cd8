/*
 * Fills the inner per-day list for one month of attendance. Each row shows the day-of-month number
 * and the short weekday name, an optional comment, and up to two attendance codes. Each code has a
 * description, an optional time and a colored circle chosen by SetCircelCode from the register
 * code type. The optional parts are explicitly shown or hidden on each bind, so a recycled row's
 * comment, code blocks and time lines get their visibility from the current day's data. Binding
 * failures are logged through Utils.LogException.
 */
using System;
using System.Collections.Generic;
using EvveVik.Android.Common;
using EvveVik.Entity;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Adapters
{
    class AttendanceNestedAdapter : RecyclerView.Adapter
    {
        private readonly Activity activity;
        private readonly List<AttendanceDetails> nData;

        internal AttendanceNestedAdapter(Activity activity, List<AttendanceDetails> content)
        {
            this.activity = activity;
            nData = content;
        }

        public override int ItemCount => nData.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                AttendanceDetailHolder mholder = (AttendanceDetailHolder)holder;
                AttendanceDetails data = nData[position];
                // Only the day number is shown, so a date on the 7th of any month shows "7" here.
                mholder.TxtAttDate.Text = data.AttendanceDate.Day.ToString() ?? "";
                // "ddd" gives the abbreviated weekday name in the current culture's format, such
                // as Mon.
                mholder.TxtAttDay.Text = data.AttendanceDate.ToString("ddd");

                // A null or empty comment hides the comment line and clears its text.
                if (string.IsNullOrEmpty(data.AttendanceComments) == false)
                {
                    mholder.TxtAttComment.Visibility = ViewStates.Visible;
                    mholder.TxtAttComment.Text = data.AttendanceComments;
                }
                else
                {
                    mholder.TxtAttComment.Visibility = ViewStates.Gone;
                    mholder.TxtAttComment.Text = "";
                }
               
                // The first code block is shown only when its description is present. Its time
                // line is shown separately, only when a time exists, so a code can appear without
                // a time.
                if (string.IsNullOrEmpty(data.AttendanceCodeDescription1) == false)
                {
                    mholder.RelFirstCode.Visibility = ViewStates.Visible;
                    mholder.TxtAttTitleFirst.Text = data.AttendanceCodeDescription1;
                    if (string.IsNullOrEmpty(data.AttendanceTime1) == false)
                    {
                        mholder.TxtAttTimeFirst.Visibility = ViewStates.Visible;
                        mholder.TxtAttTimeFirst.Text = data.AttendanceTime1;
                    }
                    else
                    {
                        mholder.TxtAttTimeFirst.Visibility = ViewStates.Gone;
                        mholder.TxtAttTimeFirst.Text = "";
                    }
                }
                else
                {
                    // Hiding the whole block also covers its time line, so the time line's own
                    // visibility is left as it was.
                    mholder.RelFirstCode.Visibility = ViewStates.Gone;
                }

                // Applies the same rule as the first code to the second slot.
                if (string.IsNullOrEmpty(data.AttendanceCodeDescription2) == false)
                {
                    mholder.RelSecondCode.Visibility = ViewStates.Visible;
                    mholder.TxtAttTitleSecond.Text = data.AttendanceCodeDescription2;
                    if (string.IsNullOrEmpty(data.AttendanceTime2) == false)
                    {
                        mholder.TxtAttTimeSecond.Visibility = ViewStates.Visible;
                        mholder.TxtAttTimeSecond.Text = data.AttendanceTime2;
                    }
                    else
                    {
                        mholder.TxtAttTimeSecond.Visibility = ViewStates.Gone;
                        mholder.TxtAttTimeSecond.Text = "";
                    }
                }
                else
                {
                    mholder.RelSecondCode.Visibility = ViewStates.Gone;
                }

                // The circle backgrounds are set for both slots even when a slot's block is
                // hidden.
                SetCircelCode(mholder.CircleViewFirst, data.RegisterCodeType1);
                SetCircelCode(mholder.CircleViewSecond, data.RegisterCodeType2);

            }
            catch (Exception e)
            {
                Utils.LogException(activity, e);
            }

        }

        /// <summary>
        /// Compares case-insensitively against the AttendanceType names: Unknown gives the neutral
        /// icon, Absent red and Tardy orange. Any other value, including null or empty, falls
        /// through to green. Because of the case-insensitive match, "absent" and "ABSENT" both map
        /// to red.
        /// </summary>
        private void SetCircelCode(View view, string registerCode)
        {
            if (string.Equals(registerCode, AttendanceType.Unknown.ToString(), StringComparison.OrdinalIgnoreCase))
                view.SetBackgroundResource(Resource.Drawable.att_icon_none);
            else if(string.Equals(registerCode, AttendanceType.Absent.ToString(), StringComparison.OrdinalIgnoreCase))
                view.SetBackgroundResource(Resource.Drawable.att_icon_red);
            else if(string.Equals(registerCode, AttendanceType.Tardy.ToString(), StringComparison.OrdinalIgnoreCase))
                view.SetBackgroundResource(Resource.Drawable.att_icon_orange);
            else
                view.SetBackgroundResource(Resource.Drawable.att_icon_green);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.adapter_attendance_detail, parent, false);
            return new AttendanceDetailHolder(itemView);
        }

        /// <summary>
        /// Holds the row's views. They are looked up once when the holder is created and reused on
        /// every bind.
        /// </summary>
        public class AttendanceDetailHolder : RecyclerView.ViewHolder
        {
            public TextView TxtAttDate { get; private set; }
            public TextView TxtAttDay { get; private set; }

            public View CircleViewFirst { get; private set; }

            public View CircleViewSecond { get; private set; }


            public RelativeLayout RelFirstCode { get; private set; }
            public RelativeLayout RelSecondCode { get; private set; }

            public TextView TxtAttTimeFirst { get; private set; }

            public TextView TxtAttTitleFirst { get; private set; }

            public TextView TxtAttTimeSecond { get; private set; }

            public TextView TxtAttTitleSecond { get; private set; }

            public TextView TxtAttComment { get; private set; }

            public AttendanceDetailHolder(View itemView) : base(itemView)
            {
                TxtAttDate = itemView.FindViewById<TextView>(Resource.Id.txt_attendance_date);
                TxtAttDay = itemView.FindViewById<TextView>(Resource.Id.txt_attendance_day);

                RelFirstCode = itemView.FindViewById<RelativeLayout>(Resource.Id.rel_first_code);
                RelSecondCode = itemView.FindViewById<RelativeLayout>(Resource.Id.rel_second_code);

                CircleViewFirst = itemView.FindViewById<View>(Resource.Id.vw_code_first);
                CircleViewSecond = itemView.FindViewById<View>(Resource.Id.vw_code_second);

                TxtAttTimeFirst = itemView.FindViewById<TextView>(Resource.Id.txt_time_first);
                TxtAttTitleFirst = itemView.FindViewById<TextView>(Resource.Id.txt_title_first);
                TxtAttTimeSecond = itemView.FindViewById<TextView>(Resource.Id.txt_time_second);
                TxtAttTitleSecond = itemView.FindViewById<TextView>(Resource.Id.txt_title_second);
                TxtAttComment = itemView.FindViewById<TextView>(Resource.Id.txt_attComments);
            }
        }

    }
}
