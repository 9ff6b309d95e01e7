using Client.View;
using Leopotam.Ecs;
using UnityEngine;
using UnityEngine.UI;

namespace Client.Components {
    public struct UiSlingshotQueuePopup : IEcsAutoReset<UiSlingshotQueuePopup> {
        public SlingshotQueuePopup view;

        public int cachedQueueId;

        public bool cachedIsCharged;
        public bool needInit;

        /// <summary>
        /// Assigns only the view; the cached queue id, charge state and needInit are left as they
        /// are.
        /// </summary>
        public void Init(SlingshotQueuePopup view) {
            this.view = view;
        }

        /// <summary>
        /// Empty body, so this method does not clear the cached values.
        /// </summary>
        public void AutoReset(ref UiSlingshotQueuePopup c) {
        }
    }
}
