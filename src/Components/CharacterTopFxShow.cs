/*
 * Request that pairs an effect prefab with an entity for a top effect; Init sets both fields.
 */
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components
{

    public struct CharacterTopFxShow
    {
        public GameObject prefab;
        public EcsEntity  entity;
        
        public void Init(GameObject prefab, EcsEntity entity)
        {
            this.prefab = prefab;
            this.entity = entity;
        }
    }

}
