/*
 * Holds the upgrade popup's button styles, upgrade views and slots set in the inspector. GetSlot
 * returns a slot by indexing the serialized array directly.
 */
using UnityEngine;
using TMPro;

namespace Client.View
{
    public sealed class UpgradePopup : MonoBehaviour 
    {
        public UIButtonStyle[] buttons;
        public UpgradeView[] upgradeViews;
        [SerializeField] private UpgradePopupSlot[] slots;

        public UpgradePopupSlot GetSlot(int id)
        {
            return slots[id];
        }
    }
}
