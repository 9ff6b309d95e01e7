/*
 * Marks a stone projectile after its first hit on anything. isCollision is cleared on each enable
 * so a reused stone starts unhit; the flag drives nothing within this class.
 */
using System;
using UnityEngine;
using Leopotam.Ecs;

namespace Client.View
{
    public sealed class ProjectileStone : MonoBehaviour
    {
        public Rigidbody rigidbody;
        public float explodeRadius;
        [NonSerialized] public bool isCollision = false;
        
        private void OnEnable()
        {
            isCollision = false;
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (!isCollision)
            {
                isCollision = true;
            }
        }
    }
}
