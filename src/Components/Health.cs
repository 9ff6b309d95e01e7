/*
 * Current and maximum health as whole numbers, both zeroed by AutoReset when the component is
 * reused.
 */
using Leopotam.Ecs;

namespace Client.Components
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    public struct Health : IEcsAutoReset<Health>
    {
        public int max;
        public int cur;

        public void AutoReset (ref Health c) {
            c.max = 0;
            c.cur = 0;
        }
    }
}
