using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load.Model;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.Common.Glide;
using EvveVik.Entity.Common;

using System;
using System.Linq;
using System.Collections.Generic;
using EvveVik.Android.Activities;

namespace EvveVik.Android.Adapters.StudentList
{
    /// <summary>
    /// A selectable staff list with search filtering and at most five selections. Rows come from an
    /// AsyncListDiffer, and selection state is copied back onto originalList.
    /// </summary>
    public class StaffListBaseAdapter : RecyclerView.Adapter
    {
        #region Declarations

        /// <summary>
        /// The caller's list, kept by reference. GetData returns it, and selection counts are taken
        /// from it.
        /// </summary>
        readonly List<StaffWithSelection> originalList;
        readonly Activity Activity;
        readonly AsyncListDiffer? mDiffer;
        readonly string schoolCode;

        public event EventHandler<bool>? ShowNoData;
        #endregion

        #region Constructor
        public StaffListBaseAdapter(Activity _activity, List<StaffWithSelection> _staffList, string _schoolCode)
        {
            Activity = _activity;
            originalList = _staffList;
            schoolCode = _schoolCode;

            mDiffer = new AsyncListDiffer(this, new SearchStaffDiff());
            // The first list holds clones, so rows and originalList entries are separate objects
            // until UpdateData submits originalList's own items.
            mDiffer.SubmitList(_staffList.Select(x => x.Clone()).ToList());
        }

        #endregion

        #region Methods

        public override int GetItemViewType(int position)
        {
            var item = mDiffer.CurrentList[position] as StaffWithSelection;

            return item.ViewType;
        }

        public StaffWithSelection GetItem(int position)
        {
            return mDiffer.CurrentList[position] as StaffWithSelection;
        }

        /// <summary>
        /// CurrentList changes only when a submitted diff completes, so the count can lag behind a
        /// SubmitList call.
        /// </summary>
        public override int ItemCount => mDiffer.CurrentList.Count;
        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            StaffWithSelection item = GetItem(position);
            var holder = viewHolder as StaffListViewHolder;
            holder.StudentName.Text = item.GetStaffFullName();
            holder.StudentApId.Text = item.ApId;

            holder.StudentImg.Background = BaseActivity.GetTextRoundDrawable(item.Initials);
            if (item.IsSelected)
            {
                holder.Checkbox.SetImageResource(Resource.Drawable.checkbox_checked);
            }
            else
            {
                holder.Checkbox.SetImageResource(Resource.Drawable.checkbox_unchecked);
            }
            SetStudentImageDownloading(item, holder);
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new StaffListViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.student_search_item, parent, false), OnClick);
        }

        public void SetStudentImageDownloading(StaffWithSelection item, StaffListViewHolder studentListViewHolder)
        {
            StaffWithSelection image = item;

            // The query always says type=student; the Type header marks the id as staff.
            GlideUrl image_url = new GlideUrl(EvveVik.ServiceAccess.Platform.ApiBaseUrl + "api/Image?type=student&ids=" + image.StaffId.ToString(), new LazyHeaders.Builder()
              .AddHeader("Type", "staff")
              .AddHeader("SchoolCode", schoolCode)
              .Build());
            Glide.With(Activity).AsBitmap().Load(image_url).Listener(new ImageDownloadWithDrawableListener(studentListViewHolder.StudentImg, item.Initials))
                .Apply(Utils.ImageRequestOptions()).Into(studentListViewHolder.StudentImg);
        }

        /// <summary>
        /// Toggles the tapped item and copies the new state onto the originalList entry with the
        /// same StaffId. SingleOrDefault throws into the catch if two entries share an id.
        /// </summary>
        void OnClick(int position)
        {
            try
            {
                var data = GetItem(position);
                if (data.IsSelected)
                {
                    data.IsSelected = false;
                    var item = originalList.SingleOrDefault(x => x.StaffId == data.StaffId);
                    if (item != null)
                    {
                        item.IsSelected = data.IsSelected;
                    }
                    NotifyItemChanged(position);
                }
                else
                {
                    // The count comes from originalList, so selections hidden by the filter still
                    // count. With 5 selected, a sixth tap only shows the alert.
                    if (GetSelectedStaff() >= 5)
                    {
                        Utils.AlertMessageWithTitle(Activity, Activity.GetString(Resource.String.error), Activity.GetString(Resource.String.max_staff_add));
                        return;
                    }
                    data.IsSelected = true;
                    var item = originalList.SingleOrDefault(x => x.StaffId == data.StaffId);
                    if (item != null)
                    {
                        item.IsSelected = data.IsSelected;
                    }
                    NotifyItemChanged(position);
                }
            }
            catch (Exception e)
            {
                Utils.LogException(Activity, e);
            }
        }
        private int GetSelectedStaff()
        {
            return GetData().Count(x => x.IsSelected);
        }

        public List<StaffWithSelection> GetData()
        {
            return originalList;
        }

        public void FilterList(string searchText)
        {
            if (string.IsNullOrEmpty(searchText))
            {
                UpdateData(originalList);
                ShowNoData?.Invoke(this, false);
            }
            else
            {
                // A case-insensitive substring match on the full name or ApId. A null ApId throws,
                // and this method has no catch.
                var sortedList = originalList.Where(x => x.GetStaffFullName().ToLower().Contains(searchText.ToLower())
             || x.ApId.ToLower().ToString().Contains(searchText.ToLower())).ToList();

                if (sortedList != null && sortedList.Count > 0)
                {
                    UpdateData(sortedList);
                    ShowNoData?.Invoke(this, false);
                }
                else
                {
                    // With no match the previous list stays submitted; only the no-data flag is
                    // raised.
                    ShowNoData?.Invoke(this, true);
                }
            }
        }
        public void UpdateData(List<StaffWithSelection> _data)
        {
            // SubmitList is posted to the UI thread. The diff then runs in the background, and the
            // rows change when it finishes.
            Activity.RunOnUiThread(() => mDiffer.SubmitList(_data));
        }
        #endregion
    }

    public class StaffListViewHolder : RecyclerView.ViewHolder
    {

        #region Declarations
        public TextView StudentName { get; set; }
        public TextView StudentApId { get; set; }
        public ImageView StudentImg { get; set; }
        public ImageView Checkbox { get; set; }
        #endregion

        #region Constructor

        public StaffListViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            StudentImg = itemView.FindViewById<ImageView>(Resource.Id.studentImg);
            StudentApId = itemView.FindViewById<TextView>(Resource.Id.studentSearchApId);
            StudentName = itemView.FindViewById<TextView>(Resource.Id.studentSearchName);
            Checkbox = itemView.FindViewById<ImageView>(Resource.Id.checkbox);
            itemView.Click += (sender, e) => listener(LayoutPosition);
        }
        #endregion
    }
}
