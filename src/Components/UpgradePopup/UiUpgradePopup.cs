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
        public Dictionary<CharacterConfig.Type, UpgradeView> views;
        public Dictionary<CharacterConfig.Type, int> upgradeIds;
        public bool isPremium;
        public UnityEngine.GameObject current;

        /// <summary>
        /// Gives views and upgradeIds new maps; isInit, usedRv and buttons are left unchanged.
        /// </summary>
        public void AutoReset(ref UiUpgradePopup c) {
            c.views = new Dictionary<CharacterConfig.Type, UpgradeView>();
            c.upgradeIds = new Dictionary<CharacterConfig.Type, int>();
        }

        public struct Button {
            public bool needShowRv;
            public EcsEntity styleEntity;
        }
    }
    
    public struct WaitRvFinish {
        public int idButton;
        public bool forFree;
        /// <summary>
        /// Set by the ad's success handler once the level is earned.
        /// </summary>
        public bool raised;

        /// <summary>
        /// Stores which button is waiting for its rewarded ad to finish.
        /// </summary>
        public void Init(int idButton) {
            this.idButton = idButton;
        }
    }
}
