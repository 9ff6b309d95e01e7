/*
 * Keeps an integer cached value for a UI progress bar.
 */
using Leopotam.Ecs;

namespace Client.Components {
    public struct UiProgressBar : IEcsAutoReset<UiProgressBar> {
        public int cachedValue;

        public void AutoReset(ref UiProgressBar c) {
        }
    }
}
