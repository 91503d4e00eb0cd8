/*
 * Feeds a Telerik list view with student entries, shown as name rows under group header rows. Item
 * rows cast each entity to GradeLevelStudentInfo and show its StudentName. When the name is empty,
 * the row shrinks to a blank row 10 pixels high. Group rows split the text of the group key on '#'
 * into a header text and a second text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Com.Telerik.Widget.List;

namespace EvveVik.Android.Adapters
{
    class NotifySummary_PopupAdapter : ListViewDataSourceAdapter
    {
        public NotifySummary_PopupAdapter(IList items) : base(items)
        {
        }
        public override ListViewHolder OnCreateItemViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);
            View v = inflater.Inflate(Resource.Layout.adapter_popup_notifySendTo, parent, false);
            return new CityViewHolder(v);
        }

        public override void OnBindItemViewHolder(ListViewHolder holder, Java.Lang.Object entity)
        {
            var viewHolder = (CityViewHolder)holder;
            Models.GradeLevelStudentInfo studentInfo = (Models.GradeLevelStudentInfo)entity;
            if(!string.IsNullOrEmpty(studentInfo.StudentName))
            {
                // SetHeight(10) in the blank branch pins both the minimum and maximum height. Both
                // limits are cleared here so that a holder which last showed a blank row grows
                // back to fit its name.
                viewHolder.nameView.SetMinHeight(0);
                viewHolder.nameView.SetMaxHeight(int.MaxValue);
                viewHolder.nameView.Text = studentInfo.StudentName;
            }else
            {
                // This height stays on the holder when it is recycled, until the branch above
                // restores it.
                viewHolder.nameView.Text = string.Empty;
                viewHolder.nameView.SetHeight(10);
            }
        }

        public override ListViewHolder OnCreateGroupViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);
            View v = inflater.Inflate(Resource.Layout.adapter_select_staff_type_header, parent, false);
            return new CityViewGroupHolder(v);
        }
    
        public override void OnBindGroupViewHolder(ListViewHolder holder, Java.Lang.Object groupKey)
        {
            var viewGroupHolder = (CityViewGroupHolder)holder;
            // The key text must contain '#'. For example, "A#3" gives header "A" and selected "3",
            // and any parts after the second are ignored. With no '#', parts has one element and
            // reading parts[1] throws, and nothing here catches it.
            string[] parts = groupKey.ToString().Split('#');

            viewGroupHolder.tv_header.Text = parts[0];
            viewGroupHolder.tv_selected.Text = parts[1];
        }
        public class CityViewHolder : ListViewHolder
        {
            public TextView nameView;

            public CityViewHolder(View itemView) : base(itemView)
            {
                this.nameView = (TextView)itemView.FindViewById(Resource.Id.notifyselectSendto_NameTv);
            }
        }
        public class CityViewGroupHolder : ListViewHolder
        {
            public TextView tv_header;
            public TextView tv_selected;

            public CityViewGroupHolder(View itemView) : base(itemView)
            {
                tv_header = (TextView)itemView.FindViewById(Resource.Id.notifySelectSchoolAdapter_TextView);
                tv_selected = (TextView)itemView.FindViewById(Resource.Id.notifySelectSchoolAdapterSelected_TextView);
            }
        }
    }
}
