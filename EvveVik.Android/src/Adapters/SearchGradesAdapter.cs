/*
 * Lists grade levels with a tick or empty-tick icon and toggles a grade's selection when its row
 * is tapped. The selection is stored on the GradeLevelResponse objects themselves, and the list is
 * the caller's own. The caller therefore reads the chosen grades back from those same objects.
 */
using Android;
using Android.App;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Common;
using EvveVik.Entity;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters
{
    class SearchGradesAdapter : RecyclerView.Adapter
    {
        private List<GradeLevelResponse> items;
        private readonly Activity activity;

        public SearchGradesAdapter(Activity _activity, List<GradeLevelResponse> content) : base()
        {
            // No copy is made here or in UpdateData, which is what lets the caller see the toggled
            // IsSelected values.
            items = content;
            activity = _activity;
        }

        public class SearchGradesFieldHolder : RecyclerView.ViewHolder
        {
            public ImageView FieldStatus { get; set; }
            public TextView FiledName { get; set; }

            public SearchGradesFieldHolder(View itemView, Action<int> listener) : base(itemView)
            {
                FieldStatus = itemView.FindViewById<ImageView>(Resource.Id.gradeSelection);
                FiledName = itemView.FindViewById<TextView>(Resource.Id.schoolName);
                itemView.Click += (sender, e) => listener(base.LayoutPosition);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_search_grades, parent, false);
            return new SearchGradesFieldHolder(itemView, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                var item = items[position];
                var holder = viewHolder as SearchGradesFieldHolder;
                holder.FiledName.Text = item.Name;

                // The icon is set on every bind because a recycled holder may still show another
                // grade's state.
                if (item.IsSelected)
                    holder.FieldStatus.SetImageResource(Resource.Drawable.ic_done_black);
                else
                    holder.FieldStatus.SetImageResource(Resource.Drawable.ic_unDone_black);
            }
            catch (System.Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        /// <summary>
        /// Flips IsSelected on the tapped item, so a selected grade becomes unselected and the
        /// reverse. There is no limit on how many grades can be selected.
        /// </summary>
        void OnClick(int position)
        {
            try
            {
                if (items[position].IsSelected)
                    items[position].IsSelected = false;
                else
                    items[position].IsSelected = true;
                // Rebinds every visible row, even though only one item changed, so all icons match
                // the current flags.
                NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        /// <summary>
        /// Swaps in a new list and redraws all rows. Later taps toggle the items of the new list.
        /// </summary>
        public void UpdateData(List<GradeLevelResponse> content)
        {
            items = content;
            NotifyDataSetChanged();
        }

        public override int ItemCount
        {
            get
            {
                if (items != null)
                {
                    return items.Count;
                }
                return 0;
            }
        }
    }
}
