// Stand-in for Telerik's Com.Telerik.Widget.Chart.Visualization.PieChart: RadPieChartView, pie and doughnut series, slice styles, data points (phone stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Com.Telerik.Widget.Chart.Engine.Databinding;

namespace Com.Telerik.Widget.Chart.Visualization.PieChart
{
    /// <summary>A pie chart: it shows its series.</summary>
    public class RadPieChartView : View
    {
        public RadPieChartView(Context context) : base(context) { }
        public RadPieChartView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadPieChartView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IList<PieSeries> Series { get; } = new List<PieSeries>();
    }

    public class SliceStyle : Java.Lang.Object
    {
        public int FillColor { get; set; }
    }

    /// <summary>One slice: the value read from a data item by the value binding.</summary>
    public class PieDataPoint : Java.Lang.Object
    {
        public PieDataPoint(Java.Lang.Object dataItem, double value, SliceStyle style)
        {
            DataItem = dataItem;
            Value = value;
            Style = style;
        }

        public Java.Lang.Object DataItem { get; }
        public double Value { get; }
        public SliceStyle Style { get; }
    }

    /// <summary>A series of slices, one per item of its data, styled in turn by its slice styles.</summary>
    public class PieSeries : Java.Lang.Object
    {
        public DataPointBinding ValueBinding { get; set; }
        public IEnumerable Data { get; set; }
        public IList<SliceStyle> SliceStyles { get; set; }
        public float SliceOffset { get; set; }
        public bool CanApplyPalette { get; set; } = true;

        /// <summary>The slices made from the data as it is now.</summary>
        public IList<PieDataPoint> DataPoints
        {
            get
            {
                var points = new List<PieDataPoint>();
                if (Data == null || ValueBinding == null)
                    return points;
                foreach (var item in Data)
                {
                    var dataItem = item as Java.Lang.Object;
                    var value = ValueBinding.GetValue(dataItem);
                    var number = value is Java.Lang.Number n ? n.DoubleValue() : double.Parse(value.ToString(), CultureInfo.InvariantCulture);
                    var style = SliceStyles != null && points.Count < SliceStyles.Count ? SliceStyles[points.Count] : null;
                    points.Add(new PieDataPoint(dataItem, number, style));
                }
                return points;
            }
        }
    }

    public class DoughnutSeries : PieSeries
    {
        public float InnerRadiusFactor { get; set; } = 0.5f;
    }
}
