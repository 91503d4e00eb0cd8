// Stand-in for Android.OS.Parcel, IParcelable and IParcelableCreator: values written and read back in order (phone stand-in).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Android.OS
{
    [Flags]
    public enum ParcelableWriteFlags
    {
        None = 0,
    }

    public interface IParcelable : Android.Runtime.IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator : Android.Runtime.IJavaObject
    {
        Java.Lang.Object CreateFromParcel(Parcel source);
        Java.Lang.Object[] NewArray(int size);
    }

    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object> items = new List<object>();
        int position;

        object Next() => position < items.Count ? items[position++] : null;

        public void WriteInt(int value) => items.Add(value);
        public int ReadInt() => Next() is int i ? i : 0;
        public void WriteString(string value) => items.Add(value);
        public string ReadString() => Next() as string;
        public void WriteIntArray(int[] value) => items.Add(value == null ? null : (int[])value.Clone());
        public int[] CreateIntArray() => Next() as int[];
        public void WriteStringArray(string[] value) => items.Add(value == null ? null : (string[])value.Clone());
        public string[] CreateStringArray() => Next() as string[];

        /// <summary>
        /// Writes a parcelable into a fresh parcel and rebuilds it with the creator its class exports as CREATOR,
        /// as the phone does when a parcelable travels to another activity. Without a creator it travels as is.
        /// </summary>
        public static IParcelable Marshal(IParcelable value)
        {
            if (value == null)
                return null;
            var creator = FindCreator(value.GetType());
            if (creator == null)
                return value;
            var parcel = new Parcel();
            value.WriteToParcel(parcel, ParcelableWriteFlags.None);
            return creator.CreateFromParcel(parcel) as IParcelable ?? value;
        }

        static IParcelableCreator FindCreator(Type type)
        {
            foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                var export = method.GetCustomAttribute<Java.Interop.ExportFieldAttribute>();
                if (export != null && export.Name == "CREATOR" && method.GetParameters().Length == 0)
                    return method.Invoke(null, null) as IParcelableCreator;
            }
            return null;
        }
    }
}
