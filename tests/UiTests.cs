/*
 * Exercises the lobby UI: the upgrade popup with its free track, raised by ads, and its premium
 * track, bought with money or an ad; the special unit offer and the tap-to-start tutorial; the
 * consent screen; settings; the debug window; and a ragdoll-throwing scene with a pay call.
 * Rewarded-ad readiness is switched with the MaxSdk test setter, and a button counts as greyed out
 * when its first graphic uses the grayscale material. Assertions read the SaveService registered
 * at start, so a click's effect shows without reloading the saves.
 */
using System.IO;
using Client.Components;
using Client.Systems;
using Cyvazo;
using Example;
using Leopotam.Ecs;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class UiTests
    {
        private static CanvasView Canvas => Object.FindObjectOfType<CanvasView>();

        /// <summary>
        /// Only the first graphic is compared, so a style whose other graphics differ still counts
        /// by that one alone.
        /// </summary>
        private static bool IsGrey(UIButtonStyle style) => style.graphics[0].material == style.grayscaleMaterial;

        private static SaveService StartOnUpgradeLevel(int money, int freeUnitsLevel)
        {
            // setUp runs after Reset has cleared the saves and before the app starts, so level 2,
            // the money and the free units level are the only values that differ from the
            // defaults. Level 2 opens the upgrade popup, which is checked below.
            TestHost.Lobby(saves =>
            {
                saves.levelSaves.level = 2;
                saves.moneyService.amount = money;
                saves.upgradeSaves.freeLevels[PlayerUpgradeService.unitsId] = freeUnitsLevel;
            });
            Assert.True(Canvas.upgradePopup.gameObject.activeSelf);
            return Service<SaveService>.Get();
        }

        [Fact]
        public void UpgradePopupRaisesFreeLevelsByAdUpToTheUnitsCap()
        {
            var saves = StartOnUpgradeLevel(100, 0);
            var raise = Canvas.upgradePopup.buttons[0];
            Assert.True(IsGrey(raise));

            MaxSdk.SetRewardedAdReadyForTest(true);
            // One frame is needed for the button to pick up the new ad readiness and drop the grey
            // material.
            Program.Frames(1);
            Assert.False(IsGrey(raise));
            // Each click with an ad ready raises the free track by one; after five clicks both the
            // free level and unitsLevel reach the cap of 5.
            for (var i = 0; i < 5; i++) Program.Run("click:RaiseKnight");
            Assert.Equal(5, saves.upgradeSaves.freeLevels[PlayerUpgradeService.unitsId]);
            Assert.Equal(5, saves.upgradeSaves.unitsLevel);

            MaxSdk.SetRewardedAdReadyForTest(false);
            // With the free track at its cap and no ad ready, this click must change nothing: the
            // level read back stays 0 and the 100 money is untouched.
            Program.Run("click:RaiseKnight");
            Assert.Equal(0, new PlayerUpgradeService(null).Level(PlayerUpgradeService.unitsId, true));
            Assert.Equal(5, saves.upgradeSaves.unitsLevel);
            Assert.Equal(100, saves.moneyService.amount);
        }

        [Fact]
        public void UnlockingThePremiumTrackByAdFillsTheFreeTrackFirst()
        {
            var saves = StartOnUpgradeLevel(0, 3);
            MaxSdk.SetRewardedAdReadyForTest(true);
            // Starting from free level 3, one unlock by ad lifts the free track to 5 before the
            // premium track reaches 1; the frame after the click lets that take effect.
            Program.Run("click:PremiumKnight");
            Program.Frames(1);
            Assert.Equal(5, saves.upgradeSaves.freeLevels[PlayerUpgradeService.unitsId]);
            Assert.Equal(1, saves.upgradeSaves.premiumLevels[PlayerUpgradeService.unitsId]);
        }

        [Fact]
        public void APanelIsRaisedWhileAnotherIsOnItsPremiumTrackWhichBuysWithMoney()
        {
            var saves = StartOnUpgradeLevel(100, 5);
            MaxSdk.SetRewardedAdReadyForTest(true);
            // A ready ad raises the hp panel to level 1, and the popup stays open for further
            // upgrades.
            Program.Run("click:RaiseWarrior");
            Assert.Equal(1, saves.upgradeSaves.hpLevel);
            Assert.True(Canvas.upgradePopup.gameObject.activeSelf);

            MaxSdk.SetRewardedAdReadyForTest(false);
            // Without an ad, the premium level is bought with money: 100 − 10 leaves 90. The
            // button stays coloured because 90 still covers the next price, which the last test
            // shows is 20.
            Program.Run("click:RaiseKnight");
            Assert.Equal(1, saves.upgradeSaves.premiumLevels[PlayerUpgradeService.unitsId]);
            Assert.Equal(1, saves.upgradeSaves.unitsLevel);
            Assert.Equal(90, saves.moneyService.amount);
            Assert.Equal("90", Canvas.coinLabels[0].text);
            Assert.False(IsGrey(Canvas.upgradePopup.buttons[0]));
        }

        [Fact]
        public void PremiumLevelWithTooLittleMoneyIsGreyAndIsBoughtOnlyByAnAd()
        {
            var saves = StartOnUpgradeLevel(5, 5);
            var price = Canvas.upgradePopup.upgradeViews[0].unlock.priceText;
            // With 5 money against a price of 10 the button is grey, and a click neither charges
            // money nor raises any level.
            Assert.True(IsGrey(Canvas.upgradePopup.buttons[0]));
            Assert.StartsWith("10 ", price.text);

            Program.Run("click:RaiseKnight");
            Assert.Equal(5, saves.moneyService.amount);
            Assert.Equal(0, new PlayerUpgradeService(null).Level(PlayerUpgradeService.unitsId, true));
            Assert.Equal(0, saves.upgradeSaves.unitsLevel);
            Assert.True(Canvas.upgradePopup.gameObject.activeSelf);

            MaxSdk.SetRewardedAdReadyForTest(true);
            // With an ad ready, the same click grants premium level 1 while the money stays at 5,
            // and the shown price rises from 10 to 20.
            Program.Run("click:RaiseKnight");
            Program.Frames(1);
            Assert.Equal(1, new PlayerUpgradeService(null).Level(PlayerUpgradeService.unitsId, true));
            Assert.Equal(5, saves.upgradeSaves.freeLevels[PlayerUpgradeService.unitsId]);
            Assert.Equal(5, saves.moneyService.amount);
            Assert.StartsWith("20 ", price.text);
        }

        [Fact]
        public void SpecialUnitOfferIsTakenFreeAndTapToStartGivesWayToTheGameHelper()
        {
            TestHost.Lobby();
            var canvas = Canvas;
            Assert.True(canvas.specialUnitButton.click.gameObject.activeInHierarchy);
            Assert.True(canvas.TapToStartTutorial.activeSelf);
            Assert.True(Object.FindObjectOfType<SceneData>().Tutorial.SpecialUnitButton.FingerEffectEventHandlers[0].activeSelf);

            // Taking the offer destroys the offer button, and one frame later the player has a
            // single living unit.
            Program.Run("click:Special");
            Assert.True(canvas.specialUnitButton == null);
            Program.Frames(1);
            Assert.Equal(1, Status.LivingPerTeam()[Idents.Team.PlayerId]);

            // The start click swaps the tap-to-start prompt for the help popup and starts the game
            // helper. A press 60 frames later dismisses the help popup within 120 frames.
            Program.Run("click:InitButton");
            Program.Frames(1);
            Assert.False(canvas.TapToStartTutorial.activeSelf);
            Assert.True(canvas.gameHelpPopup.activeSelf);
            Assert.True(Zenrorex.Mobile.Helpers.SetupGameHelper.IsStarted);
            Program.Frames(60);
            Program.Run("down:Down");
            Program.Frames(120);
            Assert.False(canvas.gameHelpPopup.activeSelf);

            var hider = Object.FindObjectOfType<SceneData>().screenHider;
            // GetComponentsInChildren with true also returns inactive images, so all three masks
            // are listed, and SetMask(1) leaves only the second one active.
            hider.SetMask(1);
            Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(hider.GetComponentsInChildren<UnityEngine.UI.Image>(true), m => m.gameObject.activeSelf));
        }

        [Fact]
        public void NoSpecialUnitOfferOnALevelBeforeTheConfigsFirstEntry()
        {
            // Level −1 lies before the first entry of the special unit config, so the offer button
            // is hidden.
            TestHost.Lobby(saves => saves.levelSaves.level = -1);
            Assert.False(Canvas.specialUnitButton.gameObject.activeSelf);
        }

        private static void StartAsGdprUser(bool consentGiven)
        {
            // The geography is set inside setUp because Lobby calls Reset first, which sets it
            // back to Other; done before Lobby, it would be overwritten.
            TestHost.Lobby(saves =>
            {
                saves.netServiceSaves.isGdrpFirstShow = consentGiven;
                MaxSdk.SetUserGeographyForTest(MaxSdkBase.ConsentFlowUserGeography.Gdpr);
            });
        }

        [Fact]
        public void ConsentIsAcceptedOnceAndKeptAndSettingsCloseAndLinkThePrivacyPolicy()
        {
            StartAsGdprUser(false);
            var canvas = Canvas;
            Assert.True(canvas.gdrpScreen.gameObject.activeSelf);

            Program.Run("click:AcceptButton");
            Assert.False(canvas.gdrpScreen.gameObject.activeSelf);
            // SaveService.Load reads the stored saves again, which shows the acceptance was
            // written out and not only held in memory.
            Assert.True(SaveService.Load().netServiceSaves.isGdrpFirstShow);

            Program.Run("click:Show");
            // Settings are reached through Show and then Settings, and the debug button is hidden
            // on that screen.
            Program.Run("click:Settings");
            Assert.True(canvas.settingsScreen.gameObject.activeSelf);
            Assert.False(canvas.debugButton.activeSelf);
            Program.Run("click:PrivacyLabel");
            Assert.Equal("https://studio.example/privacy-policy/", Application.lastOpenedURL);
            Program.Run("click:S_CloseButton");
            Assert.False(canvas.settingsScreen.gameObject.activeSelf);
        }

        [Fact]
        public void ConsentGivenBeforeIsNotAskedAgain()
        {
            StartAsGdprUser(true);
            Assert.False(Canvas.gdrpScreen.gameObject.activeSelf);
        }

        [Fact]
        public void DebugWindowAddsMoneyDestroysTheDoorRaisesThePlayerLevelHidesTheCanvasAndLoadsALevel()
        {
            TestHost.Lobby();
            var canvas = Canvas;
            var saves = Service<SaveService>.Get();

            // Each gui: command either fills a debug field with name=value or presses the button
            // with that label.
            Program.Run("gui:Money=250");
            Program.Run("gui:Add money");
            Assert.Equal(250, saves.moneyService.amount);
            Assert.Equal("250", canvas.coinLabels[0].text);
            Program.Run("gui:Destroy door");
            // The destroyed door is counted in the saves, and two frames later no entity with a
            // Door component is left in the world.
            Program.Frames(2);
            Assert.Equal(1, saves.levelSaves.DestroyedDoorCount);
            Assert.True(TestHost.Filter<EcsFilter<Door>>().IsEmpty());
            Program.Run("gui:Player level +1");
            Assert.Equal(1, saves.playerSaves.experienceLevel);
            Program.Run("gui:Canvas");
            Assert.False(canvas.GetComponent<Canvas>().enabled);

            Program.Run("gui:Level=2");
            Program.Run("gui:Load level");
            Program.Frames(30);
            Assert.Equal(2, saves.levelSaves.level);
            // Canvas is looked up again here instead of reusing canvas, because the level is
            // reloaded before this check. Level 2 brings up the upgrade popup, as in
            // StartOnUpgradeLevel.
            Assert.True(Canvas.upgradePopup.gameObject.activeSelf);
        }

        [Fact]
        public void DebugMoneyFieldLeftEmptyAddsNothing()
        {
            TestHost.Lobby();
            Program.Run("gui:Money=100");
            Program.Run("gui:Add money");

            // An empty money field must leave the earlier total of 100 as it was.
            Program.Run("gui:Money=");
            Program.Run("gui:Add money");
            Assert.Equal(100, Service<SaveService>.Get().moneyService.amount);
        }

        [Fact]
        public void RagdollsAreThrownFromPoint1OntoPoint2AndPayIsAnsweredUnpaid()
        {
            TestHost.Reset();
            Program.Start();
            TestThrowRagdoll thrower = null;
            // The thrower and its rigidbody appear only after some frames, so the test steps one
            // frame at a time until both exist.
            while (thrower == null || thrower.rigidbodyy == null)
            {
                Program.Frames(1);
                thrower = Object.FindObjectOfType<TestThrowRagdoll>();
            }
            // The throw starts throwHeight above point1 and must land within half a unit of point2
            // after 118 frames.
            Assert.True(Vector3.Distance(thrower.rigidbodyy.position, thrower.point1.position + Vector3.up * thrower.throwHeight) < 0.01f);
            Program.Frames(118);
            Assert.True(Vector3.Distance(thrower.rigidbodyy.position, thrower.point2.position) < 0.5f);

            var output = new StringWriter();
            var console = System.Console.Out;
            // Console output is captured only around the two pay commands and restored before the
            // assertions, so any failure output goes to the real console.
            System.Console.SetOut(output);
            Program.Run("gui:Product=coins");
            Program.Run("gui:Call Pay");
            System.Console.SetOut(console);
            Assert.Contains("[FB] Pay coins x1: unpaid", output.ToString());
            Assert.Contains("Error Response", output.ToString());
        }
    }
}
