/*
 * Caches a row's description text, check image and divider, each looked up once by id when the
 * holder is created.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    public class CommonFiledWithCheckboxViewHolder : RecyclerView.ViewHolder
    {
        public TextView Desc { get; set; }
        public ImageView Checbox { get; set; }
        public View Divider { get; set; }

        /// <summary>
        /// Parameterized  Cons
        /// </summary>
        public CommonFiledWithCheckboxViewHolder(View itemView) : base(itemView)
        {
            // FindViewById returns null for an id the inflated layout lacks, so the layout must
            // contain all three ids.
            Desc = itemView.FindViewById<TextView>(Resource.Id.Text);
            Checbox = itemView.FindViewById<ImageView>(Resource.Id.txtCheck);
            Divider = itemView.FindViewById<View>(Resource.Id.divider);
        }
    }
}
