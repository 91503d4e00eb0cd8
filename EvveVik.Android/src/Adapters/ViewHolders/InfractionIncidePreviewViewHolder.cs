/*
 * Caches one text view, InfractionName, found once by id txtName when the holder is created.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    /// <summary>
    /// InfractionIncidePreviewViewHolder
    /// </summary>
    public class InfractionIncidePreviewViewHolder : RecyclerView.ViewHolder
    {
        public TextView InfractionName { get; set; }
        /// <summary>
        /// Parameterized  Cons
        /// </summary>
        public InfractionIncidePreviewViewHolder(View itemView) : base(itemView)
        {
            // FindViewById returns null if the inflated layout has no txtName view.
            InfractionName = itemView.FindViewById<TextView>(Resource.Id.txtName);

        }
    }

}
