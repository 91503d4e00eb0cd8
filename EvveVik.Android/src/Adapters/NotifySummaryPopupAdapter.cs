/*
 * Binds a Telerik grouped list of students for a popup. Group headers come from a group key string
 * split at '#', and item rows show one student's name. A row with no name collapses to a short
 * blank line, and each item holder keeps the text view's original size limits so that a recycled
 * row can be restored before it shows a name again.
 */
using Android.Views;
using Android.Widget;
using EvveVik.Android.Models;
using Com.Telerik.Widget.List;
using System;
using System.Collections;

namespace EvveVik.Android.Adapters
{
    class NotifySummaryPopupAdapter : ListViewDataSourceAdapter
    {
        public NotifySummaryPopupAdapter(IList items) : base(items)
        {
        }

        public class CityViewHolder : ListViewHolder
        {
            public TextView nameView;
            public int defaultMinHeight;
            public int defaultMinLines;
            public int defaultMaxHeight;
            public int defaultMaxLines;
            /// <summary>
            /// The limits are read once here, straight from the inflated layout, before any binding
            /// changes them.
            /// </summary>
            public CityViewHolder(View itemView) : base(itemView)
            {
                nameView = (TextView)itemView.FindViewById(Resource.Id.textViewName);
                defaultMinHeight = nameView.MinHeight;
                defaultMinLines = nameView.MinLines;
                defaultMaxHeight = nameView.MaxHeight;
                defaultMaxLines = nameView.MaxLines;
            }

            /// <summary>
            /// A negative height is taken to mean the limit was set in lines, so the line count is
            /// restored instead.
            /// </summary>
            public void RestoreHeight()
            {
                if (defaultMinHeight >= 0) nameView.SetMinHeight(defaultMinHeight); else nameView.SetMinLines(defaultMinLines);
                if (defaultMaxHeight >= 0) nameView.SetMaxHeight(defaultMaxHeight); else nameView.SetMaxLines(defaultMaxLines);
            }
        }

        public class CityViewGroupHolder : ListViewHolder
        {
            public TextView tv_header;
            public TextView tv_selected;
            public CityViewGroupHolder(View itemView) : base(itemView)
            {
                tv_header = (TextView)itemView.FindViewById(Resource.Id.textViewHeader);
                tv_selected = (TextView)itemView.FindViewById(Resource.Id.textViewSelection);
            }
        }

        public override ListViewHolder OnCreateItemViewHolder(ViewGroup parent, int viewType)
        {
            return new CityViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_school_notification_content_school_individual_staff, parent, false));
        }

        public override void OnBindItemViewHolder(ListViewHolder holder, Java.Lang.Object entity)
        {
            CityViewHolder cityViewHolder = (CityViewHolder)holder;
            var people = (GradeLevelStudentInfo)entity;

            if (!String.IsNullOrEmpty(people.StudentName))
            {
                // Restoring first undoes the fixed height that a recycled holder may carry over
                // from an empty-name row.
                cityViewHolder.RestoreHeight();
                cityViewHolder.nameView.Text = people.StudentName;
            }
            else
            {
                cityViewHolder.nameView.Text = string.Empty;
                // SetHeight works in pixels and leaves the saved defaults alone, so RestoreHeight
                // can still undo it later.
                cityViewHolder.nameView.SetHeight(10);
            }
        }

        public override ListViewHolder OnCreateGroupViewHolder(ViewGroup parent, int viewType)
        {
            return new CityViewGroupHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_school_content_header_view, parent, false));
        }

        public override void OnBindGroupViewHolder(ListViewHolder holder, Java.Lang.Object groupKey)
        {
            CityViewGroupHolder cityViewHolder = (CityViewGroupHolder)holder;

            // The key must contain at least one '#'. For example, "Grade 5#3" shows "Grade 5" as
            // the header and "3" as the selection text, and any further parts are ignored.
            var arry = groupKey.ToString().Split('#');
            cityViewHolder.tv_header.Text = arry[0];
            cityViewHolder.tv_selected.Text = arry[1];
        }

    }
}
