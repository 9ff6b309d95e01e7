/*
 * Links a special unit button's lock item config to its UI view, a set of world points, and the
 * current step of its click flow.
 */
using Leopotam.Ecs;

namespace Client.Components.Ui.SpecialUnitButton {
    public struct Button : IEcsAutoReset<Button> {
        public PlayerLockItemConfig item;
        public Client.View.Ui.SpecialUnitButton ui;
        public UnityEngine.Vector3[] points;
        public ProcessTypes processType;

        public void AutoReset(ref Button c) {
        }

        /// <summary>
        /// A new button starts with clickFree.
        /// </summary>
        public enum ProcessTypes {
            /// <summary>
            /// As the enum's zero value, this is also what a default Button holds.
            /// </summary>
            clickFree,
            clickRv,
            waitTouch,
            waitRv
        }
    }
}
