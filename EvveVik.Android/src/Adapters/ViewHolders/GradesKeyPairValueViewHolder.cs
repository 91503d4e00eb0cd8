/*
 * Caches a key text, a value text and a divider view for a row, each looked up once by id when the
 * holder is created.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    public class GradesKeyPairValueViewHolder : RecyclerView.ViewHolder
    {
        public TextView Key { get; set; }
        public TextView Value { get; set; }
        public View Divider { get; set; }
		
		/// <summary>
        /// Parameterized  Cons
        /// </summary>
        public GradesKeyPairValueViewHolder(View itemView) : base(itemView)
        {
            // Key reads lblGradesPostvalue and Value reads lblGradesValue.
            Key = itemView.FindViewById<TextView>(Resource.Id.lblGradesPostvalue);
            Value = itemView.FindViewById<TextView>(Resource.Id.lblGradesValue);
            Divider = itemView.FindViewById<View>(Resource.Id.divider);
        }
    }
}
