/*
 * Holds the projectile body that RayDataBigBossView and Fly set moving.
 */
using UnityEngine;

namespace Client
{
    public sealed class RayData : MonoBehaviour
    {
        public Rigidbody Rigidbody;
    }
}
