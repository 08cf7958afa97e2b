namespace PluginTextResources.TextResources
{
    /// <summary>
    /// texts of the plug-in's toast popups
    /// </summary>
    public static class Resources
    {
        public static string TV_SID_CBJAN_CONNECTING_WIFI_NW => "Connecting to Wi-Fi network...";
        public static string TV_SID_CONNECTED_POINT => "Connected.";
    }
}
