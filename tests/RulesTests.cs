/*
 * Checks rules that work on saves and configs directly: saves surviving a relaunch, upgrade costs,
 * experience lookups, random helpers, level groups and sequence checks, level gates and wave unit
 * counts. Tests that need services reset TestHost first. They then register a loaded SaveService
 * and a Config made with ScriptableObject.CreateInstance through Service<T>.Set, so the code under
 * test finds these through Service<T>.Get.
 */
using System.Collections.Generic;
using System.Linq;
using Client.Systems;
using Cyvazo;
using Example;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Xunit;

namespace Client.Tests
{
    public class RulesTests
    {
        [Fact]
        public void MoneyUpgradesLevelAndConsentComeBackAfterARestart()
        {
            TestHost.Lobby();
            var saves = Service<SaveService>.Get();
            saves.moneyService.Add(42);
            new PlayerUpgradeService(null).ApplyUpgradeFree(Service<Config>.Get().upgrade);
            saves.netServiceSaves.isGdrpFirstShow = true;
            Program.Run("click:DebugButtonNext");
            Program.Frames(60);
            EngineLoop.Quit();

            // After the relaunch, loaded is a different SaveService from saves but holds the same
            // values. So money, the upgrade, the consent flag and the next level all came back
            // from storage.
            TestHost.Reset(false);
            Program.Start();
            Program.Frames(120);
            var loaded = Service<SaveService>.Get();
            Assert.NotSame(saves, loaded);
            Assert.Equal(42, loaded.moneyService.amount);
            Assert.Equal(1, loaded.upgradeSaves.unitsLevel);
            Assert.True(loaded.netServiceSaves.isGdrpFirstShow);
            Assert.Equal("2", Object.FindObjectOfType<CanvasView>().levelLabels[0].text);
        }

        /// <summary>
        /// A new Cost is built on each read, so no test sees another test's changes to it.
        /// </summary>
        static UpgradeConfig.Cost Costs => new UpgradeConfig.Cost { costLevel1 = 10, costLevel2 = 20, costLevel3 = 30, costAddLevel4_9 = 5, costAddLevel10_Infinity = 100 };

        [Fact]
        public void UpgradeCostGrowsWithTheLevelsBought()
        {
            TestHost.Reset();
            Service<SaveService>.Set(SaveService.Load());
            var config = ScriptableObject.CreateInstance<Config>();
            config.upgrade = new UpgradeConfig { id = PlayerUpgradeService.hpId, hp = new UpgradeConfig.Hp { cost = Costs } };
            Service<Config>.Set(config);
            var service = new PlayerUpgradeService(null);

            // At upgrade level 0 the price is 10. After three free upgrades it is 35, and
            // GetCostWithId and price agree at both points.
            Assert.Equal(10, service.GetCostWithId(PlayerUpgradeService.hpId));
            Assert.Equal(10, service.price(config.upgrade));
            for (var i = 0; i < 3; i++) service.ApplyUpgradeFree(config.upgrade);
            Assert.Equal(35, service.GetCostWithId(PlayerUpgradeService.hpId));
            Assert.Equal(35, service.price(config.upgrade, 3));
        }

        /// <summary>
        /// Level 10 costs one costAddLevel10_Infinity step of 100 more than level 9's 60.
        /// </summary>
        [Theory]
        [InlineData(0, 10)]
        [InlineData(2, 20)]
        [InlineData(9, 60)]
        [InlineData(10, 160)]
        public void UpgradeCostAtLevelBoundaries(int level, int cost)
        {
            Assert.Equal(cost, Costs.Get(level));
        }

        [Fact]
        public void ExperienceIsAddedAndLookedUpByLevel()
        {
            TestHost.Reset();
            Service<SaveService>.Set(SaveService.Load());
            var experience = ScriptableObject.CreateInstance<PlayerExperienceConfig>();
            experience.experiencePerLevel = new[]
            {
                new PlayerExperienceConfig.ExperiencePerLevelItem { level = 1, experience = 10, pos = 0 },
                new PlayerExperienceConfig.ExperiencePerLevelItem { level = 2, experience = 20, pos = 1 },
            };
            var config = ScriptableObject.CreateInstance<Config>();
            config.playerExperience = experience;
            Service<Config>.Set(config);

            // Adding experience for level 1 gives 10. A level missing from the table, such as 3,
            // looks up as 0.
            var result = PlayerSavesExtension.AddPlayerExperience(PlayerData.Instance.Data, experience, 1);
            Assert.Equal(10, result.endExperience);
            Assert.True(result.isSuccess);
            Assert.Equal(20, experience.GetExperienceWithLevel(2));
            Assert.Equal(0, experience.GetExperienceWithLevel(3));
        }

        /// <summary>
        /// Get reads the weight of the item it is passed, not its own.
        /// </summary>
        struct Weighted : ListExtension.IPropability<Weighted>
        {
            public float weight;
            public float Get(ref Weighted item) => item.weight;
        }

