/*
 * Caches a row's name, remove image, action date and divider, each looked up once by id when the
 * holder is created.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    public class SelectedActionViewHolder : RecyclerView.ViewHolder
    {
        public TextView Name { get; set; }
        public ImageView Remove { get; set; }
        public TextView ActionDate { get; set; }
        public View Divider { get; set; }

        public SelectedActionViewHolder(View itemView) : base(itemView)
        {
            Name = itemView.FindViewById<TextView>(Resource.Id.txtName);
            Remove = itemView.FindViewById<ImageView>(Resource.Id.imgRemove);
            // ActionDate is the view with id txtDefaultDate, the same id
            // IncidentActionPreviewViewHolder uses for Date.
            ActionDate = itemView.FindViewById<TextView>(Resource.Id.txtDefaultDate);
            Divider = itemView.FindViewById<View>(Resource.Id.divider);
        }

    }
}
