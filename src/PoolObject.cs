using UnityEngine;

namespace Client {
    public sealed class PoolObject : MonoBehaviour {
        // a reference to its pool container.
        public PoolContainer container;

        /// <summary>
        /// The container must be set. A null container throws NullReferenceException, which
        /// Pool.Destroy catches.
        /// </summary>
        public void Recycle () {
            // repositionates at zero.
            transform.localPosition = Vector3.zero;
            // recycle itself in the container.
            container.Recycle (this);
        }
    }
}
