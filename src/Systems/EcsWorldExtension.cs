using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Systems {

    public static class EcsWorldExtension {
        /// <summary>
        /// Queues a coin fly-in as a command entity; CoinParticlesSystem spawns the coin on its
        /// next run and credits the amount only when the flight finishes.
        /// </summary>
        public static void AddCoinsParticle(this Leopotam.Ecs.EcsWorld world, int amount, in Vector3 position, CoinsAddOfWorldCmd.Space space) {
            ref var coinsAddOfWorld = ref world.NewEntity().Get<CoinsAddOfWorldCmd>();

            coinsAddOfWorld.amount = amount;
            coinsAddOfWorld.position = position;
            coinsAddOfWorld.space = space;
        }
    }
}
