using TMPro;
using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// One character's panel in the upgrade popup.
    /// </summary>
    public sealed class UpgradeView : MonoBehaviour
    {
        public CharacterConfig.Type id;
        public RaiseLevelButton raiseLevel;
        public GameObject raiseLevelAndRv;
        public Unlock unlock;
        public EventButton switchTo;
        public EventButton close;
        /// <summary>
        /// The levels the panel's texts were last built for; -1 until the first build.
        /// </summary>
        public int currentFreeLevel = -1;
        public int currentPremiumLevel = -1;

        [System.Serializable]
        public struct Unlock
        {
            public EventButton buttonPremium;
            public bool premiumSwitch;
            public TextMeshProUGUI priceText;
        }
    }
}
