/*
 * Caches a row's name text, radio button and check image, each found once by id in the
 * constructor.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    /// <summary>
    /// GradeMarkingPeriodViewHolder
    /// </summary>
    public class GradeMarkingPeriodViewHolder : RecyclerView.ViewHolder
    {
        public TextView Name { get; set; }
        public RadioButton RadioSelection { get; set; }
        public ImageView ImgCheck { get; set; }

        /// <summary>
        /// Parameterized  Cons
        /// </summary>
        public GradeMarkingPeriodViewHolder(View itemView) : base(itemView)
        {
            Name = itemView.FindViewById<TextView>(Resource.Id.txtName);
            // The radio button and the check image are separate views, so setting one leaves the
            // other unchanged.
            RadioSelection = itemView.FindViewById<RadioButton>(Resource.Id.rdSelect);
            ImgCheck = itemView.FindViewById<ImageView>(Resource.Id.imgCheckbox);
        }
    }
}
