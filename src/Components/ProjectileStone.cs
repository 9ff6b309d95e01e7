/*
 * Component for a stone projectile that links its view, trail, transform and main collider with
 * its damage, move vector, speed and distance to the middle. needInit marks a stone that still has
 * to be set up.
 */
using Client.View;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components
{
    public struct ProjectileStone: IEcsAutoReset<ProjectileStone>
    {
        /// <summary>
        /// The view type shares this struct's name, so it is written fully qualified.
        /// </summary>
        public Client.View.ProjectileStone view;
        public GameObject       trail;
        public int              damage;
        public bool needInit;
        public Transform        transform;
        public SphereCollider   MainCollider;
        public Vector3          moveVector;
        public float            speed;
        public float            distToMid;
        /// <summary>
        /// A virtual stone only shows a shot; its hit also ends its trail.
        /// </summary>
        public bool             isVirtual;
        public GameObject       effectTmp;
        public bool             effectTmpInitState;
        public Transform        sourceCenter;

        public void AutoReset(ref ProjectileStone c)
        {
        }
    }
}
