/*
 * Holds the tap-to-start tutorial's progress as an integer state.
 */
using Leopotam.Ecs;

namespace Client.Components {
    public struct TapToStartTutorial : IEcsAutoReset<TapToStartTutorial> {
        public int state;

        public void AutoReset(ref TapToStartTutorial c) {
        }
    }
}
