/*
 * Event component naming a character entity; AutoReset clears the reference to EcsEntity.Null so a
 * reused component carries no old entity.
 */
using Leopotam.Ecs;
namespace Client.Components
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    public struct CharacterNewEvent : IEcsAutoReset<CharacterNewEvent>
    {
        public EcsEntity entity;

        public void AutoReset (ref CharacterNewEvent c) {
            c.entity = EcsEntity.Null;
        }
    }
}
