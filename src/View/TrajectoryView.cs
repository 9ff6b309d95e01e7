/*
 * Builds a trajectory from child objects cloned from prefab. All the clones share one copy of
 * sourceMaterial, so SetColor tints every point at once. SetCount rebuilds the children; then
 * SetPosition or SetPositionsWithGravity places them, the latter along p = origin + v·t + g·t²/2
 * in world space.
 */
using UnityEngine;

namespace Client.View
{
    public class TrajectoryView : MonoBehaviour {
        public GameObject prefab;
        public Material sourceMaterial;
        private Material _material;

        private void Awake() {
            ApplyMaterial();
        }

        /// <summary>
        /// The copy is made once and reused. Assigning it to prefab's renderer makes every clone
        /// made later by SetCount carry the shared material.
        /// </summary>
        private void ApplyMaterial () {
            if (_material == null) {
                _material = new Material (sourceMaterial);
            }
            // Only a SpriteRenderer, or failing that a MeshRenderer, gets the material. With
            // neither, clones keep their own material and SetColor does not reach them.
            if (prefab.GetComponent<SpriteRenderer> ()) {
                prefab.GetComponent<SpriteRenderer> ().material = _material;
            } else if (prefab.GetComponent<MeshRenderer> ()) {
                    prefab.GetComponent<MeshRenderer> ().material = _material;
            }
        }

        public int GetPositionCount () {
            return transform.childCount;
        }

        public void SetCount (int value) {
            // Destroy runs at frame end, so old points are unparented at once to leave childCount
            // and GetChild to the new ones.
            for (int i = transform.childCount - 1; i >= 0; --i) {
                var child = transform.GetChild (i);
                child.SetParent (null);
                GameObject.Destroy (child.gameObject);
            }
            for (int i = 0; i < value; ++i) {
                var go = GameObject.Instantiate (prefab);
                // SetParent keeps the world position by default, so a clone stays where prefab
                // sits until it is positioned.
                go.transform.SetParent (transform);
            }
        }

        public void SetPosition (int id, Vector3 position) {
            // Sets the local position, whereas SetPositionsWithGravity sets world positions.
            transform.GetChild (id).localPosition = position;
        }

        public void SetColor (Color color) {
            _material.color = color;
        }

        // https://stackoverflow.com/questions/42333191/projecting-trajectory-with-addforce
        public void SetPositionsWithGravity (in Vector3 gravity, in Vector3 origin, in Vector3 velocity, float timeStep, float startOffset) {
            //Start point
            float timeOffset = startOffset;
            // The number of points is the current child count, so SetCount must come first.
            for (int i = 0; i < transform.childCount; ++i) {
                transform.GetChild (i).position = origin + (velocity * timeOffset) + gravity * timeOffset * timeOffset * 0.5f;
                timeOffset += timeStep;
            }
        }
    }
}
