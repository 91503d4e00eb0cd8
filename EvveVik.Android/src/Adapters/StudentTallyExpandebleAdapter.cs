/*
 * Shows tally groups in an ExpandableListView. Each StudentTallyGroup is a header with a name and
 * a count, and its StudentTallyDetails list supplies the child rows, which are also
 * StudentTallyGroup objects. The view methods read Data directly by position, so GetGroup and
 * GetChild return null and the ids are simply positions. Each time a header is drawn it expands
 * its own group, which keeps every group open.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Common;
using EvveVik.Entity;

namespace EvveVik.Android.Adapters
{
    /// <summary>
    /// Adapter for Student tally expandable view
    /// </summary>
    public class StudentTallyExpandebleAdapter : BaseExpandableListAdapter
    {
        private readonly Activity activity;
        private readonly List<StudentTallyGroup> Data;

        /// <summary>parameterized Constructor
        ///  To load data initially
        /// </summary>
        public StudentTallyExpandebleAdapter(Activity _activity, List<StudentTallyGroup> _listDataHeader)
        {
            activity = _activity;
            Data = _listDataHeader;
        }

        /// <summary>To Get data
        /// </summary>
        public List<StudentTallyGroup> GetData()
        {
            // This returns the list the adapter reads from, not a copy, so edits made through it
            // change what the adapter shows.
            return Data;
        }

        /// <summary>
        /// Group bind
        /// </summary>
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            // The lookup sits outside the try block, so a bad group position throws to the caller
            // instead of being logged.
            StudentTallyGroup headerTitle = Data[groupPosition];

            // A recycled convertView is reused as it is. Only a null one is inflated, and it is
            // inflated without a parent root.
            if (convertView == null)
            {
                LayoutInflater layoutInflater = (LayoutInflater)activity.GetSystemService(Context.LayoutInflaterService);
                convertView = layoutInflater.Inflate(Resource.Layout.studenttally_list_group, null);
            }

            try
            {
                convertView.FindViewById<TextView>(Resource.Id.lblGrp).Text = headerTitle.Name;
                convertView.FindViewById<TextView>(Resource.Id.lblCount).Text = headerTitle.Count.ToString();
                convertView.FindViewById<RelativeLayout>(Resource.Id.lthd).SetBackgroundResource(Resource.Drawable.drawable_rect);
                ExpandableListView mExpandableListView = (ExpandableListView)parent;
                // Expanding the group while its header is drawn keeps it open. If the parent is
                // not an ExpandableListView the cast throws, and the exception is logged.
                mExpandableListView.ExpandGroup(groupPosition);
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }

            return convertView;
        }

        /// <summary>
        /// child bind
        /// </summary>
        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            // Children are StudentTallyGroup objects taken from the parent group's
            // StudentTallyDetails list. This lookup is also outside the try block.
            StudentTallyGroup headerTitle = Data[groupPosition].StudentTallyDetails[childPosition];
            if (convertView == null)
            {
                LayoutInflater layoutInflater = (LayoutInflater)activity.GetSystemService(Context.LayoutInflaterService);
                convertView = layoutInflater.Inflate(Resource.Layout.studenttally_list_item, null);
            }
            try
            {

                RelativeLayout rlMain = convertView.FindViewById<RelativeLayout>(Resource.Id.rlMain);
                TextView tvLineMain = convertView.FindViewById<TextView>(Resource.Id.lblLineMain);

                // Only the last child shows lblLineMain and the closing background. With three
                // children, child 2 gets drawable_rect_studentlist1, while children 0 and 1 get
                // drawable_rect_studentlist. Both branches set visibility and background because a
                // recycled view may still carry the other state.
                if (childPosition == Data[groupPosition].StudentTallyDetails.Count - 1)
                {
                    tvLineMain.Visibility = ViewStates.Visible;
                    rlMain.SetBackgroundResource(Resource.Drawable.drawable_rect_studentlist1);
                }
                else
                {
                    tvLineMain.Visibility = ViewStates.Gone;
                    rlMain.SetBackgroundResource(Resource.Drawable.drawable_rect_studentlist);
                }

                TextView tvName = convertView.FindViewById<TextView>(Resource.Id.lblName);
                TextView tvCount = convertView.FindViewById<TextView>(Resource.Id.lblCount);

                tvName.Text = headerTitle.Name;
                tvCount.Text = headerTitle.Count.ToString();

            }
            catch (System.Exception ex)
            {
                Utils.LogException(activity, ex);
            }
            return convertView;
        }

        /// <summary>
        /// Get Child
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        /// <summary>
        /// Get Child id
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        /// <summary>
        /// Get count
        /// </summary>
        public override int GetChildrenCount(int groupPosition)
        {
            // StudentTallyDetails must not be null for any group, because its Count is read
            // directly.
            return Data[groupPosition].StudentTallyDetails.Count;

        }

        /// <summary>
        /// Get Group
        /// </summary>
        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        /// <summary>
        /// Get Group id
        /// </summary>
        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        /// <summary>
        /// Is child selectable
        /// </summary>
        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override int GroupCount
        {
            get
            {
                return Data.Count;
            }
        }

        public override bool HasStableIds
        {
            get { return true; }
        }
    }
}
