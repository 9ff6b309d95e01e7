/*
 * Command asking for coins to be added from a point on the camera canvas or in the world, with the
 * amount credited, a coin count and an id; AutoReset returns every field, the callback included,
 * to its default.
 */
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    public struct CoinsAddOfWorldCmd : IEcsAutoReset<CoinsAddOfWorldCmd>
    {
        public enum Space{
            CameraCanvas,
            World
        }
        public Space space;
        public Vector3 position;
        public int amount;
        public int countCoins;
        public int id;
        /// <summary>
        /// Run when the coins are spawned.
        /// </summary>
        public System.Action callback;

        public void AutoReset (ref CoinsAddOfWorldCmd c) {
            c.space = default;
            c.position = default;
            c.amount = default;
            c.countCoins = default;
            c.id = default;
            c.callback = default;
        }
    }
}
