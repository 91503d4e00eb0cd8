/*
 * DiffUtil callbacks for staff rows: items match on StaffId and view type, and contents match on
 * the staff full name and view type.
 */
using EvveVik.Entity.Common;
using AndroidX.RecyclerView.Widget;
using System;

namespace EvveVik.Android.Classes
{
    public class SearchStaffDiff : DiffUtil.ItemCallback
    {
        public override bool AreContentsTheSame(Java.Lang.Object oldItem, Java.Lang.Object newItem)
        {
            var oldConcert = Cast<StaffWithSelection>(oldItem);
            var newConcert = Cast<StaffWithSelection>(newItem);
            // Names are compared ignoring case, so a change only in letter case does not trigger a
            // rebind.
            return string.Equals(oldConcert.GetStaffFullName(), newConcert.GetStaffFullName(), StringComparison.OrdinalIgnoreCase) && oldConcert.ViewType == newConcert.ViewType;
        }

        public override bool AreItemsTheSame(Java.Lang.Object oldItem, Java.Lang.Object newItem)
        {
            var oldConcert = Cast<StaffWithSelection>(oldItem);
            var newConcert = Cast<StaffWithSelection>(newItem);
            return oldConcert.StaffId == newConcert.StaffId && oldConcert.ViewType == newConcert.ViewType;
        }

        public static T Cast<T>(Java.Lang.Object obj) where T : StaffWithSelection
        {
            // Reflection reads the wrapper's Instance property to reach the .NET staff object,
            // giving null when the property is missing or holds another type.
            var propertyInfo = obj.GetType().GetProperty("Instance");
            return propertyInfo == null ? null : propertyInfo.GetValue(obj, null) as T;
        }
    }
}
