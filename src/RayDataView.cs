using UnityEngine;

namespace Client
{
    /// <summary>
    /// Launch speed of a projectile and the trail objects it carries.
    /// </summary>
    public sealed class RayDataView : MonoBehaviour
    {
        public float Speed;
        public GameObject[] Trails;
    }
}
