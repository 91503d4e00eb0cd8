/*
 * Caches a row's title and subtitle text and its clock image view, each looked up once by id in
 * the constructor.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    public class SettingViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; set; }
        public TextView SubTitle { get; set; }
        public ImageView ImgClock { get; set; }

        public SettingViewHolder(View itemView) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.lblTitle);
            SubTitle = itemView.FindViewById<TextView>(Resource.Id.lblSubTitle);
            // FindViewById returns null if the layout lacks imgClock.
            ImgClock = itemView.FindViewById<ImageView>(Resource.Id.imgClock);
        }

    }
}
