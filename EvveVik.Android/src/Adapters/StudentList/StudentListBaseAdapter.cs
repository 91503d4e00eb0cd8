/*
 * A generic RecyclerView adapter that shows any list of IStudentBase items in studentlist_item
 * rows. The caller supplies the list and a binder delegate. OnBindViewHolder runs the binder to
 * fill the row's text, then SetStudentImageDownloading fetches the student's picture through Glide
 * with the school code as a header. Taps flow from StudentListViewHolder to OnClick, which looks
 * the item up by position and raises ItemClick with the item itself.
 */
using Android.App;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using static EvveVik.Android.Activities.BaseActivity;
using Android.Views;
using EvveVik.Entity;
using Android.Widget;
using Bumptech.Glide.Request;
using EvveVik.Android.Common.Glide;
using Bumptech.Glide.Load.Model;
using Bumptech.Glide;
using EvveVik.Android.Common;
using IBaseRequestListener = Bumptech.Glide.Request.IRequestListener;
using EvveVik.Entity.Common;

namespace EvveVik.Android.Adapters.StudentList
{
    /// <summary>
    /// StudentListBaseAdapter
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class StudentListBaseAdapter<T> : RecyclerView.Adapter where T : class, IStudentBase, new()
    {

        private readonly List<T> StudentList;
        readonly Activity Activity;
        /// <summary>
        /// The binder runs on every bind, before the image load starts, so it fills the row's
        /// fields and the adapter only adds the picture.
        /// </summary>
        private readonly Action<T, StudentListViewHolder> binder;
        private readonly string schoolCode;
        public event EventHandler<T> ItemClick;

        /// <summary>
        /// parameterized constructor
        /// </summary>
        public StudentListBaseAdapter(Activity _activity, List<T> _studentList, Action<T, StudentListViewHolder> _binder, string _schoolCode)
        {
            Activity = _activity;
            StudentList = _studentList;
            binder = _binder;
            schoolCode = _schoolCode;
        }

        /// <summary>
        /// Get count
        /// </summary>
        public override int ItemCount => StudentList.Count;

        /// <summary>
        /// Get id - item
        /// </summary>
        public override long GetItemId(int position)
        {
            // The id is the position itself, so an item's id changes when rows are inserted or
            // removed above it.
            return position;
        }

        /// <summary>
        /// Binding - view holder
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var item = StudentList[position];
            var vh = viewHolder as StudentListViewHolder;
            binder(item, vh);
            SetStudentImageDownloading(item, vh);

        }

        /// <summary>
        /// Create - holder
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.studentlist_item, parent, false);
            return new StudentListViewHolder(itemView, OnClick);
        }

        #region Helpers

        /// <summary>
        /// Get student Image
        /// </summary>
        public void SetStudentImageDownloading(T item, StudentListViewHolder studentListViewHolder)
        {
            IStudentBase studentForImage = (IStudentBase)item;
            // The URL ends with the student id, and the Type header is always "student".
            // Glide.With(Activity) ties the request to the activity's lifecycle, and the listener
            // receives the image view and the item's initials.
            GlideUrl glideUrl = new GlideUrl(
                EvveVik.ServiceAccess.Platform.ApiBaseUrl + "api/Image?type=student&ids=" +
                studentForImage.GetStudentId(), new LazyHeaders.Builder()
                .AddHeader("Type", "student")
                .AddHeader("SchoolCode", schoolCode)
                .Build());


            Glide.With(Activity)
               .AsBitmap()
               .Load(glideUrl)
               .Listener(new ImageDownloadWithDrawableListener(studentListViewHolder.StudentImg, item.GetIntials()))
               .Apply(Utils.ImageRequestOptions())
               .Into(studentListViewHolder.StudentImg);


        }

        private void OnClick(int position)
        {
            try
            {
                // With no subscribers nothing happens. A position outside the list, such as -1 for
                // a holder that is no longer laid out, throws and is logged here.
                if (ItemClick != null)
                {
                    ItemClick.Invoke(this, StudentList[position]);
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(Activity, ex);
            }

        }
        #endregion
    }
    /// <summary>
    /// StudentListViewHolder
    /// </summary>
    public class StudentListViewHolder : RecyclerView.ViewHolder
    {
        public TextView StudentName { get; set; }
        public TextView StudentApId { get; set; }
        public ImageView StudentImg { get; set; }
        public TextView StudentInit { get; set; }

        /// <summary>
        /// parameterized constructor
        /// </summary>
        public StudentListViewHolder(View itemView, Action<int> listener) : base(itemView)
        {

            StudentImg = itemView.FindViewById<ImageView>(Resource.Id.profile_icon);
            StudentApId = itemView.FindViewById<TextView>(Resource.Id.lblId);
            StudentName = itemView.FindViewById<TextView>(Resource.Id.lblName);

            // The listener gets the layout position at tap time, and OnClick turns it back into
            // the item.
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
