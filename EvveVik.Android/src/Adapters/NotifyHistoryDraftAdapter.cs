/*
 * Lists NotifyData entries as single-line rows from the item_notification_single_line layout,
 * showing the title, date and delete layout but no description. Taps, long presses and delete taps
 * are acted on only while the hosting HomeActivity reports its bottom view as Visible. A long
 * press sets IsDelete and rebinds the row, a delete tap raises DeleteClick with the entry and
 * removes it, and a row tap marks the entry as loading and raises ItemClick. NotifyDraftHolder,
 * declared below, looks up the row's views and forwards clicks by LayoutPosition.
 */
using System;
using System.Collections.Generic;

using AndroidX.RecyclerView.Widget;

using Android.App;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using EvveVik.Android.Activities;
using EvveVik.Android.Common;
using EvveVik.Android.Models;

namespace EvveVik.Android.Adapters
{
    public class NotifyHistoryDraftAdapter : RecyclerView.Adapter
    {

        readonly Activity activity;
        readonly List<NotifyData> data;

        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemLongClick;
        public event EventHandler<NotifyData> DeleteClick;

        public NotifyHistoryDraftAdapter(Activity _activity, List<NotifyData> content)
        {
            activity = _activity;
            data = content;
        }

        /// <summary>
        /// Returns the adapter's own list, not a copy, so the caller sees the removals made by
        /// DeleteLayout_Click.
        /// </summary>
        public List<NotifyData> GetData()
        {
            return data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_notification_single_line, parent, false);
            return new NotifyDraftHolder(itemView, OnClick, OnLongPress);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                NotifyData c = data[position];
                NotifyDraftHolder itemHolder = holder as NotifyDraftHolder;
                itemHolder.Name.Text = (c.FavTitle);
                itemHolder.Date.Text = (c.FavDate.ToString("dd MMM"));

                // Loading replaces the date and arrow with the progress bar. Date is not set again
                // below, so this choice stands.
                if (c.IsLoader)
                {
                    itemHolder.Date.Visibility = ViewStates.Gone;
                    itemHolder.RightArrow.Visibility = ViewStates.Gone;
                    itemHolder.progressbar.Visibility = ViewStates.Visible;
                }
                else
                {
                    itemHolder.Date.Visibility = ViewStates.Visible;
                    itemHolder.RightArrow.Visibility = ViewStates.Visible;
                    itemHolder.progressbar.Visibility = ViewStates.Gone;
                }
                // Delete mode hides the date area but keeps its space, and starts slide_left on
                // every bind. It stores the row index in the tag that DeleteLayout_Click reads,
                // and attaches the listener once per holder.
                if (c.IsDelete)
                {
                    itemHolder.DateArea.Visibility = ViewStates.Invisible;

                    itemHolder.DeleteLayout.Visibility = ViewStates.Visible;
                    var anime = AnimationUtils.LoadAnimation(activity, Resource.Animation.slide_left);
                    itemHolder.DeleteLayout.StartAnimation(anime);
                    itemHolder.DeleteLayout.SetTag(Resource.Id.position, position);
                    if (!itemHolder.DeleteLayout.HasOnClickListeners)
                    {
                        itemHolder.DeleteLayout.Click += DeleteLayout_Click;
                    }
                }
                else
                {
                    itemHolder.DateArea.Visibility = ViewStates.Visible;
                    itemHolder.DeleteLayout.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }
        /// <summary>
        /// Raises DeleteClick with the entry before removing it, then rebinds the row above.
        /// Example: with 3 rows, deleting index 2 removes that row and rebinds index 1.
        /// </summary>
        void DeleteLayout_Click(object sender, EventArgs e)
        {
            try
            {
                int position = (int)(sender as RelativeLayout).GetTag(Resource.Id.position);
                if (DeleteClick != null && ((HomeActivity)activity).BottomViewStatus() == ViewStates.Visible)
                {
                    DeleteClick.Invoke(this, data[position]);
                    data.Remove(data[position]);
                    NotifyItemRemoved(position);
                    NotifyItemChanged(position - 1);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }
        /// <summary>
        /// Ignored while the bottom view is not Visible or ItemClick has no subscriber. Otherwise
        /// the entry is marked as loading, rebound, and its index is raised.
        /// </summary>
        void OnClick(int position)
        {
            try
            {
                if (ItemClick != null && ((HomeActivity)activity).BottomViewStatus() == ViewStates.Visible)
                {
                    data[position].IsLoader = true;
                    NotifyItemChanged(position);
                    ItemClick.Invoke(this, position);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }
        /// <summary>
        /// Raises ItemLongClick with the index only when a row first enters delete mode. Other rows
        /// already in delete mode are left as they are.
        /// </summary>
        void OnLongPress(int position)
        {
            if (ItemLongClick != null)
            {
                try
                {
                    if (!data[position].IsDelete && ((HomeActivity)activity).BottomViewStatus() == ViewStates.Visible)
                    {
                        data[position].IsDelete = true;
                        data[position].IsDeleteAdded = true;
                        NotifyItemChanged(position);

                        ItemLongClick.Invoke(this, position);
                    }
                }
                catch (Exception ex) { Utils.LogException(activity, ex); }
            }
        }
        public override int ItemCount
        {
            get
            {
                if (data != null)
                {
                    return data.Count;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
    /// <summary>
    /// Unlike NotifyHolder, it has no description or info text, and progressbar is the notiLoader
    /// view. Clicks forward LayoutPosition as read when the event fires, so the handlers get the
    /// row's current index.
    /// </summary>
    public class NotifyDraftHolder : RecyclerView.ViewHolder
    {
        public TextView Name { get; private set; }
        public TextView Date { get; private set; }
        public ImageView RightArrow { get; private set; }
        public ProgressBar progressbar { get; private set; }
        public RelativeLayout DateArea { get; private set; }
        public ImageView DeleteIcon { get; private set; }
        public RelativeLayout DeleteLayout { get; private set; }
        public NotifyDraftHolder(View itemView, Action<int> listener, Action<int> LongPresslistener) : base(itemView)
        {
            Name = itemView.FindViewById<TextView>(Resource.Id.notiName);
            Date = itemView.FindViewById<TextView>(Resource.Id.notiDate);
            RightArrow = itemView.FindViewById<ImageView>(Resource.Id.rightarrow);
            progressbar = itemView.FindViewById<ProgressBar>(Resource.Id.notiLoader);
            DateArea = itemView.FindViewById<RelativeLayout>(Resource.Id.dateArea);
            DeleteIcon = itemView.FindViewById<ImageView>(Resource.Id.deleteIcon);
            DeleteLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.deleteLayout);
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
            itemView.LongClick += (sender, e) => LongPresslistener(base.LayoutPosition);
        }
    }
}
