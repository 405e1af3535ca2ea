// Stand-in for the Xam.Plugin.Connectivity package (not served here): only the members the app calls.
using System;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static Connectivity Current { get; } = new Connectivity();
    }

    public class Connectivity
    {
        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        public Connectivity()
        {
            NetworkChange.NetworkAvailabilityChanged += (sender, e) => OnConnectivityChanged(e.IsAvailable);
        }

        /// <summary>Raised by this machine's network, and by the stand-in phone's offline and online.</summary>
        public void OnConnectivityChanged(bool isConnected)
        {
            ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = isConnected });
        }
    }
}

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }
}
