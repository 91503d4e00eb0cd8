/*
 * Holds the views of one favourite-notification row and wires the whole row to two callbacks. Both
 * click and long-click pass the holder's LayoutPosition as read at the moment of the event, so the
 * index matches the row's current place even after rows move.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Adapters
{
    public class NotifyFavHolder : RecyclerView.ViewHolder
    {
        public TextView Name { get; private set; }
        public TextView Desc { get; private set; }
        public TextView Date { get; private set; }
        public ImageView RightArrow { get; private set; }
        public ProgressBar progressbar { get; private set; }
        public RelativeLayout DateArea { get; private set; }
        public ImageView DeleteIcon { get; private set; }
        public RelativeLayout DeleteLayout { get; private set; }
        /// <summary>
        /// Both listeners are invoked without a null check, so callers must pass non-null actions,
        /// and each lookup expects the inflated row layout to contain that id.
        /// </summary>
        public NotifyFavHolder(View itemView, Action<int> listener, Action<int> LongPresslistener) : base(itemView)
        {

            Name = itemView.FindViewById<TextView>(Resource.Id.txtName);
            Desc = itemView.FindViewById<TextView>(Resource.Id.txtLocation);
            Date = itemView.FindViewById<TextView>(Resource.Id.txtDate);
            RightArrow = itemView.FindViewById<ImageView>(Resource.Id.btnStudentDetails);
            progressbar = itemView.FindViewById<ProgressBar>(Resource.Id.progressbar);
            DateArea = itemView.FindViewById<RelativeLayout>(Resource.Id.date_area);
            DeleteIcon = itemView.FindViewById<ImageView>(Resource.Id.img_delete);
            DeleteLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.rl_delete);
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
            itemView.LongClick += (sender, e) => LongPresslistener(base.LayoutPosition);
        }
    }
}
