/*
 * Supplies a chart data-point value by casting each bound item to ChartModel and returning its
 * Result; any other item type makes the cast throw.
 */
using Com.Telerik.Widget.Chart.Engine.Databinding;
using System;
using static Com.Telerik.Widget.Chart.Visualization.Common.ChartAxisLabel;

namespace EvveVik.Android.Classes
{
    public class ChartResultDataBinding : DataPointBinding
    {
        public override Java.Lang.Object GetValue(Java.Lang.Object p0)
        {
            return ((Models.ChartModel)p0).Result;
        }
    }
}
