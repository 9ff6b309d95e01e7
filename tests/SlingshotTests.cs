/*
 * Drives the running game through Program.Run commands and frame steps, and checks the slingshot:
 * charging and shooting, the reload bar, the ammunition queue, where each kind of shot ends up,
 * and how a character shot joins the player's team with its upgrades. Each test starts from the
 * lobby through TestHost.Lobby and clicks InitButton to begin play. It then reads state back
 * through scene objects found by type, the ECS entities behind character views, and services. The
 * static properties at the top are evaluated again on every access, so a value a test stores in a
 * local is a snapshot taken at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using Client.Components;
using Client.Systems;
using Client.View;
using Example;
using Leopotam.Ecs;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace Client.Tests
{
    public class SlingshotTests
    {
        static SlingshotView View => Object.FindObjectOfType<SceneData>().slingshotView;
        /// <summary>
        /// Reads whichever of the two queue slots the view marks as current, so the result changes
        /// as soon as a release advances the queue.
        /// </summary>
        static BulletTypes Queued => View.IsLeftQueue ? View.QueueLeft.Type : View.QueueRight.Type;
        static float Bar => Object.FindObjectOfType<CanvasView>().slingshotBarImage.fillAmount;
        static int PlayerUnits => TestHost.Living(Idents.Team.PlayerId);
        /// <summary>
        /// Lists every top-level object with a collider anywhere below it. Tests store this list
        /// before a press and diff it afterwards with Except, which leaves only the object the
        /// press spawned.
        /// </summary>
        static GameObject[] SolidRoots => Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.GetComponentInChildren<Collider>() != null).Select(t => t.gameObject).ToArray();

        /// <summary>
        /// Counts the placeholder transforms the view still holds for a bullet type; any type other
        /// than Rock or Character falls back to the arrow transforms. The != null check uses
        /// Unity's overloaded equality, so destroyed objects drop out of the count.
        /// </summary>
        static int Placeholders(BulletTypes type) => type switch
        {
            BulletTypes.Rock => View.Stones.Count(t => t != null),
            BulletTypes.Character => View.StickmanTransforms.Count(t => t != null),
            _ => View.ArrowBulletsTransforms.Count(t => t != null)
        };

        static void Play()
        {
            // Lobby resets the engine and the saves and runs 120 frames, so the lobby UI exists
            // before InitButton is clicked.
            TestHost.Lobby();
            Program.Run("click:InitButton");
        }

        /// <summary>
        /// A press on the play area, and the pointer let go the next frame.
        /// </summary>
        static BulletTypes Shoot()
        {
            // The type is read before the press because releasing the pointer advances the queue,
            // and the caller needs the type that was actually fired.
            var type = Queued;
            Program.Run("down:Down");
            Program.Frames(1);
            return type;
        }

        static void ShootUntil(BulletTypes type)
        {
            // The wanted type must be somewhere in the queue, or this loop keeps shooting. The 130
            // frames between shots match the first test, where the bar is full again 131 frames
            // after a shot.
            while (Queued != type)
            {
                Shoot();
                Program.Frames(130);
            }
        }

        [Fact]
        public void APressChargesAndLettingGoShootsThenTheBarFillsWhileReloading()
        {
            Play();
            var first = Queued;
            var placeholders = Placeholders(first);
            var roots = SolidRoots;
            Assert.Equal(1f, Bar);

            // A press alone must spawn exactly one new solid object, the held shot, without using
            // up one of the type's placeholders.
            Program.Run("down:Down");
            var held = Assert.Single(SolidRoots.Except(roots));
            Assert.Equal(placeholders, Placeholders(first));
            // A tap elsewhere in the same frame does not advance the queue; only the release on
            // the following frame does.
            Program.Run("tap:540,1200");
            Assert.Equal(first, Queued);
            Program.Frames(1);
            Assert.NotEqual(first, Queued);
            Assert.False(held.activeSelf);
            Assert.True(Bar < 0.05f);

            // Together with the first check, these ranges fit a refill of about 1/120 of the bar
            // per frame. For example, 61 frames after the shot gives about 0.51, and after 131
            // frames the bar is clamped at 1.
            Program.Frames(60);
            Assert.InRange(Bar, 0.45f, 0.55f);
            Program.Frames(70);
            Assert.Equal(1f, Bar);
        }

        [Fact]
        public void ACharacterShotFliesAsARagdollWithItsTrailAndJoinsThePlayersTeamWithItsUpgrades()
        {
            Play();
            ShootUntil(BulletTypes.Character);
            var units = PlayerUnits;
            var upgrades = Cyvazo.Service<SaveService>.Get().upgradeSaves;
            // The upgrade levels are set after ShootUntil but before the character is fired, so
            // the spawned unit must read them when it joins the team rather than when the game
            // starts.
            upgrades.hpLevel = 2;
            upgrades.damageLevel = 3;

            Shoot();
            Program.Frames(2);
            // Only the ragdoll in flight carries a TrailRenderer, which separates it from any
            // other ragdoll in the scene.
            var ragdoll = Object.FindObjectsOfType<CharacterRagdollWrapper>().Single(r => r.GetComponentInChildren<TrailRenderer>() != null);
            Assert.True(ragdoll.checkVelocityBody.velocity.magnitude > 5);

            Program.Frames(120);
            // Unity's overloaded null check reports the destroyed ragdoll as null; the unit that
            // replaces it stands on the ground at y = 0.
            Assert.True(ragdoll == null);
            Assert.Equal(units + 1, PlayerUnits);
            var unit = Object.FindObjectsOfType<CharacterView>().Last(v => v.ecsEntity.IsAlive() && v.ecsEntity.Get<Character>().teamId == Idents.Team.PlayerId);
            var prefab = Object.FindObjectOfType<GameStartup>().config.CharacterPrefabs[0];
            var upgrade = Cyvazo.Service<Config>.Get().upgrade;
            Assert.Equal(0f, unit.transform.position.y, 3);
            // Each upgrade level adds one multiplier. For example, a prefab health of 100 and an
            // hp multiplier of 10 give a maximum of 100 + 2 × 10 = 120.
            Assert.Equal(prefab.health + 2 * upgrade.hp.multiplier, unit.ecsEntity.Get<Health>().max);
            Assert.Equal(prefab.damage + 3 * upgrade.damage.multipler, unit.ecsEntity.Get<Character>().damage);
        }

        [Theory]
        [InlineData(BulletTypes.Boomerang, 10)]
        [InlineData(BulletTypes.Rock, 20)]
        public void AnArrowOrStoneThatHitsAnEnemyDamagesItAndGoesBackToThePool(BulletTypes type, int damage)
        {
            Play();
            ShootUntil(type);
            Program.Frames(60);
            var enemy = Object.FindObjectsOfType<CharacterView>().First(v => v.ecsEntity.IsAlive() && v.ecsEntity.Get<Character>().teamId == Idents.Team.EnemyId);
            // The enemy is moved 1.5 units along z from the origin so that the shot runs into it.
            enemy.transform.position = new Vector3(0, 0, 1.5f);
            var health = enemy.ecsEntity.Get<Health>().cur;

            Shoot();
            Program.Frames(20);
            Assert.Equal(health - damage, enemy.ecsEntity.Get<Health>().cur);
            Program.Frames(200);
            // Each pool object is named after its type plus " pool". One child after 200 frames
            // means the single fired bullet was parented back under it.
            var pool = Object.FindObjectsOfType<PoolContainer>().Single(p => p.name == (type == BulletTypes.Rock ? "Stone" : "Boomerang") + " pool");
            Assert.Equal(1, pool.transform.childCount);
        }

        [Fact]
        public void AStoneThatMissesComesToRestOnTheGround()
        {
            Play();
            ShootUntil(BulletTypes.Rock);
            Shoot();
            Program.Frames(90);
            var stone = Assert.Single(Object.FindObjectsOfType<Client.View.ProjectileStone>()).transform;
            // After 90 frames the rigidbody's speed must match the speed the RayDataView reports,
            // to three decimals.
            Assert.Equal(stone.GetComponent<RayDataView>().Speed, stone.GetComponent<RayData>().Rigidbody.velocity.magnitude, 3);
            var rest = stone.position;

            Program.Frames(60);
            // A stone at rest keeps exactly the same position for 60 more frames, and it must lie
            // within half a unit of y = 0.
            Assert.Equal(rest, stone.position);
            Assert.InRange(rest.y, -0.5f, 0.5f);
        }

        [Fact]
        public void AHeldCharacterWaitsTwoUnitsAheadOfTheSpawnTowardTheTarget()
        {
            Play();
            ShootUntil(BulletTypes.Character);
            var spawn = View.ArrowSpawnPosition.position;
            // The target is put 10 units along +x from the spawn point, so the held character is
            // expected 2 units along the same direction.
            View.CurrentTarget.transform.position = spawn + Vector3.right * 10;
            var roots = SolidRoots;

            Program.Run("down:Down");
            var held = Assert.Single(SolidRoots.Except(roots)).transform.position;
            Assert.True(Vector3.Distance(spawn + Vector3.right * 2, held) < 0.01f);
        }

        [Fact]
        public void APressWhileReloadingShootsNothingAndTheQueueWrapsAround()
        {
            Play();
            var shot = new List<BulletTypes> { Shoot() };
            Program.Frames(30);
            var queued = Queued;
            // The press comes 30 frames after the shot, while the bar is still filling, so neither
            // the queue nor the bar may react to it.
            Program.Run("down:Down");
            Program.Frames(1);
            Assert.Equal(queued, Queued);
            Assert.InRange(Bar, 0.25f, 0.3f);

            // Waiting 120 frames before each shot lets the bar refill. Three distinct types
            // followed by a repeat of the first show that a three-type queue wraps around.
            for (var i = 0; i < 3; i++)
            {
                Program.Frames(120);
                shot.Add(Shoot());
            }
            Assert.Equal(3, shot.Take(3).Distinct().Count());
            Assert.Equal(shot[0], shot[3]);
        }

        [Fact]
        public void AnArrowWhoseLifetimeEndsGoesBackToThePool()
        {
            // The boomerang is shot first, before an enemy walks into its way.
            TestHost.Lobby(saves => saves.playerSaves.QueueType = new Queue<BulletTypes>(new[] { BulletTypes.Rock, BulletTypes.Boomerang, BulletTypes.Character }));
            // The saved queue lists Rock first, yet the first shot must be the Boomerang.
            Program.Run("click:InitButton");
            Assert.Equal(BulletTypes.Boomerang, Shoot());
            var pool = Object.FindObjectsOfType<PoolContainer>().Single(p => p.name == "Boomerang pool");
            Assert.Equal(0, pool.transform.childCount);

            // Until its lifetime ends, the arrow is not in the pool. After these 370 frames it
            // must be back under the pool and deactivated.
            Program.Frames(60 * 6 + 10);
            Assert.Equal(1, pool.transform.childCount);
            Assert.False(pool.transform.GetChild(0).gameObject.activeSelf);
        }
    }
}
