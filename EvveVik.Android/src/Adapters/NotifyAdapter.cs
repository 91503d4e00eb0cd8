/*
 * Shows a list of NotifyData entries in a RecyclerView using three row kinds: a no-data row for a
 * loading entry with an empty FavID, a single-line row for TabType 3, and a full row for
 * everything else. Taps, long presses and delete taps go from the view holders into OnClick,
 * OnLongPress and OnDeleteClick. These change flags on the entries, request a rebind, and then
 * raise ItemClick, ItemLongClick or DeleteClick. OnBindViewHolder turns those flags into
 * visibility changes and slide animations. The adapter's own handlers keep at most one row in
 * delete mode, tracked by _deletePosition, which UpdateList and a completed delete reset to -1.
 */
using System;

using AndroidX.RecyclerView.Widget;

using Android.Views;
using Android.Views.Animations;

using System.Collections.Generic;
using EvveVik.Android.Models;

using Android.App;
using EvveVik.Android.Common;
using Android.Widget;

namespace EvveVik.Android.Adapters
{
    public class NotifyAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View-type codes returned by GetItemViewType. TYPE_ITEM is never assigned, so it holds 0,
        /// which keeps the three codes 0, 1 and 2 distinct.
        /// </summary>
        readonly int TYPE_NODATA = 2;
        /// <summary>
        /// Used to load strings and animations and to log exceptions. UpdateList replaces it.
        /// </summary>
        Activity activity;
        private readonly int TYPE_SINGLELINE = 1;
        /// <summary>
        /// Held by reference, so the removal in OnDeleteClick also changes the list the caller
        /// passed in.
        /// </summary>
        List<NotifyData> data;
         
        readonly int TYPE_ITEM;

        public event EventHandler<int> ItemClick;
        public event EventHandler<string> ItemLongClick;

        public event EventHandler<int> DeleteClick;
        /// <summary>
        /// Index of the row currently in delete mode, or -1 when there is none. OnLongPress sets
        /// it; OnClick, OnDeleteClick and UpdateList clear it.
        /// </summary>
        int _deletePosition = -1;
        public NotifyAdapter(Activity _activity, List<NotifyData> content)
        {
            activity = _activity;
            data = content;
        }

