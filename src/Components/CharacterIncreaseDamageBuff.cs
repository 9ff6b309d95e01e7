using Leopotam.Ecs;

namespace Client.Components
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    public struct CharacterIncreaseDamageBuff : IEcsAutoReset<CharacterIncreaseDamageBuff>
    {
        /// <summary>
        /// Reset to 0, so a reused component adds no old buff.
        /// </summary>
        public int amount;
        /// <summary>
        /// The effect shown on top of the buffed character, if its giver has one.
        /// </summary>
        public EcsEntity fx;

        public void AutoReset (ref CharacterIncreaseDamageBuff c) {
            c.amount = 0;
            c.fx = EcsEntity.Null;
        }
    }
}
