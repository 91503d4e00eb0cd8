/*
 * Caches a row's name text, remove image and divider view, each looked up once by id when the
 * holder is created.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    public class InfractionSelectedViewHolder : RecyclerView.ViewHolder
    {
        public TextView Name { get; set; }
        public ImageView Remove { get; set; }
        public View Divider { get; set; }

        public InfractionSelectedViewHolder(View itemView) : base(itemView)
        {
            Name = itemView.FindViewById<TextView>(Resource.Id.txtName);
            // The holder attaches no click handler to Remove; that is left to the code that binds
            // it.
            Remove = itemView.FindViewById<ImageView>(Resource.Id.imgRemove);
            Divider = itemView.FindViewById<View>(Resource.Id.divider);
        }

    }
}
