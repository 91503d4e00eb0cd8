/*
 * Caches a row's name text, date text and divider view, each looked up once by id in the
 * constructor.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    public class IncidentActionPreviewViewHolder : RecyclerView.ViewHolder
    {
        public TextView Name { get; set; }
        public TextView Date { get; set; }
        public View Divider { get; set; }

        public IncidentActionPreviewViewHolder(View itemView) : base(itemView)
        {
            Name = itemView.FindViewById<TextView>(Resource.Id.txtName);
            // Date is the view with id txtDefaultDate.
            Date = itemView.FindViewById<TextView>(Resource.Id.txtDefaultDate);
            Divider = itemView.FindViewById<View>(Resource.Id.divider);
        }

    }
}
