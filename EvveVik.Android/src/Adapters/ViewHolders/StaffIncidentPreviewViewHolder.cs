/*
 * Caches a row's picture, initials text, name text and divider, each looked up once by id when the
 * holder is created.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    public class StaffIncidentPreviewViewHolder : RecyclerView.ViewHolder
    {
        public ImageView StudentPic { get; set; }
        public TextView StudentInit { get; set; }
        public TextView StudentName { get; set; }
        public View Divider { get; set; }

        public StaffIncidentPreviewViewHolder(View itemView) : base(itemView)
        {
            StudentPic = itemView.FindViewById<ImageView>(Resource.Id.imgStudent);
            StudentInit = itemView.FindViewById<TextView>(Resource.Id.lblProfileIcon);
            // StudentName uses the lblName id, while the checkbox and delete holders use txtName.
            StudentName = itemView.FindViewById<TextView>(Resource.Id.lblName);
            Divider = itemView.FindViewById<View>(Resource.Id.divider);
        }

    }
}
