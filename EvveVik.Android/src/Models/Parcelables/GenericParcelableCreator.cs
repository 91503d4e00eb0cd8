/*
 * Lets each Parcelable here supply Android's CREATOR object without writing its own creator class.
 * The constructor takes a function that rebuilds a T from a Parcel, and CreateFromParcel just
 * calls that function.
 */
using System;
using Android.OS;
using Android.Util;
using Java.Lang;

namespace EvveVik.Android.Models.Parcelables
{
    public class GenericParcelableCreator<T> : Java.Lang.Object, IParcelableCreator where T : Java.Lang.Object, new()
    {
        private readonly Func<Parcel, T> _createFunc;
        public GenericParcelableCreator(Func<Parcel, T> createFromParcelFunc)
        {
            _createFunc = createFromParcelFunc;
        }

        public Java.Lang.Object CreateFromParcel(Parcel parcel)
        {
            return _createFunc(parcel);
        }

        /// <summary>
        /// Array entries start as null, and a T[] is accepted as Java.Lang.Object[] because T
        /// derives from it.
        /// </summary>
        public Java.Lang.Object[] NewArray(int size)
        {
            return new T[size];
        }
    }
}
