/*
 * Maps each GradeLevelStudentInfo item to its GradeName through the Telerik IFunction interface.
 * Any other item type fails the cast.
 */
using System;

namespace EvveVik.Android.Classes
{
    class NotifySummary_Popup_Group : Java.Lang.Object, Com.Telerik.Android.Common.IFunction
    {
        public Java.Lang.Object Apply(Java.Lang.Object item)
        {
            return ((Models.GradeLevelStudentInfo)item).GradeName;
        }
    }
}
