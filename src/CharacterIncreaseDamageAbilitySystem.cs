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
        private GameService _gameService;

        /// <summary>
        /// Allies that came into the character's eye area get its damage as a buff, shown by its
        /// fx for allies on top of them; those that left lose both.
        /// </summary>
        public void Run()
        {
            foreach (var i in _filter)
            {
                ref var character = ref _filter.Get1(i);
                ref var collision = ref _filter.Get2(i);

                foreach (var collider in collision.enter)
                {
                    if (_gameService.colliders.TryGetValue(collider, out var ally) && !ally.Equals(_filter.GetEntity(i)) && ally.Has<Character>() && ally.Get<Character>().teamId == character.teamId)
                    {
                        ref var buff = ref ally.Get<CharacterIncreaseDamageBuff>();
                        buff.amount = character.damage;
                        if (buff.fx.IsAlive() || character.view.bardFxForAlly == null)
                            continue;

                        buff.fx = _world.NewEntity();
                        buff.fx.Get<EntityHolder>().character = ally.Get<Character>().view;
                        buff.fx.Get<CharacterTopFxShow>().Init(character.view.bardFxForAlly, ally);
                    }
                }

                foreach (var collider in collision.exit)
                {
                    if (_gameService.colliders.TryGetValue(collider, out var ally))
                    {
                        HideFx(ally);
                        ally.Del<CharacterIncreaseDamageBuff>();
                    }
                }

                collision.enter.Clear();
                collision.exit.Clear();
            }
        }

        /// <summary>
        /// Asks to hide the buff's effect on the character, if one is shown.
        /// </summary>
        public static void HideFx(EcsEntity character)
        {
            if (character.Has<CharacterIncreaseDamageBuff>() && character.Get<CharacterIncreaseDamageBuff>().fx.IsAlive())
                character.Get<CharacterIncreaseDamageBuff>().fx.Get<CharacterTopFxHide>();
        }
    }
}
