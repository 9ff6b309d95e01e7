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
        /// The in-between queue slot whose slingshot the popup shows.
        /// </summary>
        public int currentSlotId;
        public IconView prevInIcon;
        public IconView currentIcon;
        public IconView nextInQueueIcon;
        public CharacterColoringView[] characters;
        public CharacterColoringView[] characters2;
        public ColorStateView[] colorStates;
        public ColorStateView[] colorStates2;
        public PlayableAnimationView playableSnake;
        /// <summary>
        /// In manual reload the fill counts loaded characters, otherwise it follows progressTimer.
        /// </summary>
        public bool manualReload;
        public ProgressTimerView progressTimer;
        public Image reloadImage;
        public Color chargedColor;
        public Color notChargedColor;
        public MaterialSwitchView chargedMat;
        public Sprite background8fps1Cooldown;
        public Sprite background8fps1CooldownActive;
        /// <summary>
        /// True while the idle cooldown sprite is shown.
        /// </summary>
        public bool isChargedUpdate;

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
