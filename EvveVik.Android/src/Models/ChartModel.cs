/*
 * Wraps one double result, set at construction, in a Java.Lang.Object subclass.
 */
using System;
using Java.Lang;

namespace EvveVik.Android.Models
{
    public class ChartModel :Java.Lang.Object
    {
        public double Result { get; set; }

        public ChartModel(double result)
        {
            Result = result;
        }
    }
}
