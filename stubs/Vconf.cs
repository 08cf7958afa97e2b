// Stand-in for the TV's settings store: each key is a file under the folder VCONF_DIR names, else vconf/.
using System;
using System.IO;

namespace Tizen.TV.System
{
    public static class Vconf
    {
        private static string PathOf(string key)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("VCONF_DIR") ?? "vconf", key);
        }

        /** the key's text, "" where it has no file */
        public static string GetString(string key)
        {
            string path = PathOf(key);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : "";
        }

        /** the key's number, 0 where it has no file */
        public static void GetInt(string key, out int value)
        {
            int.TryParse(GetString(key), out value);
        }

        public static void SetInt(string key, int value)
        {
            string path = PathOf(key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, value.ToString());
        }
    }
}
