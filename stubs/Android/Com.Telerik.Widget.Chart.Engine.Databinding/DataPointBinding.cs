// Stand-in for Telerik's Com.Telerik.Widget.Chart.Engine.Databinding: how a chart reads a value from a data item (phone stand-in).
namespace Com.Telerik.Widget.Chart.Engine.Databinding
{
    public abstract class DataPointBinding : Java.Lang.Object
    {
        public abstract Java.Lang.Object GetValue(Java.Lang.Object instance);
    }
}
