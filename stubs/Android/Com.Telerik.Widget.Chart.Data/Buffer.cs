// Stand-in for Telerik's Com.Telerik.Widget.Chart.Data.Buffer, named by the app's dashboard (phone stand-in).
namespace Com.Telerik.Widget.Chart.Data
{
    public class Buffer : Java.Lang.Object
    {
    }
}
