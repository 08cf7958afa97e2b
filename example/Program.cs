// Does the plug-in host's part: loads the plug-in and calls its jobs; the states to report as the Wi-Fi device come from the command line.
using System;
using System.Threading;
using Newtonsoft.Json;
using Tizen.Network.WiFi;
using Tizen.TV.Service.NetworkUtil;

NetworkUtilPlugin plugin = new NetworkUtilPlugin();
Console.WriteLine("CheckNetwork: " + plugin.CheckNetwork());

ManualResetEventSlim answered = new ManualResetEventSlim();
plugin.CheckNetworkAsync((json, data) =>
{
    Console.WriteLine("CheckNetworkAsync: " + json.ToString(Formatting.None) + " " + data);
    answered.Set();
}, "example data");
if (!answered.Wait(5000))
{
    Console.WriteLine("CheckNetworkAsync: no answer within 5 s");
}

Console.WriteLine("ConnectWifi: " + plugin.ConnectWifi());
foreach (string state in args.Length > 0 ? args : new[] { "Association", "Connected" })
{
    WiFiManager.ReportConnectionState(Enum.Parse<WiFiConnectionState>(state));
}
