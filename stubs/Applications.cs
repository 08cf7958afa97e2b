// Stand-in for the TV's application launcher: a launch request is written to standard output, where the TV would show it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tizen.Applications
{
    public static class AppControlOperations
    {
        public const string Default = "default";
    }

    public class AppControl
    {
        public string Operation { get; set; }
        public string ApplicationId { get; set; }
        public Dictionary<string, string> ExtraData { get; } = new Dictionary<string, string>();

        public static void SendLaunchRequest(AppControl request)
        {
            Console.WriteLine("launch " + request.ApplicationId + " (" + request.Operation + "): "
                + string.Join(", ", request.ExtraData.Select(pair => pair.Key + "=" + pair.Value)));
        }
    }
}
