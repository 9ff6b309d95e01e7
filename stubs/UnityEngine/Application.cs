// Stand-in for UnityEngine's Application (Unity is not on this machine): the data folder comes from GAME_DATA_PATH; OpenURL is recorded and logged.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // Read on every call, so a test can point it elsewhere; the folder is created, as Unity's exists.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "slingshot-game-data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string lastOpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }
    }
}
