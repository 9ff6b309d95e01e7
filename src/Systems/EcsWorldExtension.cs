/*
 * Adds helpers on EcsWorld: a per-world main entity and a shortcut that queues a coin spawn
 * command for CoinParticlesSystem. Each world's entity is kept in a ConditionalWeakTable, so the
 * stored array goes away with the world. A one-slot array lets the entity be replaced in place
 * when it is no longer alive.
 */
using System.Runtime.CompilerServices;
using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {

    public static class EcsWorldExtension {
        static readonly ConditionalWeakTable<Leopotam.Ecs.EcsWorld, EcsEntity[]> _mainEntities = new ConditionalWeakTable<Leopotam.Ecs.EcsWorld, EcsEntity[]>();

        /// <summary>
        /// The one entity that holds the world's own components; made on first use.
        /// </summary>
        public static EcsEntity GetMainEntity(this Leopotam.Ecs.EcsWorld world) {
            var mainEntity = _mainEntities.GetValue(world, _ => new EcsEntity[1]);

            // A destroyed main entity is replaced by a new one, and later calls return the
            // replacement.
            if (!mainEntity[0].IsAlive()) {
                mainEntity[0] = world.NewEntity();
            }

            return mainEntity[0];
        }

        /// <summary>
        /// Creates a CoinsAddOfWorldCmd without a callback.
        /// </summary>
        public static void AddCoinsParticle(this Leopotam.Ecs.EcsWorld world, int amount, in Vector3 position, CoinsAddOfWorldCmd.Space space) {
            ref var coinsAddOfWorld = ref world.NewEntity().Get<CoinsAddOfWorldCmd>();

            coinsAddOfWorld.amount = amount;
            coinsAddOfWorld.position = position;
            coinsAddOfWorld.space = space;
        }
    }
}
