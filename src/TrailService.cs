using UnityEngine;

namespace Client
{
    public sealed class TrailService
    {
        /// <summary>
        /// Private pool held by this service for reuse of trail objects.
        /// </summary>
        private Pool _pool;

        public GameObject Instantiate(GameObject prefab, Transform parent, Vector3 localPosition)
        {
            return default;
        }

        public void Destroy(GameObject prefab)
        {
        }
    }
}
