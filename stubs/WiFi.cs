// Stand-in for the TV's Wi-Fi device, not rebuilt: ReportConnectionState plays the device reporting a state.
using System;

namespace Tizen.Network.WiFi
{
    public enum WiFiConnectionState
    {
        Failure,
        Disconnected,
        Association,
        Connected
    }

    public class ConnectionStateChangedEventArgs : EventArgs
    {
        public WiFiConnectionState State { get; set; }
    }

    public static class WiFiManager
    {
        public static event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        public static void ReportConnectionState(WiFiConnectionState state)
        {
            ConnectionStateChanged?.Invoke(null, new ConnectionStateChangedEventArgs { State = state });
        }
    }
}
