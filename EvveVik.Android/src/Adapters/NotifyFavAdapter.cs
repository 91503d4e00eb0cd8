/*
 * Lists NotifyData entries in a single row kind built from the item_notify_holder layout. Taps,
 * long presses and delete taps are acted on only while the hosting HomeActivity reports its bottom
 * view as Visible. A long press puts a row in delete mode by setting IsDelete and rebinding it. A
 * tap on the delete layout raises DeleteClick with the entry and then removes it, and a tap on the
 * row marks it as loading and raises ItemClick with its index. The handlers cast the activity to
 * HomeActivity; a failed cast is caught and logged.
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
   public class NotifyFavAdapter : RecyclerView.Adapter
    {
        readonly Activity activity;
        readonly List<NotifyData> data;

        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemLongClick;
        public event EventHandler<NotifyData> DeleteClick;

        public NotifyFavAdapter(Activity _activity, List<NotifyData> content)
        {
            activity = _activity;
            data = content;
        }

        /// <summary>
        /// Returns the list the adapter holds, not a copy, so removals made in DeleteLayout_Click
        /// are visible through it.
        /// </summary>
        public List<NotifyData> GetData()
        {
            return data;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_notify_holder, parent, false);
            return new NotifyFavHolder(itemView, OnClick, OnLongPress);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                NotifyData c = data[position];
                NotifyFavHolder itemHolder = holder as NotifyFavHolder;
                itemHolder.Name.Text = (c.FavTitle);
                itemHolder.Date.Text = (c.FavDate.ToString("dd MMM"));
                // Desc is set as given: it is not trimmed and not hidden when empty, unlike in
                // NotifyAdapter.
                itemHolder.Desc.Text = c.FavDesc;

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
                // Several rows can be in delete mode at once, since OnLongPress does not clear
                // other rows. The row index goes into the tag read by DeleteLayout_Click, and the
                // listener is attached only once per holder.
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
        /// The entry is passed to DeleteClick before it is removed, so subscribers receive the
        /// object itself. The row above is then rebound so it reflects the shorter list.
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
        /// Acts only when ItemLongClick has a subscriber, the row is not already in delete mode,
        /// and the bottom view is Visible. ItemLongClick then receives the plain index.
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
        /// <summary>
        /// Marks the entry as loading before raising ItemClick, so its rebind shows the progress
        /// bar in place of the date and arrow. This adapter never clears IsLoader itself.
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
        /// A null list counts as empty.
        /// </summary>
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
}
