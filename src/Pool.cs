using System;
using System.Collections.Generic;
using Leopotam.Ecs;
using UnityEngine;

namespace Client {
    /// <summary>
    /// Keys are prefab references, so each prefab asset gets exactly one container, created on its
    /// first Instantiate.
    /// </summary>
    public sealed class Pool {

        // Dictionary to make links between prefab and pool containers.
        Dictionary<GameObject, PoolContainer> _pools = new Dictionary<GameObject, PoolContainer>();

        /// <summary>
        /// Throws KeyNotFoundException for a prefab that was never instantiated through this pool.
        /// </summary>
        public PoolContainer GetPoolContainer (GameObject prefab) {
            // returns the pool container linked to the prefab.
            return _pools[prefab];
        }

        public GameObject Instantiate (GameObject prefab) {
            // if the prefab isn't in the prefab list, create the pool from it and instantiates it.
            if(!_pools.ContainsKey (prefab)) {
                _pools[prefab] = PoolContainer.CreatePool (prefab);
                return _pools[prefab].Get ();
            }

            PoolContainer poolContainer;
            // else, get the pool container and pool the instantiated object.
            if (_pools.TryGetValue(prefab, out poolContainer)){
                return poolContainer.Get ();
            }
            return null;
        }

        /// <summary>
        /// Destroys every container with the objects it holds, and forgets them.
        /// </summary>
        public void DestroyAll () {
            foreach (var container in _pools.Values) {
                if (container != null) GameObject.Destroy (container.gameObject);
            }
            _pools.Clear ();
        }

        public void Destroy (GameObject instance) {
            
            // An object without PoolObject did not come from a container, so it cannot be recycled
            // and is destroyed outright.
            var poolObject = instance.GetComponent<PoolObject> ();
            if(poolObject != null) {
                // may be null at the gameplay exit (pool objects are already destroyed).
                try {
                    // recycle the gameobject into his pool.
                    poolObject.Recycle();
                }
                catch (NullReferenceException e) {}
            }
            else {
                // destroy the gameobject if not linked.
                GameObject.Destroy (instance);
            }
        }
    }
}
