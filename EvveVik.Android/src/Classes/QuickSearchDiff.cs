/*
 * Tells RecyclerView's DiffUtil how to compare student search results: items match on Id and view
 * type, and contents match on full name and view type.
 */
using EvveVik.Entity;
using EvveVik.Entity.Common;
using AndroidX.RecyclerView.Widget;
using System;
using System.Reflection;

namespace EvveVik.Android.Classes
{
    public class QuickSearchDiff : DiffUtil.ItemCallback
    {
        public override bool AreContentsTheSame(Java.Lang.Object oldItem, Java.Lang.Object newItem)
        {
            var oldConcert = Cast<StudentResultResponse>(oldItem);
            var newConcert = Cast<StudentResultResponse>(newItem);
            // The name comparison ignores case, so "ann lee" and "Ann Lee" count as unchanged and
            // the row is not rebound.
            return string.Equals(oldConcert.GetFullName(), newConcert.GetFullName(), StringComparison.OrdinalIgnoreCase) && oldConcert.ViewType == newConcert.ViewType;
        }

        public override bool AreItemsTheSame(Java.Lang.Object oldItem, Java.Lang.Object newItem)
        {
            var oldConcert = Cast<StudentResultResponse>(oldItem);
            var newConcert = Cast<StudentResultResponse>(newItem);
            return oldConcert.Id == newConcert.Id && oldConcert.ViewType == newConcert.ViewType;
        }

        public static T Cast<T>(Java.Lang.Object obj) where T : StudentResultResponse
        {
            // Items arrive as Java wrappers; reflection reads their Instance property to reach the
            // .NET object, giving null when no such property exists or its value is not a T.
            var propertyInfo = obj.GetType().GetProperty("Instance");
            return propertyInfo == null ? null : propertyInfo.GetValue(obj, null) as T;
        }
    }
}
