using Client.Utility;
using Client.View;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components
{
    public struct ProjectileStone: IEcsAutoReset<ProjectileStone>
    {
        public Client.View.ProjectileStone view;
        public GameObject       trail;
        public int              damage;
        public bool needInit;

        /// <summary>
        /// Empty reset; needInit must be set explicitly for each new stone.
        /// </summary>
        public void AutoReset(ref ProjectileStone c)
        {
        }
    }
}
