// Stand-in for the TV's network service: both checks read the route table (/proc/net/route, or the file NET_ROUTE names).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Tizen.TV.Network.TVConnection
{
    public enum OnlineResult
    {
        Offline,
        Online
    }

    public class IsOnlineAsyncStateChangedEventArgs : EventArgs
    {
        public OnlineResult Result { get; set; }
    }

    public static class NetworkProfileAPIs
    {
        /** sets bAvailable to whether the route table holds a default route with a gateway */
        public static void ConnProfileCheckDefaultGateway(ref bool bAvailable)
        {
            string path = Environment.GetEnvironmentVariable("NET_ROUTE") ?? "/proc/net/route";
            bAvailable = File.Exists(path) && File.ReadLines(path).Skip(1)
                .Select(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Any(fields => fields.Length > 2 && fields[1] == "00000000" && fields[2] != "00000000");
        }
    }

    public static class NetworkAPIs
    {
        public static event EventHandler<IsOnlineAsyncStateChangedEventArgs> IsOnlineAsyncStateEventArgs;

        /** starts one online check on another thread; its result goes to every handler */
        public static void IsOnlineAsync()
        {
            Task.Run(() =>
            {
                bool bOnline = false;
                NetworkProfileAPIs.ConnProfileCheckDefaultGateway(ref bOnline);
                IsOnlineAsyncStateEventArgs?.Invoke(null, new IsOnlineAsyncStateChangedEventArgs { Result = bOnline ? OnlineResult.Online : OnlineResult.Offline });
            });
        }
    }
}
