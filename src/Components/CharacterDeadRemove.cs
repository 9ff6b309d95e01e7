/*
 * Pairs a dead character's view with a delay and a step counter; Init sets view and delay only, so
 * state keeps whatever value it already had.
 */
using Client.View;

namespace Client.Components
{
    public struct CharacterDeadRemove : Leopotam.Ecs.IEcsAutoReset<CharacterDeadRemove>
    {
        public int            state;
        public float          delay;
        public CharacterView  view;
        
        public void Init(CharacterView view, float delay)
        {
            this.view = view;
            this.delay = delay;
        }
        
        public void AutoReset(ref CharacterDeadRemove c)
        {
        }
    }
}
