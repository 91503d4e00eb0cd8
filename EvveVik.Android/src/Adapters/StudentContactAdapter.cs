/*
 * Shows a list in which each row hosts its own nested RecyclerView, filled from that entry's
 * ChildItem list. When that list is null or empty, the row shows a no-card message instead.
 * OnCreateViewHolder inflates the row layout into a DemographicsMainHolder. OnBindViewHolder sets
 * up the nested list on every bind, giving it a fresh layout manager, adapter and divider
 * decoration.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Common;
using EvveVik.Entity;


namespace EvveVik.Android.Adapters
{
    class StudentContactAdapter : RecyclerView.Adapter
    {
        private readonly List<DemoStudentAndContactModel> titleList;
        private readonly Activity activity;

        public StudentContactAdapter(Activity activity, List<DemoStudentAndContactModel> _titleList)
        {
            titleList = _titleList;
            this.activity = activity;
        }

        public override int ItemCount
        {
            get { return titleList.Count; }
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // The as cast gives null for any other holder type, so the next line throws and
                // the catch below logs it.
                var vh = holder as DemographicsMainHolder;
                RecyclerView.LayoutManager mLayoutManagerl = new LinearLayoutManager(vh.RecyclerView.Context);
                vh.RecyclerView.SetLayoutManager(mLayoutManagerl);
                // A non-null list with at least one entry gets a nested
                // DemographicsStudentNestedAdapter over that same list, and the no-card panel is
                // hidden.
                if (titleList[position].ChildItem != null && titleList[position].ChildItem.Count > 0)
                {
                    vh.RecyclerView.SetBackgroundResource(Resource.Drawable.bg_white_round);
                    vh.RecyclerView.SetAdapter(new DemographicsStudentNestedAdapter(activity, titleList[position].ChildItem));
                    // Each bind replaces the decorations that a recycled holder had.
                    ItemDecoreLine dividerItem = new ItemDecoreLine(activity, 0);
                    while (vh.RecyclerView.ItemDecorationCount > 0)
                        vh.RecyclerView.RemoveItemDecorationAt(0);
                    vh.RecyclerView.AddItemDecoration(dividerItem);
                    vh.NocardData.Visibility = ViewStates.Gone;
                }
                else
                {
                    // Null and empty child lists both end up here. The nested adapter from an
                    // earlier bind of a recycled holder is detached.
                    vh.RecyclerView.SetAdapter(null);
                    vh.NocardData.Visibility = ViewStates.Visible;
                    // The message text is read from the resources of the activity passed to the
                    // constructor.
                    vh.Notext.Text = activity.Resources.GetString(Resource.String.txt_demo_no_student_card);
                }
            }
            catch (Exception e)
            {
                Utils.LogException(activity, e);
            }
        } 

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_demographicsmain, parent, false);
            return new DemographicsMainHolder(itemView);
        }

        /// <summary>
        /// Holds the nested RecyclerView, the no-card panel with its text, and a bottom-space text
        /// view, all found once when the row is inflated.
        /// </summary>
        class DemographicsMainHolder : RecyclerView.ViewHolder
        {
            public RecyclerView RecyclerView { get; set; }
            public TextView BottomSpace { get; set; }
            public LinearLayout NocardData { get; set; }
            public TextView Notext { get; set; }

            public DemographicsMainHolder(View itemView) : base(itemView)
            {
                BottomSpace = itemView.FindViewById<TextView>(Resource.Id.txt_bottom_space);
                RecyclerView = itemView.FindViewById<RecyclerView>(Resource.Id.recycler_add_parentview);
                NocardData = itemView.FindViewById<LinearLayout>(Resource.Id.NoCardData);
                Notext = itemView.FindViewById<TextView>(Resource.Id.txt_noData);
            }
        }
    }
} 