        [Fact]
        public void HelpersPickByWeightAndKeepTheElements()
        {
            // Only one element has a nonzero weight, so index 1 and "b" must come up on every one
            // of the 100 draws. When all weights are zero, RandomItem gave "c", the last item.
            Random.InitState(1);
            var weighted = new[] { new Weighted(), new Weighted { weight = 2 }, new Weighted() };
            var list = new List<int> { 1, 2, 3, 4 };
            for (var i = 0; i < 100; i++)
            {
                Assert.Equal(1, weighted.ChooseId());
                Assert.Equal("b", new[] { "a", "b", "c" }.RandomItem(s => s == "b" ? 1 : 0));
                Assert.Contains(list.GetRandItem(), list);
            }
            Assert.Equal("c", new[] { "a", "b", "c" }.RandomItem(s => 0));

            var array = Enumerable.Range(0, 20).ToArray();
            // Shuffling must keep every element, and an empty array must not throw.
            array.Shuffle();
            list.Shuffle();
            Assert.Equal(Enumerable.Range(0, 20), array.OrderBy(x => x));
            Assert.Equal(new[] { 1, 2, 3, 4 }, list.OrderBy(x => x));
            new int[0].Shuffle();
        }

        [Fact]
        public void LevelsMapToGroupsTextAndAValidSequence()
        {
            var config = ScriptableObject.CreateInstance<LevelGroupConfig>();
            config.groups = new[] { new LevelGroupConfig.Group { levels = new string[3] }, new LevelGroupConfig.Group { levels = new string[2] } };
            // With groups of 3 and 2 levels, level 2 is group 0 at index 2 and level 3 is group 1
            // at index 0. Level 5, one past the five levels, comes back to group 0 at index 0.
            Assert.Equal((0, 2), (config.GetGroupId(2, out var a), a));
            Assert.Equal((1, 0), (config.GetGroupId(3, out var b), b));
            Assert.Equal((0, 0), (config.GetGroupId(5, out var d), d));

            var validate = typeof(Config).Assembly.GetType("Client.Systems.LevelLoadSystem").GetMethod("ValidateLevelSeq");
            // Tracing {4,-1,1,5,1} with count 5: 4 is kept, -1 dropped, 1 kept, 5 dropped as out
            // of range, and the second 1 dropped. The missing 0, 2 and 3 are then added in order.
            // An empty sequence becomes 0 up to count minus one.
            Assert.Equal(new[] { 4, 1, 0, 2, 3 }, validate.Invoke(null, new object[] { new[] { 4, -1, 1, 5, 1 }, 5 }));
            Assert.Equal(new[] { 0, 1 }, validate.Invoke(null, new object[] { new int[0], 2 }));
        }

        [Fact]
        public void ConfigsGateByLevel()
        {
            var popup = ScriptableObject.CreateInstance<UpgradePopupConfig>();
            popup.minLevelForShow = 2;
            popup.unitsMaxLevel = 5;
            // Both gates include their boundary: the popup shows from level 2, and level 5 counts
            // as the max.
            Assert.False(popup.CanShow(1));
            Assert.True(popup.CanShow(2));
            Assert.False(popup.IsUnitsMaxLevel(4));
            Assert.True(popup.IsUnitsMaxLevel(5));

            var special = ScriptableObject.CreateInstance<SpecialUnitButtonConfig>();
            special.list = new SpecialUnitButtonConfig.Item[0];
            // An empty list gives a default item with no availableItems. Otherwise level 4 gets
            // the item for level 0, and level 5 gets the item for level 5.
            Assert.Null(special.GetItemWithLevel(3).availableItems);
            special.list = new[] { new SpecialUnitButtonConfig.Item { level = 0 }, new SpecialUnitButtonConfig.Item { level = 5 } };
            Assert.Equal(0, special.GetItemWithLevel(4).level);
            Assert.Equal(5, special.GetItemWithLevel(5).level);

            // Units are locked while fewer are open than the count given.
            Assert.True(new PlayerSaves { openUnitsCount = 2 }.HasLockUnits(3));
            Assert.False(new PlayerSaves { openUnitsCount = 3 }.HasLockUnits(3));
        }

        [Fact]
        public void WaveUnitsCountAppliesFromTheNeededUnitsLevel()
        {
            var count = new WavePointSharedConfig.GetWaveUnitsCountConfig
            {
                needPlayerUnitsLevelForApply = 2,
                methodAConfig = new WavePointSharedConfig.GetWaveUnitsCountConfig.MethodAConfig { unitsLevelMinuend = 1 },
                methodBConfig = new WavePointSharedConfig.GetWaveUnitsCountConfig.MethodBConfig { termMin = 1, termMax = 2 },
            };
            // Below units level 2 the count of 5 stays as it is, and from level 2 on method A
            // raises it to 6.
            Assert.Equal(5, count.Get(5, 1));
            Assert.Equal(6, count.Get(5, 2));
            count.method = WavePointSharedConfig.GetWaveUnitsCountConfig.Method.B_PlayerUnitsLevel_Random;
            // With method B at units level 3, fifty draws must include both 4 and 5, and nothing
            // outside them.
            var counts = Enumerable.Range(0, 50).Select(_ => count.Get(5, 3)).ToList();
            Assert.Equal(4, counts.Min());
            Assert.Equal(5, counts.Max());
        }
    }
}
