// Stand-in for the TV's plug-in log: one line to standard output with the level and the calling method.
using System;
using System.Runtime.CompilerServices;

namespace Tizen.TV.Service.SAFCommonPluginLog
{
    public static class PluginLogger
    {
        public static void I(string message, [CallerMemberName] string caller = "")
        {
            Console.WriteLine("I/" + caller + ": " + message);
        }

        public static void E(string message, [CallerMemberName] string caller = "")
        {
            Console.WriteLine("E/" + caller + ": " + message);
        }
    }
}
