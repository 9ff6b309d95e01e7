/*
 * Holds a helper UI object together with a state step and a time value.
 */
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components {
    public struct UiGameHelper : IEcsAutoReset<UiGameHelper> {
        public GameObject view;
        public int state;
        public float time;

        /// <summary>
        /// Init sets only view, and state and time keep their values.
        /// </summary>
        public void Init(GameObject view) {
            this.view = view;
        }

        public void AutoReset(ref UiGameHelper c) {
        }
    }
}
