/*
 * Binds grade-level attendance entries into the shared search-result row layout, showing each
 * student's name and description. Rows reuse SearchResultHolder, and each is created with null as
 * its listener. The adapter declares no click event of its own. Binding errors are logged rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using EvveVik.Android.Adapters.Search;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using Android.App;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Adapters
{
    class AttendanceGradeLevelAdapter : RecyclerView.Adapter
    {
        private readonly List<AttendanceGradeLevelModel> data;
        private readonly Activity _activity;
        private readonly string attendanceInfo;

        public AttendanceGradeLevelAdapter(List<AttendanceGradeLevelModel> mGradeItem, Activity _activity, string _attendanceInfo)
        {
            data = mGradeItem;
            this._activity = _activity;
            attendanceInfo = _attendanceInfo;
        }

        public override int ItemCount => data.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
               
                AttendanceGradeLevelModel item = data[position];
                // The cast relies on OnCreateViewHolder below being where this adapter's holders
                // are made, and it always returns a SearchResultHolder.
                SearchResultHolder mholder = holder as SearchResultHolder;
                mholder.Name.Text = item.StudentName;
                mholder.Desciption.Text = item.StudentDesc;

            }
            catch (Exception e)
            {
                Utils.LogException(_activity, e);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.adapter_search_result_view, parent, false);
            return new SearchResultHolder(itemView, null);
        }
    }
}
