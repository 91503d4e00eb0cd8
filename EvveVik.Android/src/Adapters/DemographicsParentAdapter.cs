/*
 * Shows demographic sections as a vertical list, each section holding its own nested list of label
 * and value rows built by DemographicsEmergencyNestedAdapter. Every bind creates a new layout
 * manager and nested adapter for the section's ChildItem list. It passes along the selected
 * student id so taps inside the nested list can load contact details. A spacer below each section
 * is hidden on the last one.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using EvveVik.Entity;

namespace EvveVik.Android.Adapters
{
    class DemographicsParentAdapter : RecyclerView.Adapter
    {

        private readonly List<DemoStudentAndContactModel> Data;
        /// <summary>
        /// Student id handed to each nested adapter for its contact-detail requests.
        /// </summary>
        private readonly int selectedStudentId;
        private readonly Activity activity;
        private readonly bool isStaff;

        public DemographicsParentAdapter(Activity _activity, int _selectedStudentId, List<DemoStudentAndContactModel> _Data, bool _isStaff)
        {
            Data = _Data;
            activity = _activity;
            selectedStudentId = _selectedStudentId;
            isStaff = _isStaff;
        }


        public override int ItemCount => Data.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                DemographicsMainHolder viewHolder = holder as DemographicsMainHolder;
                var item = Data[position];


                // The nested list is rebuilt on every bind, so a recycled holder never shows the
                // previous section's rows.
                RecyclerView.LayoutManager linearLayoutManager = new LinearLayoutManager(viewHolder.RecyclerView.Context);
                viewHolder.RecyclerView.SetLayoutManager(linearLayoutManager);

                viewHolder.RecyclerView.SetAdapter(new DemographicsEmergencyNestedAdapter(activity, selectedStudentId, item.ChildItem));


                // For example, with three sections rows 0 and 1 keep the spacer and row 2 hides
                // it; a single section hides it on row 0.
                if (position == ItemCount - 1)
                {
                    viewHolder.BottomSpace.Visibility = ViewStates.Gone;
                }
                else
                {
                    viewHolder.BottomSpace.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.search_info_nested, parent, false);


            return new DemographicsMainHolder(itemView);
        }
        private class DemographicsMainHolder : RecyclerView.ViewHolder
        {
            public RecyclerView RecyclerView { get; set; }
            public TextView BottomSpace { get; set; }


            public DemographicsMainHolder(View itemView) : base(itemView)
            {
                BottomSpace = itemView.FindViewById<TextView>(Resource.Id.my_view);
                RecyclerView = itemView.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            }
        }
    }
}
