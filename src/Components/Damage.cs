/*
 * Damage to apply to a target entity, with arrow and fall flags; AutoReset clears amount and both
 * flags but leaves target as it was.
 */
using Leopotam.Ecs;

namespace Client.Components
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    public struct Damage : IEcsAutoReset<Damage>
    {
        public int amount;
        public bool isArrow;
        public bool needFall;
        public EcsEntity target;

        public void AutoReset (ref Damage c) {
            c.amount = 0;
            c.isArrow = false;
            c.needFall = false;
        }
    }
}
