using Leopotam.Ecs;
using UnityEngine;

namespace Client {
    /// <summary>
    /// Free instances are kept as inactive children of this GameObject, so childCount is the number
    /// of reusable objects.
    /// </summary>
    public sealed class PoolContainer : MonoBehaviour {
        // contains the prefab linked to the pool container.
        GameObject _prefab;

        public GameObject Get () {

            // the container can be empty, then a new instance is created.
            if (transform.childCount > 0) {
                // Takes the last child, so the most recently recycled object is reused first.
                var pooled = transform.GetChild (transform.childCount - 1).gameObject;
                // Detaching with worldPositionStays false turns the zeroed local position into the
                // world origin, so callers must place the object themselves.
                pooled.transform.SetParent (null, false);
                pooled.SetActive (true);
                return pooled;
            }

            // Pool empty: a new unparented instance is made and tagged with this container so
            // Pool.Destroy sends it back here.
            var created = Instantiate (_prefab);
            var poolObject = created.GetComponent<PoolObject> ();
            if (poolObject == null) {
                poolObject = created.AddComponent<PoolObject> ();
            }
            poolObject.container = this;
            return created;
        }

        public T Get<T> () where T : class {
            // The object is taken from the pool even if it lacks T; in that case the result is
            // null.
            return Get ().GetComponent (typeof (T)) as T;
        }

        public void Recycle (PoolObject poolObject) {

            // may be null at the gameplay exit (pool objects are already destroyed).
            if (poolObject == null) return;

            // Deactivated before reparenting so it stops running while stored.
            poolObject.gameObject.SetActive (false);
            poolObject.transform.SetParent (transform, false);
        }

        public static PoolContainer CreatePool (GameObject prefab) {

            // A new root object with no children, so the first Get always instantiates.
            var container = new GameObject (prefab.name + " pool").AddComponent<PoolContainer> ();
            container._prefab = prefab;
            return container;
        }
    }
}
