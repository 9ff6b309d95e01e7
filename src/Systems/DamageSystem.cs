#region

using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

#endregion

namespace Client.Systems
{
    /// <summary>
    /// Subtracts each Damage amount from its target's current health; a target left with none
    /// gets a HealthZeroEvent.
    /// </summary>
    internal sealed class DamageSystem : IEcsRunSystem
    {
        private EcsFilter<Damage> _filter = null;

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _filter)
            {
                ref var damage = ref _filter.Get1(idx);
                // Get adds a Health component to the target if it lacks one; nothing here clamps
                // the result at zero.
                damage.target.Get<Health>().cur -= damage.amount;
                if (damage.target.Get<Health>().cur <= 0) damage.target.Get<HealthZeroEvent>();
            }
        }
    }
}
