/*
 * Holds a styled UI button's view and its price, plus flags for its state, pending setup, and
 * whether money or Rv is checked.
 */
using Leopotam.Ecs;

namespace Client.Components {
    public struct UiButton : IEcsAutoReset<UiButton> {
        public UIButtonStyle view;
        public int money;
        public bool state;
        public bool needInit;
        public bool checkMoney;
        public bool checkRv;

        /// <summary>
        /// Init sets only view and money, and the flags keep their values.
        /// </summary>
        public void Init(UIButtonStyle view, int money) {
            this.view = view;
            this.money = money;
        }

        public void AutoReset(ref UiButton c) {
        }
    }
}
