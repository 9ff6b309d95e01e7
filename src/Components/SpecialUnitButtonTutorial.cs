/*
 * Tracks the special unit button tutorial's progress as an integer state.
 */
using Leopotam.Ecs;

namespace Client.Components {
    public struct SpecialUnitButtonTutorial : IEcsAutoReset<SpecialUnitButtonTutorial> {
        public int state;

        public void AutoReset(ref SpecialUnitButtonTutorial c) {
        }
    }
}
