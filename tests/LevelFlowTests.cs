/*
 * Plays whole levels through clicks, taps and frame steps. It checks the level label, the screens,
 * saved progress, the coin rewards and the events reported to AppMetrica. StartLevel edits the
 * save before the app starts. Kill queues one large Damage entity for each living character of a
 * team, so the game's own damage handling removes them. WinLevel runs Kill on the enemy team every
 * 30 frames until the win screen shows or 1800 frames pass. Some tests relaunch the app or drop
 * focus, then read the save back with SaveService.Load.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Client.Components;
using Client.Systems;
using Client.View;
using Cyvazo;
using Example;
using Leopotam.Ecs;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class LevelFlowTests
    {
        /// <summary>
        /// The canvas is looked up on every read, so after a scene load it gives whichever canvas
        /// exists then.
        /// </summary>
        static CanvasView Canvas => Object.FindObjectOfType<CanvasView>();

        static string LevelLabel => Canvas.levelLabels[0].text;

        /// <summary>
        /// The saved level, then the app started and the level begun with the start button.
        /// </summary>
        static void StartLevel(int savedLevel = 0, int money = 0)
        {
            // The saved level counts from zero, so a saved 0 shows as "1" and a saved 1 is
            // reported as level 2.
            TestHost.Lobby(saves =>
            {
                saves.levelSaves.level = savedLevel;
                saves.moneyService.amount = money;
            });
            Program.Run("click:InitButton");
        }

        static void Kill(int teamId)
        {
            // Has is checked before Get because Get on a LeoECS entity adds the component when it
            // is missing.
            foreach (var view in Object.FindObjectsOfType<CharacterView>().Where(v => v.ecsEntity.Has<Character>() && v.ecsEntity.Get<Character>().teamId == teamId))
            {
                ref var damage = ref TestHost.World.NewEntity().Get<Damage>();
                damage.target = view.ecsEntity;
                // 100000 is far above the 100 health seen in these tests, so one Damage is enough
                // to kill.
                damage.amount = 100000;
            }
        }

        /// <summary>
        /// The enemies are killed as the waves bring them, until the level is won.
        /// </summary>
        static void WinLevel()
        {
            // Killing every 30 frames catches each wave as it arrives, and the 1800-frame cap
            // stops the loop if the win screen never shows.
            for (var i = 0; i < 1800 && !Canvas.winScreen.gameObject.activeSelf; i++)
            {
                if (i % 30 == 0) Kill(Idents.Team.EnemyId);
                Program.Frames(1);
            }
        }

        [Fact]
        public void ALevelStartsInTheLobbyAndNextLoadsTheFollowingOneOnce()
        {
            StartLevel();
            Assert.Equal("1", LevelLabel);
            Assert.Contains("level_start {\"level\":1}", AppMetrica.ReportedEvents);
            var slingshot = Object.FindObjectOfType<SceneData>().slingshotView.gameObject;
            Assert.True(Canvas.gameScreen.gameObject.activeSelf && !Canvas.lobbyScreen.gameObject.activeSelf);
            Assert.True(slingshot.activeSelf);

            // DebugButtonNext saves level 1, goes back to the lobby with the slingshot hidden, and
            // shows label 2. The canvas is still the same one 60 frames later, so the click caused
            // exactly one load.
            Program.Run("click:DebugButtonNext");
            Program.Frames(2);
            var canvas = Canvas;
            Assert.Equal("2", LevelLabel);
            Assert.True(canvas.lobbyScreen.gameObject.activeSelf && !canvas.gameScreen.gameObject.activeSelf);
            Assert.False(Object.FindObjectOfType<SceneData>().slingshotView.gameObject.activeSelf);
            Assert.Equal(1, SaveService.Load().levelSaves.level);
            Program.Frames(60);
            Assert.Same(canvas, Canvas);
        }

        [Fact]
        public void OnlyATapOnAnEnemyAimsAtItNotAHoveringCursor()
        {
            StartLevel();
            Program.Frames(30);
            var enemy = Object.FindObjectsOfType<CharacterView>().First(v => v.ecsEntity.IsAlive() && v.ecsEntity.Get<Character>().teamId == Idents.Team.EnemyId);
            // The tap point is taken one unit above the enemy's position, projected to screen
            // space.
            var screen = Camera.main.WorldToScreenPoint(enemy.transform.position + Vector3.up);
            var game = TestHost.Filter<EcsFilter<Game>>().GetEntity(0);

            // Moving the cursor there with the button up must not aim. The tap command aims at
            // once, before any further frame is stepped.
            Input.SetMouse(screen, false);
            Program.Frames(1);
            Assert.False(game.Has<RightTapToDestroyCmd>());
            // Invariant formatting keeps the decimal point a dot whatever the current culture is.
            Program.Run(System.FormattableString.Invariant($"tap:{screen.x},{screen.y}"));
            Assert.True(game.Has<RightTapToDestroyCmd>());
        }

        [Fact]
        public void KillingEveryEnemyWinsWithTheRewardAndTheLevelsPlaceInItsGroup()
        {
            StartLevel(1);
            // Counting the events at this point lets the check at the end see only the level_start
            // events that come after the win.
            var reported = AppMetrica.ReportedEvents.Count;
            WinLevel();

            Assert.True(Canvas.winScreen.gameObject.activeSelf);
            Assert.Equal("25", Canvas.winScreen.rewardsLabel[0].text);
            Assert.False(Canvas.failScreen.activeSelf);
            Program.Frames(60);
            Assert.Equal("66", GameObject.Find("UnlockPercent").GetComponent<TMPro.TextMeshProUGUI>().text);
            Assert.StartsWith("level_finish {\"level\":2,\"result\":\"win\"", AppMetrica.ReportedEvents.Last(e => e.StartsWith("level_finish")));

            // Declining the bonus starts level 3, and it reports level_start exactly once.
            Program.Run("click:BestClaimButtonNoThanks");
            Program.Frames(2);
            Assert.Equal(new[] { "level_start {\"level\":3}" }, AppMetrica.ReportedEvents.Skip(reported).Where(e => e.StartsWith("level_start")));
        }

        [Fact]
        public void WinningAddsTheLevelsExperienceAndTheWinScreenShowsTheItemItUnlocks()
        {
            StartLevel();
            WinLevel();

            var player = Service<SaveService>.Get().playerSaves;
            // Winning the first level adds 10 experience, which reaches experience level 1 and
            // unlocks the first of three positions.
            Assert.Equal(10, player.experience);
            Assert.Equal(1, player.experienceLevel);
            Assert.Equal(new[] { true, false, false }, player.unlockPosMask);
            Assert.Equal("Unit", GameObject.Find("UnitLabel").GetComponent<TMPro.TextMeshProUGUI>().text);
        }

        [Fact]
        public void LosingThePlayersLastCharacterFailsAndRestartPlaysTheSameLevelAgain()
        {
            StartLevel(1);
            // Down is pressed up to ten times, 90 frames apart, until the player team has a living
            // character that can then be killed.
            for (var i = 0; i < 10 && !Status.LivingPerTeam().ContainsKey(Idents.Team.PlayerId); i++)
            {
                Program.Run("down:Down");
                Program.Frames(90);
            }

            Kill(Idents.Team.PlayerId);
            Program.Frames(2);
            Assert.True(Canvas.failScreen.activeSelf);
            Assert.False(Canvas.winScreen.gameObject.activeSelf);
            Assert.StartsWith("level_finish {\"level\":2,\"result\":\"lose\"", AppMetrica.ReportedEvents.Last(e => e.StartsWith("level_finish")));

            // Restarting plays level 2 again, and the saved level stays at 1.
            Program.Run("click:BestRestartButton");
            Program.Frames(2);
            Assert.Equal("2", LevelLabel);
            Assert.False(Canvas.failScreen.activeSelf);
            Assert.Equal(1, Service<SaveService>.Get().levelSaves.level);
        }

        [Fact]
        public void TheWinsCoinsFlyToTheCounterTheLabelsFollowAndLeavingTheAppSavesThem()
        {
            StartLevel(0, 7);
            Assert.Equal("7", Canvas.coinLabels[0].text);
            WinLevel();
            // Right after the win the label still shows 7. After 70 frames the coins have arrived,
            // so 7 plus 25 gives 32.
            Assert.Equal("7", Canvas.coinLabels[0].text);

            Program.Frames(70);
            Assert.Equal("32", Canvas.coinLabels[0].text);
            Assert.Equal(32, Service<SaveService>.Get().moneyService.amount);
            // Losing focus writes the save, as the value loaded right after shows.
            EngineLoop.Focus(false);
            Assert.Equal(32, SaveService.Load().moneyService.amount);
        }

        [Fact]
        public void AWinPaysItsRewardOnceEvenIfTheLastEnemiesFallTwiceAndAgainWhenReplayedAfterARelaunch()
        {
            StartLevel();
            WinLevel();
            // A second all-dead event after the win must not pay the 25 again.
            TestHost.World.NewEntity().Get<EnemyAllDeadEvent>();
            Program.Frames(90);
            Assert.Equal(25, Service<SaveService>.Get().moneyService.amount);
            Assert.Equal("25", Canvas.coinLabels[0].text);

            EngineLoop.Quit();
            // The app is relaunched without resetting the host, so the saved coins carry over and
            // a second win makes 50.
            Program.Start();
            Program.Frames(120);
            Program.Run("click:InitButton");
            WinLevel();
            Program.Frames(90);
            Assert.Equal(50, Service<SaveService>.Get().moneyService.amount);
        }

        [Fact]
        public void NextPastTheLastLevelGoesOnCountingByDebugNextAsByAWinWithOneLoadEach()
        {
            StartLevel(2);
            var output = new StringWriter();
            var stdout = System.Console.Out;
            // Console output is captured so the LoadScene lines the scene stub logs can be
            // counted.
            System.Console.SetOut(output);
            Program.Run("click:DebugButtonNext");
            Program.Frames(2);
            System.Console.SetOut(stdout);
            // Moving past the last level still makes exactly one scene load, shows label 4 and
            // saves level 3. A win from there moves on the same way, to label 5 and a saved 4.
            Assert.Single(Regex.Matches(output.ToString(), "LoadScene"));
            Assert.Equal("4", LevelLabel);
            Assert.Equal(3, Service<SaveService>.Get().levelSaves.level);

            Program.Run("click:InitButton");
            WinLevel();
            Program.Run("click:BestClaimButtonNoThanks");
            Program.Frames(2);
            Assert.Equal("5", LevelLabel);
            Assert.Equal(4, SaveService.Load().levelSaves.level);
            Assert.True(Canvas.lobbyScreen.gameObject.activeSelf);
        }
    }
}
