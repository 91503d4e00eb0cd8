/*
 * Caches a row's picture, delete image, initials text, name text and divider, each looked up once
 * by id in the constructor.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    public class StaffDeleteViewHolder : RecyclerView.ViewHolder
    {
        public ImageView StudentPic { get; set; }
        public ImageView Delete { get; set; }
        public TextView StudentInit { get; set; }
        public TextView StudentName { get; set; }
        public View Divider { get; set; }

        public StaffDeleteViewHolder(View itemView) : base(itemView)
        {
            StudentPic = itemView.FindViewById<ImageView>(Resource.Id.imgStudent);
            // Delete is the imgRemove view. No click handler is attached here, so the code that
            // binds the holder has to add one.
            Delete = itemView.FindViewById<ImageView>(Resource.Id.imgRemove);
            StudentInit = itemView.FindViewById<TextView>(Resource.Id.lblProfileIcon);
            StudentName = itemView.FindViewById<TextView>(Resource.Id.txtName);
            Divider = itemView.FindViewById<View>(Resource.Id.divider);
        }

    }
}
