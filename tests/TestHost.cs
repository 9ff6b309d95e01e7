using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Client.Tests
{
    /// <summary>
    /// The engine stand-in and the saves are process-wide: every test starts from an empty engine
    /// and, where it asks, from no saves.
    /// </summary>
    public static class TestHost
    {
        private static readonly string DataPath = Path.Combine(Path.GetTempPath(), "slingshot-tests-" + Environment.ProcessId);

        public static void Reset(bool clearSaves = true)
        {
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            UnityEngine.EngineLoop.Reset();
            UnityEngine.EngineLoop.RethrowExceptions = true;
            if (clearSaves) Cyvazo.SaveUtility.Clear();
        }
    }
}
