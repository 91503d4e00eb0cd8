/*
 * Shows attendance grouped by month. Each outer row holds a month label and its own inner
 * RecyclerView, which gets a fresh AttendanceNestedAdapter over that month's day records whenever
 * the row is bound. The row count comes from the AttendanceSection list of the details object
 * given at construction. Any error while binding a row is logged through Utils.LogException
 * instead of being thrown to the RecyclerView.
 */
using System;
using EvveVik.Android.Common;
using EvveVik.Entity;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Adapters
{
    class AttendanceAdapter : RecyclerView.Adapter
    {
        private readonly StudentAttendanceDetails data;
        private readonly Activity activity;

        public AttendanceAdapter(Activity _activity, StudentAttendanceDetails _data)
        {
            data = _data;
            activity = _activity;
        }

        public override int ItemCount
        {
            get
            {
                // A null section list is treated as empty, so the RecyclerView shows no rows
                // rather than failing.
                if (data.AttendanceSection != null)
                    return data.AttendanceSection.Count;
                else
                    return 0;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                AttendanceMainHolder mholder = holder as AttendanceMainHolder;
                // The local name shadows the field: from here on data is the one month section,
                // and this.data is the whole details object.
                AttendanceSection data = this.data.AttendanceSection[position];
                mholder.Name.Text = data.MonthYear;

                RecyclerView.LayoutManager layoutManager = new LinearLayoutManager(mholder.RecyclerView.Context);
                mholder.RecyclerView.SetLayoutManager(layoutManager);
                ItemDecoreLine itemDecor = new ItemDecoreLine(activity, 0);
                // Holders are recycled, so a row that was bound before already carries a divider
                // decoration. Clearing first keeps exactly one decoration instead of adding
                // another on every rebind.
                while (mholder.RecyclerView.ItemDecorationCount > 0)
                    mholder.RecyclerView.RemoveItemDecorationAt(0);
                mholder.RecyclerView.AddItemDecoration(itemDecor);

                // The inner list is rebuilt on each bind, so a recycled holder never shows a
                // previous month's days.
                AttendanceNestedAdapter nestedAdapter = new AttendanceNestedAdapter(activity, data.AttendanceDetails);
                mholder.RecyclerView.SetAdapter(nestedAdapter);
                mholder.RecyclerView.Visibility = ViewStates.Visible;
            }
            catch (Exception e)
            {
                Utils.LogException(activity, e);
            }

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_attendance_main, parent, false);
            return new AttendanceMainHolder(itemView);
        }

        private class AttendanceMainHolder : RecyclerView.ViewHolder
        {
            public TextView Name { get; set; }
            public RecyclerView RecyclerView { get; set; }
            public AttendanceMainHolder(View itemView) : base(itemView)
            {
                Name = itemView.FindViewById<TextView>(Resource.Id.txt_month_Name);
                RecyclerView = itemView.FindViewById<RecyclerView>(Resource.Id.rcv_AttendanceDetail);
            }
        }
    }
}
