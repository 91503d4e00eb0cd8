// Stand-in for Microsoft.AppCenter.Crashes: reported errors are printed as the SDK would send them (phone stand-in).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            var props = properties == null || properties.Count == 0 ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
            StandIn.Device.Print(("appcenter: error " + exception?.GetType().FullName + ": " + exception?.Message + props).Replace("\r", "").Replace("\n", " "));
        }
    }
}
