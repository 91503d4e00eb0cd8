/*
 * Shows students and their contact fields in an ExpandableListView, one group per
 * DemoStudentAndContactModel and one child per entry in its ChildItem list. A child row shows a
 * field name and value. For address, phone and email types it adds an icon that opens a map,
 * places a call or starts an email, and phone rows also get an SMS icon. Groups expand themselves
 * when drawn. Click handlers on recycled views are swapped through a per-view dictionary, so each
 * icon runs only the action for the child it shows now.
 */
using System;
using AndroidX.AppCompat.App;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using EvveVik.Entity;
using Android.Net;
using EvveVik.Android.Common;

namespace EvveVik.Android.Adapters
{
    public class StudentContactExpandebleAdapter : BaseExpandableListAdapter
    {
        private readonly List<DemoStudentAndContactModel> Data;
        private AppCompatActivity activity;
        /// <summary>
        /// Last handler attached to each icon view, so SetClick can detach it when the view is
        /// reused for another child.
        /// </summary>
        private readonly Dictionary<View, EventHandler> clickHandlers = new Dictionary<View, EventHandler>();

        /// <summary>
        /// Detaches the view's previous handler, if any, before attaching the new one. A view seen
        /// for the first time just gets the new handler.
        /// </summary>
        private void SetClick(View view, EventHandler handler)
        {
            if (clickHandlers.TryGetValue(view, out EventHandler old))
            {
                view.Click -= old;
            }
            clickHandlers[view] = handler;
            view.Click += handler;
        }

        public StudentContactExpandebleAdapter(List<DemoStudentAndContactModel> _Data, AppCompatActivity _activity)
        {
            this.Data = _Data;
            this.activity = _activity;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // A child's ID is its position within the group, so the same IDs repeat across groups.
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return Data[groupPosition].ChildItem.Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var child = Data[groupPosition].ChildItem[childPosition];
            // A view is inflated only when no recycled view is given. A reused view keeps its
            // icons, visibility and handlers until they are reset below.
            if (convertView == null)
            {
                convertView = ((LayoutInflater)activity.GetSystemService(global::Android.Content.Context.LayoutInflaterService)).Inflate(Resource.Layout.row_item_childtwo, null);
            }

            try
            {
                LinearLayout layout = convertView.FindViewById<LinearLayout>(Resource.Id.ll_background);
                // Example: with three children, position 0 gets bottom_curve, 2 gets top_curve and
                // 1 gets noCurve. With one child, position 0 is also the last, but the first check
                // wins, so it gets bottom_curve.
                if (childPosition == 0)
                {
                    layout.SetBackgroundResource(Resource.Drawable.bottom_curve);
                }
                else if (childPosition == Data[groupPosition].ChildItem.Count - 1)
                {
                    layout.SetBackgroundResource(Resource.Drawable.top_curve);
                }
                else
                {
                    layout.SetBackgroundResource(Resource.Drawable.noCurve);
                }
                TextView tv_name = convertView.FindViewById<TextView>(Resource.Id.tv_name);
                TextView tv_value = convertView.FindViewById<TextView>(Resource.Id.tv_value);
                ImageView ic_text = convertView.FindViewById<ImageView>(Resource.Id.ic_message);
                ImageView ic_demo = convertView.FindViewById<ImageView>(Resource.Id.ic_demo);
                LinearLayout ll_view = convertView.FindViewById<LinearLayout>(Resource.Id.ll_front_image);
                tv_name.Text = child.FieldName;
                tv_value.Text = child.FieldValue;
                // FieldType is lower-cased before comparing, so "Phone" and "PHONE" both match.
                // Address and email show only the main icon, phone shows the SMS icon too, and any
                // other type hides the icon block.
                if (!string.IsNullOrEmpty(child.FieldType) && child.FieldType.ToLower() == "address" && !string.IsNullOrEmpty(child.FieldType))
                {
                    ll_view.Visibility = ViewStates.Visible;
                    ic_text.Visibility = ViewStates.Gone;
                    ic_demo.SetImageResource(Resource.Drawable.ic_location);
                }
                else if (!string.IsNullOrEmpty(child.FieldType) && child.FieldType.ToLower() == "phone" && !string.IsNullOrEmpty(child.FieldType))
                {
                    ll_view.Visibility = ViewStates.Visible;
                    ic_text.Visibility = ViewStates.Visible;
                    ic_text.SetImageResource(Resource.Drawable.ic_call);
                    ic_demo.SetImageResource(Resource.Drawable.ic_phone);

                }
                else if (!string.IsNullOrEmpty(child.FieldType) && child.FieldType.ToLower() == "email" && !string.IsNullOrEmpty(child.FieldType))
                {
                    ll_view.Visibility = ViewStates.Visible;
                    ic_text.Visibility = ViewStates.Gone;
                    ic_demo.SetImageResource(Resource.Drawable.ic_email);
                }
                else
                {
                    ll_view.Visibility = ViewStates.Gone;
                }
                // Each bind replaces the click handler set on the view by the previous bind.
                SetClick(ic_text, (object sender, EventArgs e) =>
                {
                    try
                    {
                        // The value is passed to the Utils SMS helper as an smsto: URI.
                        Utils.SendSMS(global::Android.Net.Uri.Parse("smsto:" + child.FieldValue));
                    }
                    catch (Exception ex)
                    {
                        Utils.LogException(activity, ex);
                    }
                });
                SetClick(ic_demo, (object sender, EventArgs e) =>
                {
                    try
                    {
                        // The action uses the same FieldType cases as the icon choice. An address
                        // becomes a geo: query with the value as the search text.
                        if (child.FieldType.ToLower() == "address")
                        {
                            Utils.OpenMap("geo:0,0?q=" + child.FieldValue);
                        }
                        else if (child.FieldType.ToLower() == "phone")
                        {
                            Utils.CallPhone(child.FieldValue);
                        }
                        else if (child.FieldType.ToLower() == "email")
                        {
                            Utils.SendEmail(new string[] { child.FieldValue });
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.LogException(activity, ex);
                    }
                });
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
            return convertView;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = ((LayoutInflater)activity.GetSystemService(global::Android.Content.Context.LayoutInflaterService)).Inflate(Resource.Layout.row_item_parent, null);
            }
            // The separator above a group is hidden for the first group only. Each group is then
            // expanded as it is drawn, so a group shows its children whenever its header is
            // rendered.
            try {
                TextView tvLine1 = convertView.FindViewById<TextView>(Resource.Id.tv_studentcontact_emaillayoutseperator);
                if (groupPosition == 0)
                {
                    tvLine1.Visibility = ViewStates.Gone;
                }
                else
                {
                    tvLine1.Visibility = ViewStates.Visible;
                }

                ((ExpandableListView)parent).ExpandGroup(groupPosition);
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
            return convertView;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        /// <summary>
        /// The group count is the number of models in Data.
        /// </summary>
        public override int GroupCount => Data.Count;

        public override bool HasStableIds => true;
    }

}
