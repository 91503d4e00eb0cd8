// Stand-in for AndroidX.RecyclerView.Widget DiffUtil, AsyncListDiffer and ItemTouchHelper (phone stand-in).
using System.Collections;
using System.Collections.Generic;

namespace AndroidX.RecyclerView.Widget
{
    public class DiffUtil : Java.Lang.Object
    {
        public abstract class ItemCallback : Java.Lang.Object
        {
            public abstract bool AreItemsTheSame(Java.Lang.Object oldItem, Java.Lang.Object newItem);
            public abstract bool AreContentsTheSame(Java.Lang.Object oldItem, Java.Lang.Object newItem);
        }
    }

    /// <summary>A plain object handed to the Java side: the callbacks read it back through Instance.</summary>
    public class JavaObjectWrapper : Java.Lang.Object
    {
        public JavaObjectWrapper(object instance) { Instance = instance; }

        public object Instance { get; }
    }

    /// <summary>Keeps the adapter's current list and tells the adapter what changed when a new list is submitted.</summary>
    public class AsyncListDiffer : Java.Lang.Object
    {
        readonly RecyclerView.Adapter adapter;
        readonly DiffUtil.ItemCallback callback;
        List<object> current = new List<object>();

        public AsyncListDiffer(RecyclerView.Adapter adapter, DiffUtil.ItemCallback diffCallback)
        {
            this.adapter = adapter;
            callback = diffCallback;
        }

        public IList<object> CurrentList => current.AsReadOnly();

        /// <summary>
        /// The lists are compared and the adapter told before SubmitList returns, unlike AndroidX,
        /// which diffs on a background thread; any differing item or count gives
        /// NotifyDataSetChanged.
        /// </summary>
        public void SubmitList(IList newList)
        {
            var old = current;
            var next = new List<object>();
            if (newList != null)
                foreach (var item in newList)
                    next.Add(item);
            current = next;
            if (old.Count == 0 && next.Count == 0)
                return;
            if (old.Count == 0)
            {
                adapter.NotifyItemRangeInserted(0, next.Count);
                return;
            }
            if (next.Count == 0)
            {
                adapter.NotifyItemRangeRemoved(0, old.Count);
                return;
            }
            bool sameItems = old.Count == next.Count;
            for (int i = 0; sameItems && i < next.Count; i++)
                sameItems = callback.AreItemsTheSame(Wrap(old[i]), Wrap(next[i]));
            if (!sameItems)
            {
                adapter.NotifyDataSetChanged();
                return;
            }
            for (int i = 0; i < next.Count; i++)
                if (!callback.AreContentsTheSame(Wrap(old[i]), Wrap(next[i])))
                    adapter.NotifyItemChanged(i);
        }

        static Java.Lang.Object Wrap(object item) => item as Java.Lang.Object ?? new JavaObjectWrapper(item);
    }

    /// <summary>Swipe and drag support for a RecyclerView's items.</summary>
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
    }
}
