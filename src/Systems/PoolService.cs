using System;
using System.Collections.Generic;
using System.Linq;
using Client.View;
using UnityEngine;

namespace Client.Systems
{
    /// <summary>
    /// Plain class; every Pool field is null until assigned.
    /// </summary>
    public sealed class PoolService
    {
        public Pool ragdollPool;
        public Pool projectile;
        public Pool fx;
        public Pool tempItemsObjectPool;
        /// <summary>
        /// Slingshot projectiles put back for reuse, one queue per type.
        /// </summary>
        public Dictionary<BulletTypes, Queue<GameObject>> BulletPool =
            Enum.GetValues(typeof(BulletTypes)).Cast<BulletTypes>().ToDictionary(t => t, t => new Queue<GameObject>());
        public Queue<CharacterView> CharacterPool = new Queue<CharacterView>();

        public void PoolInDestroy()
        {
            ragdollPool.DestroyAll();
            projectile.DestroyAll();
            fx.DestroyAll();
            tempItemsObjectPool.DestroyAll();
            CharacterPool.Clear();
            foreach (var queue in BulletPool.Values)
            {
                queue.Clear();
            }
        }

        public void RestoteArrow(GameObject arrow)
        {
            projectile.Destroy(arrow);
        }

        public void RestoteTrail(GameObject trail)
        {
            fx.Destroy(trail);
        }

        /// <summary>
        /// An instance of the prefab from the pool, marked with ResStoreItem so it can be restored.
        /// </summary>
        public Component GetObject(GameObject prefab, Pool pool)
        {
            var instance = pool.Instantiate(prefab);
            var item = instance.GetComponent<ResStoreItem>();
            if (item == null)
            {
                item = instance.AddComponent<ResStoreItem>();
            }
            return item;
        }

        public void RestoreObject(GameObject instance, Pool pool)
        {
            pool.Destroy(instance);
        }
    }
}
