/*
 * Drives one upgrade slot in a popup: it shows one of three button faces, writes money and level
 * numbers into text labels, and reports the button's world position.
 */
using Leopotam.Ecs;
using TMPro;
using UnityEngine;

namespace Client
{
    public sealed class UpgradePopupSlot : MonoBehaviour
    {
        public enum ButtonState
        {
            Money,
            MaxLevel,
            RewardedAd
        }

        [SerializeField] private GameObject buttonObject;
        [SerializeField] private GameObject buttonMoneyState;
        [SerializeField] private GameObject buttonMaxLevelState;
        [SerializeField] private GameObject buttonRewardedAdState;
        [SerializeField] private TextMeshProUGUI moneyLabel;
        [SerializeField] private TextMeshProUGUI levelLabel;

        /// <summary>
        /// Exactly one of the three state objects ends up active, the one matching the given state.
        /// </summary>
        public void SetButtonState(ButtonState state)
        {
            buttonMoneyState.SetActive(state == ButtonState.Money);
            buttonMaxLevelState.SetActive(state == ButtonState.MaxLevel);
            buttonRewardedAdState.SetActive(state == ButtonState.RewardedAd);
        }

        public void SetMoneyLabelValue(int v)
        {
            moneyLabel.text = v.ToString();
        }

        public void SetLevelLabelValue(int level)
        {
            levelLabel.text = level.ToString();
        }

        /// <summary>
        /// Returns the world-space position of the button object's transform, not a local or screen
        /// position.
        /// </summary>
        public Vector3 GetButtonPosition()
        {
            return buttonObject.transform.position;
        }
    }
}
