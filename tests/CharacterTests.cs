/*
 * Checks character behaviour by driving the running game through TestHost and Program frame steps.
 * Covered cases are waves, melee and ranged hits, death, bard buffs and health bars. Spawn pulls
 * the GameService that was injected into GameStartup's systems by reading private fields through
 * reflection, then calls GameExtension.CreateCharacter itself, so a character can be placed at any
 * point for either team. Each test begins with TestHost.Lobby and then steps a set number of
 * frames before it asserts, so the asserted ranges hold only for those frame counts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Client.Components;
using Client.View;
using Example;
using Leopotam.Ecs;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Client.Tests
{
    public class CharacterTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static GameStartup Startup => Object.FindObjectOfType<GameStartup>();

        /// <summary>
        /// Index 0 is the character the tests use for melee, and index 2 is the one that fights at
        /// range.
        /// </summary>
        static CharacterView Stickman => Startup.config.CharacterPrefabs[0];

        static CharacterView Ninja => Startup.config.CharacterPrefabs[2];

        /// <summary>
        /// Counts only the living members of the enemy team.
        /// </summary>
        static int Enemies => TestHost.Living(Idents.Team.EnemyId);

        /// <summary>
        /// A character made by the game from a prefab, as a wave or the slingshot makes one.
        /// </summary>
        static CharacterView Spawn(CharacterView prefab, float x, float z, int teamId)
        {
            // GameStartup keeps its systems in a private field, and their injected services sit in
            // a private list, so both are reached through reflection.
            var systems = typeof(GameStartup).GetField("_systems", Private).GetValue(Startup);
            var services = (List<object>)systems.GetType().GetField("_injections", Private).GetValue(systems);
            // Single throws unless exactly one GameService was injected.
            var entity = GameExtension.CreateCharacter(TestHost.World, Startup.sceneData, services.OfType<GameService>().Single(), Startup.config,
                prefab, new Vector3(x, 0, z), Quaternion.identity, teamId);
            return entity.Get<Character>().view;
        }

        /// <summary>
        /// An enemy that stands still: it sees nothing.
        /// </summary>
        static CharacterView Dummy(float x, float z)
        {
            var dummy = Spawn(Stickman, x, z, Idents.Team.EnemyId);
            dummy.ecsEntity.Del<EyeArea2>();
            return dummy;
        }

        static int Health(CharacterView view) => view.ecsEntity.Get<Health>().cur;

        /// <summary>
        /// Nothing spawns during 300 lobby frames. After the start button, 30 frames bring a wave
        /// of two, which is still two at frame 230, and by frame 630 a second wave makes four.
        /// </summary>
        [Fact]
        public void EnemiesComeInTwoWavesOnceTheLevelStarts()
        {
            TestHost.Lobby();
            Program.Frames(300);
            Assert.Equal(0, Enemies);

            Program.Run("click:InitButton");
            Program.Frames(30);
            Assert.Equal(2, Enemies);
            Program.Frames(200);
            Assert.Equal(2, Enemies);
            Program.Frames(400);
            Assert.Equal(4, Enemies);
        }

        [Fact]
        public void AWavePointThatSkipsAWaveSpawnsNothingUntilTheSkipEnds()
        {
            TestHost.Lobby();
            // Get1 returns the component by reference, so these assignments change the wave points
            // the game uses.
            var points = TestHost.Filter<EcsFilter<WavePoint>>();
            foreach (var i in points)
            {
                points.Get1(i).skipWaveChance = 1;
                points.Get1(i).skipWaveTime = 5;
            }

            Program.Run("click:InitButton");
            Program.Frames(240);
            Assert.Equal(0, Enemies);
            // With the chance set to 0, the next wave is no longer skipped once the skip time runs
            // out.
            foreach (var i in points) points.Get1(i).skipWaveChance = 0;
            Program.Frames(600);
            Assert.True(Enemies > 0);
        }

        [Fact]
        public void ACharacterWalksUpToTheNearestEnemyAndHitsIt()
        {
            TestHost.Lobby();
            var player = Spawn(Stickman, 0, 0, Idents.Team.PlayerId);
            var near = Spawn(Stickman, 0, 10, Idents.Team.EnemyId);
            // The far dummy checks that the nearer enemy is the one chosen as the target.
            var far = Dummy(0, 30);

            Program.Frames(60);
            // After 60 frames the player has moved part of the way along the 10 units, and no blow
            // has landed yet.
            Assert.InRange(player.transform.position.z, 2f, 4f);
            Assert.Equal(100, Health(near));

            Program.Frames(120);
            // The player is standing at striking distance, and both fighters have taken one to
            // three hits of 10.
            Assert.InRange(Vector3.Distance(player.transform.position, near.transform.position), 1f, 1.5f);
            Assert.InRange(Health(near), 70, 90);
            Assert.InRange(Health(player), 70, 90);
            Assert.Equal(100, Health(far));
        }

        [Fact]
        public void ADeadCharacterFallsGetsItsDeadMaterialAndIsRemovedAfterItsDelay()
        {
            TestHost.Lobby();
            Spawn(Stickman, 0, 0, Idents.Team.PlayerId);
            var enemy = Dummy(0, 1);
            // Lowering health to 5 makes the first hit of 10 a kill.
            enemy.ecsEntity.Get<Health>().cur = 5;

            Program.Frames(2);
            Assert.Equal(0, Enemies);
            Assert.True(enemy.animator.GetBool(Idents.Anim.die));
            Assert.Same(enemy.deadMaterial, enemy.bodyMeshRenderer.sharedMaterial);
            // In the first frames after death the health bar is hidden but the body is still
            // shown. The object is deactivated only after the removal delay, within the next 30
            // frames.
            Assert.False(enemy.healthBar.gameObject.activeSelf);
            Assert.True(enemy.gameObject.activeSelf);

            Program.Frames(30);
            Assert.False(enemy.gameObject.activeSelf);
        }

        [Fact]
        public void ARangedCharacterShootsFromWhereItStands()
        {
            TestHost.Lobby();
            var archer = Spawn(Ninja, -20, 0, Idents.Team.PlayerId);
            var archerTarget = Dummy(-20, 6);

            Program.Frames(40);
            // A single shot of 10 lands from 6 units away, and the archer's z never changes.
            Assert.Equal(90, Health(archerTarget));
            Assert.Equal(0f, archer.transform.position.z);
        }

        [Fact]
        public void ABardBuffsTheAlliesInItsAreaOnly()
        {
            TestHost.Lobby();
            // The bard is made from a copy of the stickman prefab, so Stickman itself stays
            // unchanged for the other tests.
            var prefab = Object.Instantiate(Stickman, Stickman.transform.parent);
            prefab.aiType = CharacterAiType.Bard;
            prefab.useIncreaseDamageAbility = true;
            // The bard's damage of 5 is the buff amount the ally gets, as the assert below checks.
            prefab.damage = 5;
            prefab.bardFxForAlly = new GameObject("BardFx").AddComponent<ParticleSystem>().gameObject;
            var bard = Spawn(prefab, 0, 0, Idents.Team.PlayerId);
            var ally = Spawn(Stickman, 3, 0, Idents.Team.PlayerId);
            var enemy = Dummy(-3, 0);

            Program.Frames(2);
            Assert.True(bard.navAgent.hasPath);
            Assert.Equal(5, ally.ecsEntity.Get<CharacterIncreaseDamageBuff>().amount);
            Assert.False(enemy.ecsEntity.Has<CharacterIncreaseDamageBuff>());
            Assert.False(bard.ecsEntity.Has<CharacterIncreaseDamageBuff>());
            Assert.True(Assert.Single(ally.topFxPoint.GetComponentsInChildren<ParticleSystem>()).isPlaying);

            // Warping the ally 40 units away takes it out of the bard's area, so both the buff and
            // its particle effect go away.
            ally.navAgent.Warp(new Vector3(40, 0, 0));
            Program.Frames(2);
            Assert.False(ally.ecsEntity.Has<CharacterIncreaseDamageBuff>());
            Assert.Empty(ally.topFxPoint.GetComponentsInChildren<ParticleSystem>());

            // Once at its point the bard idles until it picks the next one, about once a second.
            var changes = 0;
            for (var i = 0; i < 120; i++)
            {
                var wasRun = bard.ecsEntity.Get<Character>().isRun;
                Program.Frames(1);
                if (bard.ecsEntity.Get<Character>().isRun != wasRun) changes++;
            }
            // The loop counts how often isRun flips over 120 frames. A bound of 8 rules out
            // switching between running and idling on almost every frame.
            Assert.InRange(changes, 0, 8);
        }

        [Fact]
        public void ABuffAddsToEveryHitOfItsCharacter()
        {
            TestHost.Lobby();
            var player = Spawn(Stickman, 0, 0, Idents.Team.PlayerId);
            player.ecsEntity.Get<CharacterIncreaseDamageBuff>().amount = 7;
            var enemy = Dummy(0, 1);
            var archer = Spawn(Ninja, -20, 0, Idents.Team.PlayerId);
            archer.ecsEntity.Get<CharacterIncreaseDamageBuff>().amount = 7;
            var archerTarget = Dummy(-20, 6);

            Program.Frames(2);
            // The first hit does 10 plus the buff of 7, so health goes 100 to 83, and a second hit
            // brings it to 66. The archer's shot adds the buff the same way.
            Assert.Equal(83, Health(enemy));
            Program.Frames(60);
            Assert.Equal(66, Health(enemy));
            Assert.Equal(83, Health(archerTarget));
        }

        [Fact]
        public void AHealthBarFillsWithTheHealthLeftAndNeverBelowEmpty()
        {
            TestHost.Lobby();
            Spawn(Stickman, 0, 0, Idents.Team.PlayerId);
            var enemy = Dummy(0, 1);

            Program.Frames(2);
            // One hit of 10 leaves 90 of 100, which fills 0.9 of the bar.
            Assert.Equal(0.9f, enemy.healthBar.fillAmount, 3);
            // Setting health to 4 makes the next hit drive it below zero, but the fill stays at 0.
            enemy.ecsEntity.Get<Health>().cur = 4;

            Program.Frames(60);
            Assert.Equal(0f, enemy.healthBar.fillAmount);
            // Passing true includes inactive children, so the check covers a bar that the death
            // hid.
            Assert.Equal(0f, enemy.healthBar.GetComponentInChildren<UnityEngine.UI.Image>(true).fillAmount);
        }
    }
}
