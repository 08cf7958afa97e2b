/*
 * Tests the network plug-in against the stubs by pointing their settings folder and route table at
 * a fresh temporary folder and capturing standard output. xUnit builds a new class instance per
 * test, so the constructor gives each test its own folder, a route table with a default gateway,
 * and a new output writer. Tests change the route and settings files between calls and read
 * results from return values, callbacks and the captured launch and log lines.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.Network.WiFi;
using Xunit;

namespace Tizen.TV.Service.NetworkUtil.Tests
{
    /// <summary>
    /// the plug-in's jobs, each on a fresh settings folder and route table
    /// </summary>
    public class NetworkUtilPluginTests
    {
        private readonly string dir = Directory.CreateTempSubdirectory().FullName;
        private readonly StringWriter output = new StringWriter();

        public NetworkUtilPluginTests()
        {
            // Environment variables and Console.Out are process-wide, so they are set here before
            // any plug-in is built; the plug-in's version log at construction then lands in
            // output.
            Environment.SetEnvironmentVariable("VCONF_DIR", dir);
            Environment.SetEnvironmentVariable("NET_ROUTE", Path.Combine(dir, "route"));
            SetDefaultGateway(true);
            Console.SetOut(output);
        }

        private void SetDefaultGateway(bool bPresent)
        {
            // The stub skips the header line; only the row with destination 00000000 and a nonzero
            // gateway counts as a default route, so leaving it out makes the check false.
            File.WriteAllText(Path.Combine(dir, "route"), "Iface\tDestination\tGateway\n"
                + (bPresent ? "eth0\t00000000\t010200C0\n" : "") + "eth0\t000200C0\t00000000\n");
        }

        private void SetNetworkType(string type)
        {
            Directory.CreateDirectory(Path.Combine(dir, "db/menu/network"));
            File.WriteAllText(Path.Combine(dir, "db/menu/network/network_type"), type);
        }

        [Fact]
        public void LoadsAndChecksNetworkByGatewayTypeAndWifiFlag()
        {
            NetworkUtilPlugin plugin = new NetworkUtilPlugin();
            Assert.Contains("NetworkUtilPluginVersion = ", output.ToString());
            Assert.Equal(0, plugin.CheckNetwork());

            SetDefaultGateway(false);
            SetNetworkType("Wireless");
            plugin.SetWifiEnable(0);
            Assert.Equal(2, plugin.CheckNetwork());
            plugin.SetWifiEnable();
            Assert.Equal(1, plugin.CheckNetwork());

            SetNetworkType("Wired");
            plugin.SetWifiEnable(0);
            Assert.Equal(1, plugin.CheckNetwork());
        }

        [Fact]
        public void CheckNetworkAsyncDeliversEachResultOnceWithCallerData()
        {
            NetworkUtilPlugin plugin = new NetworkUtilPlugin();
            BlockingCollection<string> results = new BlockingCollection<string>();
            Action<JObject, object> cb = (json, data) => results.Add(json.ToString(Formatting.None) + " " + data);

            plugin.CheckNetworkAsync(cb, "first");
            // The result arrives from a worker thread, so the test waits up to 5 s for it.
            Assert.True(results.TryTake(out string result, 5000));
            Assert.Equal("{\"result\":\"Online\"} first", result);

            SetDefaultGateway(false);
            plugin.CheckNetworkAsync(cb, "second");
            Assert.True(results.TryTake(out result, 5000));
            Assert.Equal("{\"result\":\"Offline\"} second", result);
            Assert.False(results.TryTake(out result, 500));
        }

        [Fact]
        public void ConnectWifiShowsConnectedToastOnceWhenConnected()
        {
            NetworkUtilPlugin plugin = new NetworkUtilPlugin();
            Assert.True(plugin.ConnectWifi());
            Assert.Equal("1", File.ReadAllText(Path.Combine(dir, "db/wifi/enabled")));
            Assert.Contains("text=Connecting to Wi-Fi network...", output.ToString());

            WiFiManager.ReportConnectionState(WiFiConnectionState.Association);
            Assert.DoesNotContain("text=Connected.", output.ToString());
            WiFiManager.ReportConnectionState(WiFiConnectionState.Connected);
            WiFiManager.ReportConnectionState(WiFiConnectionState.Connected);
            // Splitting on the toast text yields two pieces only for exactly one occurrence, so
            // two Connected reports must show one toast.
            Assert.Equal(2, output.ToString().Split("text=Connected.").Length);
        }
    }
}
