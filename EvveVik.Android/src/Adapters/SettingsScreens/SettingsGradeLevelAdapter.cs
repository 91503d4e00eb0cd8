using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;


namespace EvveVik.Android.Adapters.SettingsScreens
{
    /// <summary>
    /// Grade-level rows, each with a checkbox image. The selection state lives only in each item's
    /// IsSelected, not in the views.
    /// </summary>
    class SettingsGradeLevelAdapter : RecyclerView.Adapter
    {
        #region Declarations
        readonly List<GradeLevelDTO> gradeLevels;
        readonly Activity activity;
        public event EventHandler<int>? ItemClick;
        #endregion

        #region Constructor

        public SettingsGradeLevelAdapter(List<GradeLevelDTO> _gradeLevels, Activity _activity)
        {
            gradeLevels = _gradeLevels;
            activity = _activity;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rows are recycled, so every bind sets either the checked or the unchecked image;
        /// otherwise a reused row would keep a stale image. An exception is logged and leaves the
        /// row partly bound.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var viewHolder = holder as SettingsGradeLevelViewHolder;
                var item = gradeLevels[position];

                viewHolder.Name.Text = item.NameWithGrade();
                viewHolder.ImgCheckBox.Tag = position;

                if (item.IsSelected)
                {
                    viewHolder.ImgCheckBox.SetImageResource(Resource.Drawable.checkbox_checked);
                }
                else
                {
                    viewHolder.ImgCheckBox.SetImageResource(Resource.Drawable.checkbox_unchecked);
                }
            }
            catch (Exception e)
            {
                Utils.LogException(activity, e);
            }
        }

        /// <summary>
        /// Forwards the position and does nothing when there are no subscribers. It does not toggle
        /// IsSelected; the subscriber must change the item and refresh the row.
        /// </summary>
        void OnClick(int position) => ItemClick?.Invoke(this, position);

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new SettingsGradeLevelViewHolder(LayoutInflater.From(parent.Context).
                    Inflate(Resource.Layout.grade_level_item, parent, false), OnClick);
        }

        public int GetSelectedGradeCount()
        {
            return gradeLevels.Where(x => x.IsSelected).ToList().Count;
        }

        /// <summary>
        /// Returns the live list, not a copy. Changes made by the caller appear after the adapter
        /// is notified.
        /// </summary>
        public List<GradeLevelDTO> GetAllData()
        {
            return gradeLevels;
        }

        public override int ItemCount => gradeLevels.Count;

        public class SettingsGradeLevelViewHolder : RecyclerView.ViewHolder
        {
            #region Fields
            public TextView Name { get; set; }
            public ImageView ImgCheckBox { get; set; }
            #endregion

            #region Constructors
            public SettingsGradeLevelViewHolder(View itemView, Action<int> listener)
                : base(itemView)
            {
                Name = itemView.FindViewById<TextView>(Resource.Id.txtGradeLevelName);
                ImgCheckBox = itemView.FindViewById<ImageView>(Resource.Id.imgCheckBox);
                // LayoutPosition is the position as currently drawn. It can differ from the
                // adapter position while updates are still pending.
                itemView.Click += (sender, e) => listener(LayoutPosition);
            }
            #endregion
        }
        #endregion
    }
}
