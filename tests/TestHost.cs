using System;
using System.IO;
using System.Reflection;
using Leopotam.Ecs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Client.Tests
{
    /// <summary>
    /// The engine stand-in, the SDK stand-ins' answers and the saves are process-wide: every test
    /// starts from an empty engine, the default answers and, where it asks, from no saves.
    /// </summary>
    public static class TestHost
    {
        private static readonly string DataPath = Path.Combine(Path.GetTempPath(), "slingshot-tests-" + Environment.ProcessId);

        public static void Reset(bool clearSaves = true)
        {
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            UnityEngine.EngineLoop.Reset();
            UnityEngine.EngineLoop.RethrowExceptions = true;
            MaxSdk.SetRewardedAdReadyForTest(false);
            MaxSdk.SetUserGeographyForTest(MaxSdkBase.ConsentFlowUserGeography.Other);
            Zenrorex.Mobile.Helpers.SetupGameHelper.IsStarted = false;
            if (clearSaves) Cyvazo.SaveUtility.Clear();
        }

        /// <summary>
        /// The app started from the saves as setUp leaves them and left in the lobby.
        /// </summary>
        public static void Lobby(Action<SaveService> setUp = null)
        {
            Reset();
            if (setUp != null)
            {
                var saves = SaveService.Load();
                setUp(saves);
                saves.Save();
            }
            Example.Program.Start();
            Example.Program.Frames(120);
        }

        public static EcsWorld World => (EcsWorld)typeof(GameStartup).GetField("_world", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(UnityEngine.Object.FindObjectOfType<GameStartup>());

        public static T Filter<T>() where T : EcsFilter => (T)World.GetFilter(typeof(T));

        public static int Living(int teamId) => Example.Status.LivingPerTeam().TryGetValue(teamId, out var count) ? count : 0;
    }
}
