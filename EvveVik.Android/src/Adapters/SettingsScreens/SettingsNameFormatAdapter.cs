using Android.App;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using AndroidX.RecyclerView.Widget;
using System;
using System.Linq;
using System.Collections.Generic;

namespace EvveVik.Android.Adapters.SettingsScreens
{
    /// <summary>
    /// Name-format rows drawn with the checkbox images. Each item's IsSelected is the only
    /// selection state, and this adapter itself does not limit how many can be selected.
    /// </summary>
    class SettingsNameFormatAdapter : RecyclerView.Adapter
    {
        #region Declarations
        readonly List<NameFormat> NameFormats;
        readonly Activity activity;
        public event EventHandler<int>? ItemClick;
        #endregion

        #region Constructor

        public SettingsNameFormatAdapter(List<NameFormat> _NameFormats, Activity _activity)
        {
            NameFormats = _NameFormats;
            activity = _activity;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Both images are handled on every bind because rows are reused. Exceptions are logged and
        /// leave the row partly bound.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var viewHolder = holder as SettingsNameFormatViewHolder;
                var item = NameFormats[position];

                viewHolder.txtName.Text = item.DisplayName;
                viewHolder.radioButton.Tag = position;

                if (item.IsSelected)
                {
                    viewHolder.radioButton.SetImageResource(Resource.Drawable.checkbox_checked);
                }
                else
                {
                    viewHolder.radioButton.SetImageResource(Resource.Drawable.checkbox_unchecked);
                }
            }
            catch (Exception e)
            {
                Utils.LogException(activity, e);
            }
        }

        /// <summary>
        /// Raises ItemClick only when at least one handler is attached.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new SettingsNameFormatViewHolder(LayoutInflater.From(parent.Context).
                    Inflate(Resource.Layout.name_format_item, parent, false), OnClick);
        }

        /// <summary>
        /// Counts the items with IsSelected set. Gives 0 for an empty list.
        /// </summary>
        public int GetSelectedGradeCount()
        {
            return NameFormats.Count(x => x.IsSelected);
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<NameFormat> GetAllData()
        {
            return NameFormats;
        }

        public override int ItemCount => NameFormats.Count;

        public class SettingsNameFormatViewHolder : RecyclerView.ViewHolder
        {
            #region Fields
            public TextView txtName;
            public ImageView? radioButton { get; set; }
            #endregion

            #region Constructors
            public SettingsNameFormatViewHolder(View itemView, Action<int> listener)
                : base(itemView)
            {
                txtName = itemView.FindViewById<TextView>(Resource.Id.txtName);
                radioButton = itemView.FindViewById<ImageView>(Resource.Id.imgRadioButton);
                // LayoutPosition reflects the drawn layout. It can lag the adapter while changes
                // are pending.
                itemView.Click += (sender, e) => listener(LayoutPosition);
            }
            #endregion
        }
        #endregion
    }
}
