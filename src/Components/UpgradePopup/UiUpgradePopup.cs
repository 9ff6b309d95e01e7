using System.Collections.Generic;
using Client.View;
using Leopotam.Ecs;

namespace Client.Components.UpgradePopup {
    public struct UiUpgradePopup : IEcsAutoReset<UiUpgradePopup> {
        public bool isInit;
        public Client.View.UpgradePopup view;
        public bool usedRv;
        /// <summary>
        /// Never created here, so it must be assigned before use.
        /// </summary>
        public List<Button> buttons;

        /// <summary>
        /// Empty body, so this method leaves isInit, usedRv and buttons unchanged.
        /// </summary>
        public void AutoReset(ref UiUpgradePopup c) {
        }

        public struct Button {
            public bool needShowRv;
            public EcsEntity styleEntity;
        }
    }
    
    public struct WaitRvFinish {
        public int idButton;

        /// <summary>
        /// Stores which button is waiting for its rewarded ad to finish.
        /// </summary>
        public void Init(int idButton) {
            this.idButton = idButton;
        }
    }
}
