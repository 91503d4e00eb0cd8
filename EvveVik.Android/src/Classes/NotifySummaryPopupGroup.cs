/*
 * Maps each item, cast to GradeLevelStudentInfo, to its GradeName, so items sharing a grade name
 * give the same key; other types throw.
 */
using EvveVik.Entity;
using Com.Telerik.Android.Common;
using Java.Lang;
using System;
using String = System.String;

namespace EvveVik.Android.Classes
{
    class NotifySummaryPopupGroup : Java.Lang.Object, IFunction
    {
        public Java.Lang.Object Apply(Java.Lang.Object item)
        {
            return ((Models.GradeLevelStudentInfo)item).GradeName;
        }
    }
}
