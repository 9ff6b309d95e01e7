using System;
using System.IO;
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
            MaxSdk.SetInterstitialReadyForTest(false);
            MaxSdk.SetUserGeographyForTest(MaxSdkBase.ConsentFlowUserGeography.Other);
            AppTrackingTransparency.SetAnswerForTest(true);
            Zenrorex.Mobile.Helpers.SetupGameHelper.IsStarted = false;
            if (clearSaves) Cyvazo.SaveUtility.Clear();
        }
    }
}
