// Stand-in for Telerik's Com.Telerik.Widget.Chart.Visualization.Common.ChartAxisLabel, named by the app's chart binding (phone stand-in).
namespace Com.Telerik.Widget.Chart.Visualization.Common
{
    public class ChartAxisLabel : Java.Lang.Object
    {
    }
}
