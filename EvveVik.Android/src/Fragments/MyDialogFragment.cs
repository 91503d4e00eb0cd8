/*
 * Shows a dialog with a person's picture. An initials square is the background, and the student
 * image is then loaded from the API through Glide, with the Type and SchoolCode headers taken from
 * the fragment arguments. If the load fails, ImageDownloadDrawableListener puts a round initials
 * drawable into the ImageView instead.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Engine;
using EvveVik.Android.Activities;
using EvveVik.Android.Common;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;
using static Bumptech.Glide.Load.Model.LazyHeaders;
using Bumptech.Glide.Load.Model;
using static Bumptech.Glide.Request.RequestOptions;
using Android.Graphics;
using System.Text;

namespace EvveVik.Android.Fragments
{
    public class MyDialogFragment : DialogFragment
    {
        /// <summary>
        /// These keys are shared by NewInstance, which writes the Bundle, and GetArguments, which
        /// reads it back after recreation.
        /// </summary>
        public const string INITIALS = "intials";
        public const string SCHOOLCODE = "schoolCode";
        public const string TYPE = "type";
        public const string ID = "id";
        string initials, schoolCode, type;
        int studentStaffId;

        public static MyDialogFragment NewInstance(string initials, string schoolCode, string type, int studentStaffId)
        {
            var fragment = new MyDialogFragment();
            var args = new Bundle();
            args.PutString(INITIALS, initials);
            args.PutString(SCHOOLCODE, schoolCode);
            args.PutString(TYPE, type);
            args.PutInt(ID, studentStaffId);
            fragment.Arguments = args;
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_gallery, container, false);
        }

        /// <summary>
        /// Applies the dialog style from resources to this fragment's dialog.
        /// </summary>
        public override int Theme => Resource.Style.AppTheme_Dialog;

        public override void OnViewCreated(View popupView, Bundle savedInstanceState)
        {
            base.OnViewCreated(popupView, savedInstanceState);
            try
            {
                GetArguments();
                popupView.FindViewById<TextView>(Resource.Id.image_close).Click += (s, e) =>
                {
                    Dismiss();
                };
                var image = popupView.FindViewById<ImageView>(Resource.Id.image);
                // The initials square is shown behind the image while it loads.
                image.Background = Activities.BaseActivity.GetTextSqureDrawable(initials);

                // The query always says type=student and carries studentStaffId. The type argument
                // travels only in the Type header.
                var url = new GlideUrl(EvveVik.ServiceAccess.Platform.ApiBaseUrl + "api/Image?type=student&ids=" + studentStaffId, new Builder()
                    .AddHeader("Type", type)
                              .AddHeader("SchoolCode", schoolCode)
                              .Build());

                // Automatic disk caching with the memory cache enabled. RGB_565 decoding takes two
                // bytes per pixel instead of four for ARGB_8888, and CenterInside scales the image
                // to fit without cropping.
                RequestOptions options = new RequestOptions();
                options.DiskCacheStrategy_T(DiskCacheStrategy.Automatic);
                options.SkipMemoryCache(false);
                options.Format_T(DecodeFormat.PreferRgb565);
                options.CenterInside();

                Glide.With(this)
                      .AsBitmap()
                      .Load(url)
                      .Listener(new ImageDownloadDrawableListener(image, initials))
                      .Apply(options)
                      .Into(image);
            }
            catch (System.Exception e)
            {
                Utils.LogException(RequireActivity(), e);
            }
        }

        private void GetArguments()
        {
            if (Arguments != null)
            {
                initials = Arguments.GetString(INITIALS);
                schoolCode = Arguments.GetString(SCHOOLCODE);
                type = Arguments.GetString(TYPE);
                studentStaffId = Arguments.GetInt(ID);

            }
        }



    }

    /// <summary>
    /// A Glide listener that swaps in a round initials drawable when the image fails to load.
    /// </summary>
    public class ImageDownloadDrawableListener : Java.Lang.Object, IRequestListener
    {
        readonly ImageView profileImage;
        readonly string initals;
        public ImageDownloadDrawableListener(ImageView _profileImage, string _initals)
        {
            profileImage = _profileImage;
            initals = _initals;

        }

        public bool OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3)
        {
            var drawable = AmulyaKhare.TextDrawableLib.TextDrawable.InvokeBuilder().BuildRound(initals, Color.ParseColor("#2193CE"));
            profileImage.SetImageDrawable(drawable);
            // Returning true tells Glide the failure is handled, so it does not apply its own
            // error drawable over the initials.
            return true;
        }

        public bool OnResourceReady(Java.Lang.Object bitmapDrawable, Java.Lang.Object path, ITarget imageView, DataSource p3, bool p4)
        {
            // Returning false lets Glide put the loaded bitmap into the ImageView as usual.
            return false;
        }

    }
}
