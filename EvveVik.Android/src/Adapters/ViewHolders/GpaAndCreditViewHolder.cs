/*
 * Caches a key and value text pair and its LinearLayout container, found once by id when the
 * holder is built, so binding code can fill a row without repeated lookups.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    /// <summary>
    /// GpaAndCreditViewHolder
    /// </summary>
    public class GpaAndCreditViewHolder : RecyclerView.ViewHolder
    {
        public TextView Key { get; set; }
        public TextView Value { get; set; }
        public LinearLayout Main { get; set; }
        /// <summary>
        /// Parameterized  Cons
        /// </summary>
        public GpaAndCreditViewHolder(View itemView) : base(itemView)
        {
            Key = itemView.FindViewById<TextView>(Resource.Id.txtMPName);
            Value = itemView.FindViewById<TextView>(Resource.Id.txtMPValue);
            // Main is the view with id list, held as a LinearLayout.
            Main = itemView.FindViewById<LinearLayout>(Resource.Id.list);
        }
    }
}
