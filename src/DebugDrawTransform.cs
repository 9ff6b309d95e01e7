using UnityEngine;

namespace Client {
    public class DebugDrawTransform : MonoBehaviour {
        void OnDrawGizmos () {
#if UNITY_EDITOR
            if (transform.localScale != Vector3.zero) {
                Gizmos.matrix = transform.localToWorldMatrix;
                Gizmos.color = Color.white;
                Gizmos.DrawWireCube (Vector3.zero, Vector3.one);
            }
#endif
        }
    }
}