        /// <summary>
        /// The no-data test runs first, so it wins over TabType. Example: IsLoader true, FavID ""
        /// and TabType 3 returns 2, not 1.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var c = data[position];
            if (data[position].IsLoader && data[position].FavID == "")
            {
                return TYPE_NODATA;
            }
            else if (c.TabType == 3)
            {
                return TYPE_SINGLELINE;
            }
            return TYPE_ITEM;
        }

        /// <summary>
        /// A null list counts as empty, so the RecyclerView shows no rows instead of throwing.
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

        /// <summary>
        /// Each view type inflates its own layout. Only the two entry row kinds get the click and
        /// long-press callbacks, so taps on a no-data row never reach OnClick.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == TYPE_NODATA)
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_nodata_holder, parent, false);
                return new NotifyNoDataHolder(itemView);
            }
            else if (viewType == TYPE_SINGLELINE)
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_notification_single_line, parent, false);
                return new NotifySingleLineHolder(itemView, OnClick, OnLongPress);
            }
            else
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_notify_holder, parent, false);
                return new NotifyHolder(itemView, OnClick, OnLongPress);
            }
        }

        /// <summary>
        /// Holders are recycled, so every view whose visibility depends on the entry must be set on
        /// each path. Desc is hidden when the entry has no description and shown otherwise.
        /// Any exception is logged and the row is left partly bound.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                NotifyData c = data[position];
                // This test matches the no-data view type from GetItemViewType, so the holder here
                // is a NotifyNoDataHolder. Its text is the loading string, a space, and the entry
                // title.
                if (c.IsLoader && c.FavID == "")
                {
                    (holder as NotifyNoDataHolder).Nodata.Text = activity.Resources.GetString(Resource.String.notiSearchLoadingText) + " " + c.FavTitle;
                }
                else if (c.TabType == 3)
                {
                    NotifySingleLineHolder itemSingleLineHolder = holder as NotifySingleLineHolder;
                    itemSingleLineHolder.Name.Text = (c.FavTitle);
                    // Desc text is only replaced when a description exists. A recycled holder may
                    // keep old text, but the check below hides Desc for null or empty values.
                    if (c.FavDesc != null)
                    {
                        itemSingleLineHolder.Desc.Text = c.FavDesc.Trim();
                    }
                    // Shows the day and abbreviated month in the current culture, e.g. "05 Mar".
                    itemSingleLineHolder.Date.Text = (c.FavDate.ToString("dd MMM"));

                    if (c.FavDesc == null || c.FavDesc == "")
                    {
                        itemSingleLineHolder.Desc.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        itemSingleLineHolder.Desc.Visibility = ViewStates.Visible;
                    }
                    // Date's final visibility is decided by the delete checks below, which run
                    // after this block and set Date again.
                    if (c.IsLoader)
                    {
                        itemSingleLineHolder.Loader.Visibility = ViewStates.Visible;
                        itemSingleLineHolder.RightArrow.Visibility = ViewStates.Gone;
                        itemSingleLineHolder.Date.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        itemSingleLineHolder.Loader.Visibility = ViewStates.Gone;
                        itemSingleLineHolder.RightArrow.Visibility = ViewStates.Visible;
                        itemSingleLineHolder.Date.Visibility = ViewStates.Visible;
                    }
                    // In delete mode, Invisible rather than Gone keeps the date area's space, so
                    // the row's layout holds while the delete layout slides in. The slide_left
                    // animation starts on every bind of such a row.
                    if (c.IsDelete)
                    {
                        itemSingleLineHolder.Date.Visibility = ViewStates.Invisible;
                        itemSingleLineHolder.DateArea.Visibility = ViewStates.Invisible;
                        itemSingleLineHolder.DeleteLayout.Visibility = ViewStates.Visible;

                        if (activity != null)
                        {
                            var anime = AnimationUtils.LoadAnimation(activity, Resource.Animation.slide_left);
                            itemSingleLineHolder.DeleteLayout.StartAnimation(anime);
                        }
                        // The index is written to the tag on each bind because the shared
                        // OnDeleteClick handler reads it from there. The listener check stops a
                        // recycled holder from getting the handler twice.
                        itemSingleLineHolder.DeleteLayout.SetTag(Resource.Id.position, position);
                        if (!itemSingleLineHolder.DeleteLayout.HasOnClickListeners)
                        {
                            itemSingleLineHolder.DeleteLayout.Click += OnDeleteClick;
                        }
                    }
                    else if (c.IsDeleteAdded)
                    {

                        // This branch runs when IsDelete has been cleared but IsDeleteAdded is
                        // still set, as after OnClick leaves delete mode. OnLongPress sets both
                        // flags, and the IsDelete branch wins while both hold. Here the layout
                        // slides out once and the flag is cleared, so later binds take the plain
                        // branch.
                        var anime = AnimationUtils.LoadAnimation(activity, Resource.Animation.slide_right);
                        itemSingleLineHolder.DeleteLayout.StartAnimation(anime);

                        itemSingleLineHolder.DeleteLayout.Visibility = ViewStates.Gone;
                        itemSingleLineHolder.Date.Visibility = ViewStates.Visible;
                        itemSingleLineHolder.DateArea.Visibility = ViewStates.Visible;
                        c.IsDeleteAdded = false;
                    }
                    else
                    {
                        itemSingleLineHolder.Date.Visibility = ViewStates.Visible;
                        itemSingleLineHolder.DateArea.Visibility = ViewStates.Visible;
                        itemSingleLineHolder.DeleteLayout.Visibility = ViewStates.Gone;
                    }
                    // The delete info text shows only under the last row. In this branch TabType
                    // is 3, so the TabType test always passes.
                    if (position == data.Count - 1 && c.TabType != 2)
                    {
                        itemSingleLineHolder.DeteleInfo.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        itemSingleLineHolder.DeteleInfo.Visibility = ViewStates.Gone;
                    }
                    if (!itemSingleLineHolder.DeteleInfo.HasOnClickListeners)
                    {
                        itemSingleLineHolder.DeteleInfo.Click += (sender, e) =>
                        {
                        };
                    }
                }
                else
                {
                    // Full row for any TabType other than 3. It mirrors the single-line binding,
                    // except that on the last row the info text stays hidden for TabType 2.
                    NotifyHolder itemHolder = holder as NotifyHolder;
                    itemHolder.Name.Text = (c.FavTitle);
                    if (c.FavDesc != null)
                    {
                        itemHolder.Desc.Text = c.FavDesc.Trim();
                    }
                    itemHolder.Date.Text = (c.FavDate.ToString("dd MMM"));
                    if (c.FavDesc == null || c.FavDesc == "")
                    {
                        itemHolder.Desc.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        itemHolder.Desc.Visibility = ViewStates.Visible;
                    }
                    if (c.IsLoader)
                    {
                        itemHolder.Loader.Visibility = ViewStates.Visible;
                        itemHolder.RightArrow.Visibility = ViewStates.Gone;
                        itemHolder.Date.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        itemHolder.Loader.Visibility = ViewStates.Gone;
                        itemHolder.RightArrow.Visibility = ViewStates.Visible;
                        itemHolder.Date.Visibility = ViewStates.Visible;
                    }

                    if (c.IsDelete)
                    {
                        itemHolder.Date.Visibility = ViewStates.Invisible;
                        itemHolder.DateArea.Visibility = ViewStates.Invisible;
                        itemHolder.DeleteLayout.Visibility = ViewStates.Visible;

                        if (activity != null)
                        {
                            var anime = AnimationUtils.LoadAnimation(activity, Resource.Animation.slide_left);
                            itemHolder.DeleteLayout.StartAnimation(anime);
                        }
                        // Uses the same tag-and-single-listener pattern as the single-line row, so
                        // one OnDeleteClick serves both holder kinds.
                        itemHolder.DeleteLayout.SetTag(Resource.Id.position, position);
                        if (!itemHolder.DeleteLayout.HasOnClickListeners)
                        {
                            itemHolder.DeleteLayout.Click += OnDeleteClick;
                        }
                    }
                    else if (c.IsDeleteAdded)
                    {

                        var anime = AnimationUtils.LoadAnimation(activity, Resource.Animation.slide_right);
                        itemHolder.DeleteLayout.StartAnimation(anime);

                        itemHolder.DeleteLayout.Visibility = ViewStates.Gone;
                        itemHolder.Date.Visibility = ViewStates.Visible;
                        itemHolder.DateArea.Visibility = ViewStates.Visible;
                        c.IsDeleteAdded = false;
                    }
                    else
                    {
                        itemHolder.Date.Visibility = ViewStates.Visible;
                        itemHolder.DateArea.Visibility = ViewStates.Visible;
                        itemHolder.DeleteLayout.Visibility = ViewStates.Gone;
                    }
                    if (position == data.Count - 1 && c.TabType != 2)
                    {
                        itemHolder.DeteleInfo.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        itemHolder.DeteleInfo.Visibility = ViewStates.Gone;
                    }
                    if (!itemHolder.DeteleInfo.HasOnClickListeners)
                    {
                        itemHolder.DeteleInfo.Click += (sender, e) =>
                        {
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        /// <summary>
        /// Reads the row index that OnBindViewHolder stored on the tapped delete layout. Nothing is
        /// removed unless DeleteClick has a subscriber. The entry is removed before DeleteClick is
        /// raised, so subscribers get only its former index.
        /// </summary>
        void OnDeleteClick(object sender, EventArgs e)
        {
            try
            {
                int position = (int)(sender as RelativeLayout).GetTag(Resource.Id.position);
                if (DeleteClick != null)
                {
                    data.Remove(data[position]);
                    NotifyItemRemoved(position);
                    // Rebinding the row above lets it pick up the last-row info text. Example:
                    // deleting index 4 of 5 makes index 3 the last row.
                    NotifyItemChanged(position - 1);
                    _deletePosition = -1;
                    DeleteClick.Invoke(this, position);
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }
        /// <summary>
        /// Ignored when ItemLongClick has no subscriber or the row is already in delete mode. The
        /// event text is the position, an asterisk and 1, e.g. "3*1" for row 3. OnClick sends the
        /// same form with 0 when it cancels delete mode.
        /// </summary>
        void OnLongPress(int position)
        {
            if (ItemLongClick != null)
            {
                try
                {
                    if (!data[position].IsDelete)
                    {
                        if (_deletePosition != -1)
                        {
                            // Any earlier delete-mode row is cleared first, so only one row offers
                            // delete at a time. That row keeps IsDeleteAdded, so its rebind takes
                            // the slide-out path in OnBindViewHolder.
                            data[_deletePosition].IsDelete = false;
                            NotifyItemChanged(_deletePosition);
                            _deletePosition = -1;
                        }

                        _deletePosition = position;
                        data[position].IsDelete = true;
                        data[position].IsDeleteAdded = true;
                        NotifyItemChanged(position);
                        ItemLongClick.Invoke(this, position + "*" + 1);
                    }
                }
                catch (Exception ex)
                {
                    Common.Utils.LogException(activity, ex);
                }
            }
        }

        /// <summary>
        /// Does nothing unless ItemClick has a subscriber. If a row is in delete mode, tapping that
        /// same row only cancels delete mode and reports it through ItemLongClick as "position*0".
        /// Tapping any other row cancels delete mode and opens the tapped row.
        /// </summary>
        void OnClick(int position)
        {
            try
            {
                if (ItemClick != null)
                {
                    if (_deletePosition != -1)
                    {
                        if (_deletePosition == position)
                        {
                            data[_deletePosition].IsDelete = false;
                            NotifyItemChanged(_deletePosition);

                            ItemLongClick.Invoke(this, position + "*" + 0);
                            _deletePosition = -1;
                        }
                        else
                        {
                            data[_deletePosition].IsDelete = false;
                            NotifyItemChanged(_deletePosition);
                            data[position].IsLoader = true;
                            NotifyItemChanged(position);
                            ItemClick.Invoke(this, position);
                            _deletePosition = -1;
                        }
                    }
                    else
                    {
                        // The entry is marked as loading before ItemClick is raised, so its rebind
                        // shows the progress bar. If its FavID is empty, GetItemViewType switches
                        // it to the no-data row.
                        data[position].IsLoader = true;
                        NotifyItemChanged(position);
                        ItemClick.Invoke(this, position);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }
        /// <summary>
        /// Swaps in a new activity and list and rebinds every row. The delete index is reset
        /// because it referred to the old list. The new list is held by reference, as in the
        /// constructor.
        /// </summary>
        public void UpdateList(Activity _activity, List<NotifyData> _content)
        {
            try
            {
                activity = _activity;
                data = _content;
                NotifyDataSetChanged();
                _deletePosition = -1;
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        /// <summary>
        /// Holds the full row's views; Desc is the view with id notiTitle. Clicks and long clicks
        /// pass LayoutPosition as read when the event fires, so the adapter gets the row's current
        /// index rather than its index at creation.
        /// </summary>
        public class NotifyHolder : RecyclerView.ViewHolder
        {
            public TextView Name { get; private set; }
            public TextView Desc { get; private set; }
            public TextView Date { get; private set; }
            public ImageView RightArrow { get; private set; }
            public ProgressBar Loader { get; private set; }
            public RelativeLayout DateArea { get; private set; }
            public ImageView DeleteIcon { get; private set; }
            public RelativeLayout DeleteLayout { get; private set; }
            public TextView DeteleInfo { get; private set; }
            public NotifyHolder(View itemView, Action<int> listener, Action<int> LongPresslistener) : base(itemView)
            {
                Name = itemView.FindViewById<TextView>(Resource.Id.notiName);
                Desc = itemView.FindViewById<TextView>(Resource.Id.notiTitle);
                Date = itemView.FindViewById<TextView>(Resource.Id.notiDate);
                RightArrow = itemView.FindViewById<ImageView>(Resource.Id.rightarrow);
                Loader = itemView.FindViewById<ProgressBar>(Resource.Id.notiLoader);
                DateArea = itemView.FindViewById<RelativeLayout>(Resource.Id.dateArea);
                DeleteIcon = itemView.FindViewById<ImageView>(Resource.Id.deleteIcon);
                DeleteLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.deleteLayout);
                DeteleInfo = itemView.FindViewById<TextView>(Resource.Id.notifyDeleteInfo);
                itemView.Click += (sender, e) => listener(base.LayoutPosition);
                itemView.LongClick += (sender, e) => LongPresslistener(base.LayoutPosition);
            }
        }
        /// <summary>
        /// Looks up the same view ids as NotifyHolder within the single-line layout, so
        /// OnBindViewHolder can set the same members on either holder kind.
        /// </summary>
        public class NotifySingleLineHolder : RecyclerView.ViewHolder
        {
            public TextView Name { get; private set; }
            public TextView Desc { get; private set; }
            public TextView Date { get; private set; }
            public ImageView RightArrow { get; private set; }
            public ProgressBar Loader { get; private set; }
            public RelativeLayout DateArea { get; private set; }
            public ImageView DeleteIcon { get; private set; }
            public RelativeLayout DeleteLayout { get; private set; }
            public TextView DeteleInfo { get; private set; }
            public NotifySingleLineHolder(View itemView, Action<int> listener, Action<int> LongPresslistener) : base(itemView)
            {
                Name = itemView.FindViewById<TextView>(Resource.Id.notiName);
                Desc = itemView.FindViewById<TextView>(Resource.Id.notiTitle);
                Date = itemView.FindViewById<TextView>(Resource.Id.notiDate);
                RightArrow = itemView.FindViewById<ImageView>(Resource.Id.rightarrow);
                Loader = itemView.FindViewById<ProgressBar>(Resource.Id.notiLoader);
                DateArea = itemView.FindViewById<RelativeLayout>(Resource.Id.dateArea);
                DeleteIcon = itemView.FindViewById<ImageView>(Resource.Id.deleteIcon);
                DeleteLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.deleteLayout);
                DeteleInfo = itemView.FindViewById<TextView>(Resource.Id.notifyDeleteInfo);
                itemView.Click += (sender, e) => listener(base.LayoutPosition);
                itemView.LongClick += (sender, e) => LongPresslistener(base.LayoutPosition);
            }
        }
        /// <summary>
        /// Exposes only the message text and has no click wiring.
        /// </summary>
        public class NotifyNoDataHolder : RecyclerView.ViewHolder
        {
            public TextView Nodata { get; set; }

            public NotifyNoDataHolder(View itemView) : base(itemView)
            {
                Nodata = itemView.FindViewById<TextView>(Resource.Id.notiNoData);
            }
        }
    }
}
