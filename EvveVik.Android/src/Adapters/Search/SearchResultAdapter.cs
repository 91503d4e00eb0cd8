/*
 * Shows search results in a RecyclerView, one item_searchresult row per StudentResultResponse.
 * OnCreateViewHolder builds a SearchResultHolder that reports taps through OnClick, and OnClick
 * raises ItemClick with the tapped position. OnBindViewHolder fills the row's text and sets an
 * initials drawable as the picture's background. It then starts a Glide download of the picture,
 * with request headers built from searchType and schoolCode.
 */
using Android.App;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using EvveVik.Entity;
using Android.Views;
using Android.Widget;
using static EvveVik.Android.Activities.BaseActivity;
using EvveVik.Android.Common.Glide;
using Glide = Bumptech.Glide.Glide;
using Bumptech.Glide.Request;
using Bumptech.Glide.Load.Model;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Android.Common;

namespace EvveVik.Android.Adapters.Search
{
    /// <summary>
    /// SearchResultAdapter
    /// </summary>
    public class SearchResultAdapter : RecyclerView.Adapter
    {
        private readonly Activity context;
        private readonly List<StudentResultResponse> data;
        private readonly string searchType;
        /// <summary>
        /// This field is public and is rebuilt on every SetPicture call, so it holds the URL of the
        /// most recently bound row, not of any particular row.
        /// </summary>
        public GlideUrl GlideUrl;
        private readonly string schoolCode;
        public event EventHandler<int> ItemClick;

        /// <summary>
        /// parameterized constructor
        /// </summary>
        public SearchResultAdapter(Activity _context, List<StudentResultResponse> _data, string _searchType, string _schoolCode)
        {
            context = _context;
            data = _data;
            searchType = _searchType;
            schoolCode = _schoolCode;
        }

        /// <summary>
        /// On Create view Holder
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_searchresult, parent, false);
            return new SearchResultHolder(itemView, OnClick);
        }


        /// <summary>
        /// Get count
        /// </summary>
        public override int ItemCount
        {
            // A null list counts as zero rows, so the RecyclerView draws nothing instead of
            // throwing.
            get { if (data != null)
                    return data.Count;
                return 0;
            }
        }
        private void OnClick(int position)
        {
            // With no subscribers the tap is ignored. The position passed on is the holder's
            // layout position at the moment of the tap.
            if (ItemClick != null)
            {
                ItemClick(this, position);
            }


        }

        /// <summary>
        /// Set Binding
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Any failure while binding is logged and leaves the row partly filled. This includes
            // a holder of another type, which makes vh null.
            try
            {
                var vh = holder as SearchResultHolder;
                StudentResultResponse StudentWithTallyDetails = data[position];
                vh.Name.Text = StudentWithTallyDetails.GetFullName();
                vh.Desciption.Text = StudentWithTallyDetails.GetAPIdSubTitle();
                // The initials drawable is set as the background, not the image source, so the
                // picture Glide later loads into the same view draws over it.
                vh.ProfilePicture.Background = GetTextRoundDrawable(StudentWithTallyDetails.Initials);
                vh.FilterValue.Text = StudentWithTallyDetails.FieldValue;
                SetPicture(StudentWithTallyDetails, vh.ProfilePicture);

            }
            catch (System.Exception ex)
            {
                Utils.LogException(context, ex);
            }
        }

        #region Helpers

        private void SetPicture(StudentResultResponse searchdata, ImageView imgStudentpic)
        {

            // Only the exact value "students" gives a Type header of "student"; any other value,
            // including null, gives "staff". The query string keeps type=student either way, and
            // the id comes from GetStudentId.
            string requestfor = string.Equals(searchType, "students") ? "student" : "staff";
            GlideUrl = new GlideUrl(
               EvveVik.ServiceAccess.Platform.ApiBaseUrl + "api/Image?type=student&ids=" +
               searchdata.GetStudentId(), new LazyHeaders.Builder()
              .AddHeader("Type", requestfor) // student , staff
              .AddHeader("SchoolCode", schoolCode)
              .Build());


            // Glide.With(context) ties the request to the activity's lifecycle. The listener is
            // given the image view and the initials.
            Glide.With(context)
               .AsBitmap()
               .Load(GlideUrl)
               .Listener(new ImageDownloadWithDrawableListener(imgStudentpic, searchdata.GetIntials()))
               .Apply(Utils.ImageRequestOptions())
               .Into(imgStudentpic);


        }

        #endregion
    }

    /// <summary>
    /// SearchResultHolder
    /// </summary>
    public class SearchResultHolder : RecyclerView.ViewHolder
    {
        public TextView Name { get; set; }
        public TextView Desciption { get; set; }
        public ImageView ProfilePicture { get; set; }
        public TextView FilterValue { get; set; }
        /// <summary>
        /// parameterized constructor
        /// </summary>
        public SearchResultHolder(View itemView, Action<int> listener) : base(itemView)
        {
            Name = itemView.FindViewById<TextView>(Resource.Id.lblName);
            Desciption = itemView.FindViewById<TextView>(Resource.Id.lblDesc);
            ProfilePicture = itemView.FindViewById<ImageView>(Resource.Id.profile_icon);
            FilterValue = itemView.FindViewById<TextView>(Resource.Id.lblFilterValue);
            // LayoutPosition is read when the tap happens, not when the holder is created, so it
            // follows a row that has moved since binding.
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
