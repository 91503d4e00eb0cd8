/*
 * Caches a row's name text, radio button and divider view, each looked up once by id in the
 * constructor.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    /// <summary>
    /// RotationItemHolder
    /// </summary>
    public class RotationItemHolder : RecyclerView.ViewHolder
    {
        public TextView Name { get; set; }
        public RadioButton SelectedItem { get; set; }
        public View Divider { get; set; }

        /// <summary>
        /// Parameterized  Cons
        /// </summary>
        public RotationItemHolder(View itemView) : base(itemView)
        {
            Name = itemView.FindViewById<TextView>(Resource.Id.txtName);
            // SelectedItem is a RadioButton found by id txtSelect.
            SelectedItem = itemView.FindViewById<RadioButton>(Resource.Id.txtSelect);
            // The divider here uses the listDivider id, not the divider id that the other holders
            // use.
            Divider = itemView.FindViewById<View>(Resource.Id.listDivider);
        }
    }
}
