/*
 * Checks start-up and the game scene's UI wiring from end to end. The first test seeds the saves
 * before starting, then checks that they are loaded and that the SDK chain and services are set up
 * by the time the Game scene is reached. The second test checks a button's effect, and that a
 * restart replaces the canvas with a fresh one in its default state.
 */
using System;
using Client.Systems;
using Cyvazo;
using Example;
using Leopotam.Ecs.Ui.Systems;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class StartTests
    {
        [Fact]
        public void InitSceneLoadsTheSavesStartsTheSdkChainAndLoadsTheGameScene()
        {
            TestHost.Reset();
            // Reset clears the saves before this write, and Program.Start only runs afterwards, so
            // the 77 seen in the Game scene can only come from loading.
            var saves = SaveService.Load();
            saves.moneyService.amount = 77;
            saves.Save();

            Program.Start();
            // The Init scene must still be showing after 30 frames, and the Game scene must be
            // showing by 90.
            Program.Frames(30);
            Assert.Equal("Init", Scenes.Current);
            Program.Frames(60);

            Assert.Equal("Game", Scenes.Current);
            Assert.Equal(77, Service<SaveService>.Get().moneyService.amount);
            Assert.True(Facebook.Unity.FB.IsInitialized);
            Assert.True(AppMetrica.Instance != null);
            Assert.Equal(ProgectConfig.APP_METRICA_KEY, AppMetrica.Instance.ActivationConfig?.ApiKey);
            Assert.NotNull(Service<AnalyticsService>.Get());
            Assert.Same(Service<Config>.Get(), UnityEngine.Object.FindObjectOfType<GameStartup>().config);
        }

        [Fact]
        public void GameSceneRunsItsSystemsOnTheUiAndAReloadBuildsAFreshWorld()
        {
            TestHost.Lobby();
            var canvas = UnityEngine.Object.FindObjectOfType<CanvasView>();
            var emitter = canvas.GetComponent<EcsUiEmitter>();

            Program.Run("click:Show");
            Assert.Equal(1f, canvas.canvasGroupSettings.alpha);
            Assert.True(canvas.Mute.activeSelf);

            Program.Run("click:Restart");
            Program.Frames(1);
            // Unity's overloaded null reports the old canvas as destroyed; clicking through its
            // old emitter must now throw InvalidOperationException.
            Assert.True(canvas == null);
            Assert.Throws<InvalidOperationException>(() => emitter.Click(Program.Find("Show")));
            var fresh = UnityEngine.Object.FindObjectOfType<CanvasView>();
            Assert.Equal(0f, fresh.canvasGroupSettings.alpha);
            Program.Run("click:Show");
            Assert.Equal(1f, fresh.canvasGroupSettings.alpha);
        }
    }
}
