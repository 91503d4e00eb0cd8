/*
 * Caches a row's picture, checkbox image, initials text, name text and divider, each looked up
 * once by id when the holder is created.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    public class StaffCheckboxViewHolder : RecyclerView.ViewHolder
    {
        public ImageView StudentPic { get; set; }
        public ImageView Checkbox { get; set; }
        public TextView StudentInit { get; set; }
        public TextView StudentName { get; set; }
        public View Divider { get; set; }

        public StaffCheckboxViewHolder(View itemView) : base(itemView)
        {
            // The picture and the initials text are separate views, so binding code can fill
            // either one for the same row.
            StudentPic = itemView.FindViewById<ImageView>(Resource.Id.imgStudent);
            Checkbox = itemView.FindViewById<ImageView>(Resource.Id.imgCheckbox);
            StudentInit = itemView.FindViewById<TextView>(Resource.Id.lblProfileIcon);
            StudentName = itemView.FindViewById<TextView>(Resource.Id.txtName);
            Divider = itemView.FindViewById<View>(Resource.Id.divider);
        }
    }
}
