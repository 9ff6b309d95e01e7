/*
 * Adds the damage buff that CharacterIncreaseDamageAbilitySystem stores on an attacker to each
 * prepared hit that attacker makes, both in the hit's record and in the target's pending damage.
 */
using Client.Components;
using Leopotam.Ecs;

namespace Client
{
    sealed class CharacterIncreaseDamageBuffSystem : IEcsRunSystem
    {
        private EcsFilter<CharacterDamagePrepare> _filter;

        /// <summary>
        /// A buffed attacker's hit deals its buff on top.
        /// </summary>
        public void Run()
        {
            foreach (var i in _filter)
            {
                ref var prepare = ref _filter.Get1(i);
                if (prepare.selfEntity.Has<CharacterIncreaseDamageBuff>() == false)
                    continue;

                var amount = prepare.selfEntity.Get<CharacterIncreaseDamageBuff>().amount;
                // The target's Damage gets the same amount added; LeoEcs Get adds the component
                // first if the target lacks it.
                prepare.damageAmount += amount;
                prepare.targetEntity.Get<Damage>().amount += amount;
            }
        }
    }
}
