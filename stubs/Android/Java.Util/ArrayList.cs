// Stand-in for Java.Util.ArrayList: a list of Java-side objects (phone stand-in).
using System.Collections;
using System.Collections.Generic;

namespace Java.Util
{
    public class ArrayList : Java.Lang.Object, IEnumerable
    {
        readonly List<Java.Lang.Object> items = new List<Java.Lang.Object>();

        public bool Add(Java.Lang.Object item)
        {
            items.Add(item);
            return true;
        }

        /// <summary>
        /// A bad index throws ArgumentOutOfRangeException, not Java's IndexOutOfBoundsException.
        /// </summary>
        public Java.Lang.Object Get(int index) => items[index];

        public int Size() => items.Count;

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
