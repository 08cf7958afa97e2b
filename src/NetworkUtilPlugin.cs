using System;
using Newtonsoft.Json.Linq;
using Tizen.TV.Network.TVConnection;
using Tizen.TV.Service.SAFCommonPluginLog;
using Tizen.TV.Service.SAFSdk;
using Tizen.TV.System;
using Tizen.Network.WiFi;
using PluginTextResources;
using Tizen.Applications;

namespace Tizen.TV.Service.NetworkUtil
{
   
    /// <summary>
    /// this is a network utility plug in
    /// plug in name : NetworkUtilPlugin
    /// </summary>
    public class NetworkUtilPlugin : UtilityPlugIn 
    {
        /** plugin version */
        static readonly string NetworkUtilPluginVersion = "1.21.08161";
        private object userData; //save as global for callback
        private Action<JObject, object> pluginCallback = null;

        /// <summary>
        /// NetworkUtilPlugin constructor
        /// </summary>
        public NetworkUtilPlugin() : base()
        {
            PluginLogger.I("NetworkUtilPluginVersion = " + NetworkUtilPluginVersion);
        }

        /**
         * check network, async
         * @param cb - user callback
         * @param user_Data - user data
         */
        public void CheckNetworkAsync(Action<JObject, object> cb, object user_Data = null)
        {
            PluginLogger.I("");
            try
            {
                // Removing before adding keeps repeated calls from subscribing this handler twice
                // to the shared event, so each result is delivered once. Removing a handler that
                // is not subscribed does nothing.
                NetworkAPIs.IsOnlineAsyncStateEventArgs -= OnCheckNetworkAsyncCallback;
                NetworkAPIs.IsOnlineAsyncStateEventArgs += OnCheckNetworkAsyncCallback;
                if (pluginCallback != null)
                {
                    // Dropping cb first stops the same callback being chained twice. Different
                    // callbacks still accumulate and all receive later results.
                    pluginCallback -= cb;
                }
                pluginCallback += cb;
                // Each call replaces userData, so every chained callback gets the most recent
                // caller's data.
                userData = user_Data;
                // start one online check; its result reaches the callbacks registered above
                NetworkAPIs.IsOnlineAsync();
            }
            catch (Exception error)
            {
                PluginLogger.E("Exception : " + error.Message);
            }
        }
        /**
        * private callback for CheckNetworkAsync
        * @param sender - callback sender
        * @param e - IsOnlineAsyncStateChangedEventArgs
        */
        private void OnCheckNetworkAsyncCallback(object sender, IsOnlineAsyncStateChangedEventArgs e)
        {
            PluginLogger.I("result : " + e.Result.ToString());
            try
            {
                JObject resultJson = new JObject();
                resultJson["result"] = e.Result.ToString();
                // The handler is never unsubscribed, so registered callbacks fire on every later
                // result, not only the first. The result arrives as its enum name in "result".
                pluginCallback?.Invoke(resultJson, userData);
            }
            catch (Exception error)
            {
                PluginLogger.E("error : " + error);
            }
            PluginLogger.I("OnCheckNetworkAsyncCallback end");
        }

        /**
         * check network
         * return mean :
         * 0 : network connect well
         * 1 : network error
         * 2 : wifi not enable
         */
        public int CheckNetwork()
        {
            bool bIsNetConnectedAvailable = false;

            // Presence of a default gateway alone decides the "connected" answer (0).
            NetworkProfileAPIs.ConnProfileCheckDefaultGateway(ref bIsNetConnectedAvailable);
            if (bIsNetConnectedAvailable)
            {
                PluginLogger.I("network connect well");
                return 0;
            }
            else
            {
                string strNetworkType = Vconf.GetString("db/menu/network/network_type");
                PluginLogger.I("strNetworkType = " + strNetworkType);
                int nWifiEnable = 0;
                Vconf.GetInt("db/wifi/enabled", out nWifiEnable);
                PluginLogger.I("nWifiEnable = " + nWifiEnable);

                // 2 is returned only when the configured type is exactly "Wireless" and the flag
                // is 0. Wired or any other type without a gateway gives 1.
                if ((strNetworkType == "Wireless") && (nWifiEnable == 0))
                {
                    PluginLogger.E("network error, wifi not enable");
                    return 2;
                }
                else
                {
                    PluginLogger.E("network error, other error");
                    return 1;
                }
            }
        }
        /**
         * set wifi enable
         * @param iMode - wifi mode : default 1
         *     0 : disable
         *     1 : enable
         */
        public void SetWifiEnable(int iMode = 1)
        {
            PluginLogger.I("iMode : " + iMode);
            // This is the same key CheckNetwork reads, so 0 here makes CheckNetwork report 2 on a
            // wireless setup. iMode is written unchecked.
            Vconf.SetInt("db/wifi/enabled", iMode);
        }
        /**
         * connect wifi
         * @return wifi connect result
         */
        public bool ConnectWifi()
        {
            PluginLogger.I("");

            //enable wifi
            SetWifiEnable();

            //show connecting toast popup
            ShowConnectingWifiToast();

            //listen for wifi connect state changes, subscribed once however often this is called
            WiFiManager.ConnectionStateChanged -= OnWifiConnectionChangedCB;
            WiFiManager.ConnectionStateChanged += OnWifiConnectionChangedCB;
            // Always true: the outcome is reported only through the toast.
            return true;
        }

        private void OnWifiConnectionChangedCB(object sender, ConnectionStateChangedEventArgs e)
        {
            if (e != null)
            {
                PluginLogger.E("wifi connect state changed, state: " + e.State);
                if (e.State == WiFiConnectionState.Connected)
                {
                    //show connected toast popup
                    ShowConnectedWifiToast();
                }
                
                // Only terminal states unsubscribe; intermediate states keep listening. Pending
                // ConnectWifi calls share one subscription, so the connected toast shows once.
                if ((e.State == WiFiConnectionState.Failure) || (e.State == WiFiConnectionState.Disconnected) || (e.State == WiFiConnectionState.Connected))
                {
                    WiFiManager.ConnectionStateChanged -= OnWifiConnectionChangedCB;
                }
            }
        }

        /**
         * show connecting wifi toast popup
         */
        private void ShowConnectingWifiToast()
        {
            PluginLogger.I("");
            AppControl ac = new AppControl();
            ac.Operation = AppControlOperations.Default;
            ac.ApplicationId = "org.tizen.alert-syspopup";
            // With null ExtraData the keys are skipped and the popup still launches.
            ac.ExtraData?.Add("type", "toast");
            ac.ExtraData?.Add("text", PluginTextResources.TextResources.Resources.TV_SID_CBJAN_CONNECTING_WIFI_NW);
            ac.ExtraData?.Add("app_name", "null");
            AppControl.SendLaunchRequest(ac);
        }

        /**
         * show connected wifi toast popup
         */
        private void ShowConnectedWifiToast()
        {
            PluginLogger.I("");
            AppControl ac = new AppControl();
            ac.Operation = AppControlOperations.Default;
            ac.ApplicationId = "org.tizen.alert-syspopup";
            ac.ExtraData?.Add("type", "toast");
            ac.ExtraData?.Add("text", PluginTextResources.TextResources.Resources.TV_SID_CONNECTED_POINT);
            ac.ExtraData?.Add("app_name", "null");
            AppControl.SendLaunchRequest(ac);
        }
    }
}
