/*
 * Caches the views of one row: incident name, date, remove and submit buttons, a submitted label,
 * an arrow image and a LinearLayout container. All are found by id when the holder is created, and
 * no listeners are attached here.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    public class SubmittalItemViewHolder : RecyclerView.ViewHolder
    {
        public TextView IncidentName { get; set; }
        public TextView Date { get; set; }
        public Button Remove { get; set; }
        public Button Submit { get; set; }
        public TextView Submited { get; set; }
        /// <summary>
        /// Arrow and Main have private setters, so only this constructor assigns them, while
        /// outside code can replace the other views.
        /// </summary>
        public ImageView Arrow { get; private set; }
        public LinearLayout Main { get; private set; }
        public SubmittalItemViewHolder(View itemView) : base(itemView)
        {
            IncidentName = itemView.FindViewById<TextView>(Resource.Id.txtIncidentName);
            Date = itemView.FindViewById<TextView>(Resource.Id.txtDate);
            Remove = itemView.FindViewById<Button>(Resource.Id.btnRemove);
            Submit = itemView.FindViewById<Button>(Resource.Id.btnSubmit);
            Submited = itemView.FindViewById<TextView>(Resource.Id.txtSubmited);
            Arrow = itemView.FindViewById<ImageView>(Resource.Id.imgArrow);
            Main = itemView.FindViewById<LinearLayout>(Resource.Id.linear2);
        }
    }
}
