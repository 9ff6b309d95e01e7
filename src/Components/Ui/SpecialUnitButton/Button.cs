using Leopotam.Ecs;

namespace Client.Components.Ui.SpecialUnitButton {
    public struct Button : IEcsAutoReset<Button> {
        public PlayerLockItemConfig item;

        /// <summary>
        /// Empty body, so this method does not clear item.
        /// </summary>
        public void AutoReset(ref Button c) {
        }
    }
}
