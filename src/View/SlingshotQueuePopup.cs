/*
 * Shows the slingshot queue: a fill bar, slot icons whose first one can be greyed by swapping its
 * material, and two colour-state icons of which at most one is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Client.View
{
    public sealed class SlingshotQueuePopup : MonoBehaviour
    {
        public Image[] slotIcons;
        public Image barImage;
        public Material greyscaleMaterial;
        [Space]
        [SerializeField] private Image _colorStateIcon1;
        [SerializeField] private Image _colorStateIcon2;

        public void SetBarFillAmount(float v)
        {
            barImage.fillAmount = v;
        }
        
        public void SetFirstSlotIconGrayState(bool v)
        {
            // Null puts the Image back on Unity's default UI material.
            slotIcons[0].material = v ? greyscaleMaterial : null;
        }

        /// <summary>
        /// Any index other than 0 or 1 hides both icons.
        /// </summary>
        public void SetColorState(int i)
        {
            _colorStateIcon1.gameObject.SetActive(i == 0);
            _colorStateIcon2.gameObject.SetActive(i == 1);
        }
    }
}
