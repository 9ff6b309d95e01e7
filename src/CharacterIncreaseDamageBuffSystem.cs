using Client.Components;
using Leopotam.Ecs;

namespace Client
{
    sealed class CharacterIncreaseDamageBuffSystem : IEcsRunSystem
    {
        /// <summary>
        /// Only entities carrying CharacterDamagePrepare are visited.
        /// </summary>
        private EcsFilter<CharacterDamagePrepare> _filter;

        public void Run()
        {
        }
    }
}
