// Stand-in for Microsoft.AppCenter: starting the AppCenter services prints what the SDK would send (phone stand-in).
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>The services started so far.</summary>
        public static Type[] Services { get; private set; } = new Type[0];

        public static void Start(string appSecret, params Type[] services)
        {
            Services = Services.Concat(services.Where(s => !Services.Contains(s))).ToArray();
            StandIn.Device.Print("appcenter: start " + string.Join(", ", services.Select(s => s.Name)));
        }
    }
}
