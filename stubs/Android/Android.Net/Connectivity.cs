// Stand-in for Android.Net connectivity: the phone's network state (StandIn.Device.NetworkConnected) (phone stand-in).
namespace Android.Net
{
    public enum NetCapability
    {
        Internet = 12,
    }

    public class Network : Java.Lang.Object
    {
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => StandIn.Device.NetworkConnected;
    }

    public class NetworkCapabilities : Java.Lang.Object
    {
        /// <summary>
        /// Ignores which capability is asked; Android checks each one.
        /// </summary>
        public bool HasCapability(NetCapability capability) => StandIn.Device.NetworkConnected;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        static readonly Network network = new Network();

        public NetworkInfo ActiveNetworkInfo => StandIn.Device.NetworkConnected ? new NetworkInfo() : null;

        public Network ActiveNetwork => StandIn.Device.NetworkConnected ? network : null;

        public NetworkCapabilities GetNetworkCapabilities(Network net) => net != null && StandIn.Device.NetworkConnected ? new NetworkCapabilities() : null;
    }
}
