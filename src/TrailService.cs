using UnityEngine;

namespace Client
{
    public sealed class TrailService
    {
        /// <summary>
        /// Private pool held by this service for reuse of trail objects.
        /// </summary>
        private Pool _pool = new Pool();

        /// <summary>
        /// The last projectile stone moved, and whether its trail is to be destroyed.
        /// </summary>
        public Components.ProjectileStone ProjectileStone { get; set; }
        public bool DestroyTrail;

        public GameObject Instantiate(GameObject prefab, Transform parent, Vector3 localPosition)
        {
            var instance = _pool.Instantiate(prefab);
            instance.transform.SetParent(parent, false);
            instance.transform.localPosition = localPosition;
            return instance;
        }

        public void Destroy(GameObject instance)
        {
            _pool.Destroy(instance);
        }

        public void PoolInDestroy()
        {
            _pool.DestroyAll();
        }

        /// <summary>
        /// A trail of the prefab placed at the root.
        /// </summary>
        public TrailRenderer GetTrail(GameObject prefab, Transform root)
        {
            return Instantiate(prefab, root, Vector3.zero).GetComponent<TrailRenderer>();
        }
    }
}
