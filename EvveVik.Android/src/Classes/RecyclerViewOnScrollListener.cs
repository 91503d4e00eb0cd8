/*
 * Raises LoadMoreEvent while a RecyclerView scrolls with its last rows in view. Each OnScrolled
 * call refreshes the counts from the view and from the layout manager given to the constructor, so
 * the starting value of 100 is overwritten before it is compared.
 */
using System;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Classes
{
    public class RecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {
        //declaring a layoutmanager object  

        LinearLayoutManager LayoutManager;
        int firstVisibleItem, visibleItemCount, totalItemCount = 100;
        public event LoadMoreEventHandler LoadMoreEvent;
        public RecyclerViewOnScrollListener(LinearLayoutManager layoutManager)
        {
            LayoutManager = layoutManager;
        }
        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            try
            {
                base.OnScrolled(recyclerView, dx, dy);
                visibleItemCount = recyclerView.ChildCount;
                totalItemCount = recyclerView.GetAdapter().ItemCount;
                firstVisibleItem = LayoutManager.FindFirstVisibleItemPosition();
                // Fires when the visible span reaches the end. For example, 10 children with the
                // first visible position at 40 and 50 items give 50 >= 50. It fires again on every
                // scroll callback while this holds.
                if (visibleItemCount + firstVisibleItem >= totalItemCount)
                {
                    LoadMoreEvent(this, null);
                }
            }catch (Exception ex)
            {
                Common.Utils.LogException_NonActivity(ex);
            }
        }
        public delegate void LoadMoreEventHandler(object sender, EventArgs e);
    }
}
