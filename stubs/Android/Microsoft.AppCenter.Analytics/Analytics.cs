// Stand-in for Microsoft.AppCenter.Analytics: the analytics service (phone stand-in).
namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}
