/*
 * Draws one bar per dashboard attendance entry. Each row shows the grade level name, the count and
 * a progress bar. The bar is scaled against the largest count in the list and tinted with the
 * color code given at construction. Taps pass the whole entry, not just its position, to
 * ItemClick. Errors in binding or in the click handler are logged through Utils.LogException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvveVik.Android.Common;
using EvveVik.Entity;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Adapters
{
    class DailyAttendanceAdapter : RecyclerView.Adapter
    {
        private readonly List<DashboardAttendanceDetailsDto> attendancedata;
        private readonly Activity activity;
        public event EventHandler<DashboardAttendanceDetailsDto> ItemClick;
        private readonly int MaxProgress;
        private readonly string colorCode;

        public DailyAttendanceAdapter(Activity activity, List<DashboardAttendanceDetailsDto> _attendancedata, string _colorCode)
        {
            attendancedata = _attendancedata;
            this.activity = activity;
            colorCode = _colorCode;
            // Computed once from the list as given, so later changes to the list do not rescale
            // the bars. Max throws on an empty list, so the constructor needs at least one entry.
            // With counts 3.2, 7.5 and 5, the bar maximum is ceiling(7.5) = 8.
            MaxProgress = (int)Math.Ceiling(_attendancedata.Select(x => x.AttCount).Max());
        }

        public override int ItemCount => attendancedata.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                DailyAttendanceMainHolder mholder = holder as DailyAttendanceMainHolder;
                DashboardAttendanceDetailsDto data = attendancedata[position];               
                mholder.Gradename.Text = data.GradeLevelName;
                mholder.StudentCount.Text = data.AttCount.ToString();
                mholder.ProgressBar.Max = MaxProgress;
                // Rounding up matches how the maximum was computed, so a count of 3.2 draws as 4
                // of 8. The true argument animates the change.
                mholder.ProgressBar.SetProgress((int)Math.Ceiling(data.AttCount), true);

                // ParseColor throws on a string it cannot read. The catch below then logs the
                // error, and this row's bar is left untinted.
                mholder.ProgressBar.ProgressTintList = ColorStateList.ValueOf(Color.ParseColor(colorCode));
            }
            catch (Exception e)
            {
                Utils.LogException(activity, e);
            }
        }

        private void OnClick(int position)
        {
            try
            {
                // The entry is looked up at tap time from the current list, so the handler
                // receives the item at the tapped position.
                ItemClick?.Invoke(this, attendancedata[position]);
            }
            catch (Exception e)
            {
                Utils.LogException(activity, e);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.adapter_daily_attendance, parent, false);
            return new DailyAttendanceMainHolder(itemView, OnClick);
        }

        private class DailyAttendanceMainHolder : RecyclerView.ViewHolder
        {
            public TextView Gradename { get; set; }
            public TextView StudentCount { get; set; }
            public ProgressBar ProgressBar { get; set; }
            public DailyAttendanceMainHolder(View itemView, Action<int> listener) : base(itemView)
            {
                Gradename = itemView.FindViewById<TextView>(Resource.Id.txt_gradeItemField);
                StudentCount = itemView.FindViewById<TextView>(Resource.Id.txt_StudentCount);
                ProgressBar = itemView.FindViewById<ProgressBar>(Resource.Id.pg_progress);

                itemView.Click += (sender, e) => listener(LayoutPosition);
            }
        }
    }
}
