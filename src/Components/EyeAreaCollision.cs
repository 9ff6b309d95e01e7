/*
 * Holds two collider lists, enter and exit; this component does not create them, so they are null
 * in a default value until assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Client.Components
{
    public struct EyeAreaCollision: Leopotam.Ecs.IEcsAutoReset<EyeAreaCollision>
    {
        public List<Collider> enter;
        public List<Collider> exit;


        public void AutoReset(ref EyeAreaCollision c)
        {
        }
    }
}
