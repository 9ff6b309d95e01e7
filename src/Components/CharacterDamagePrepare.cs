/*
 * Carries a damage request: the target as entity and transform, the dealing entity and the amount.
 * It does not implement IEcsAutoReset, and Init sets all four fields.
 */
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components
{
    public struct CharacterDamagePrepare
    {
        public EcsEntity targetEntity;
        public Transform targetTransform;
        public EcsEntity selfEntity;
  
        public int       damageAmount;

        public void Init(EcsEntity targetEntity, Transform targetTransform, EcsEntity selfEntity, int damageAmount)
        {
            this.targetEntity    = targetEntity;
            this.targetTransform = targetTransform;
            this.selfEntity = selfEntity;
            this.damageAmount    = damageAmount;
        }
    }
}
