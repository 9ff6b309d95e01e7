using Client.Components;
using Leopotam.Ecs;

namespace Client
{
    sealed class CharacterIncreaseDamageAbilitySystem : IEcsRunSystem
    {
        /// <summary>
        /// Leopotam.Ecs injects this filter; it yields only entities that have all three
        /// components.
        /// </summary>
        private EcsFilter<Character, EyeAreaCollision, CharacterIncreaseDamageAbility> _filter;
        /// <summary>
        /// Injected by Leopotam.Ecs when the system is added to the world.
        /// </summary>
        private EcsWorld _world;

        public void Run()
        {
        }
    }
}
