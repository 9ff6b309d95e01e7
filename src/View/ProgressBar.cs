/*
 * Maps a 0 to 1 progress onto the image fill between fillAmountMin and fillAmountMax; with 0.2 and
 * 0.8, v = 0.5 gives 0.2 + 0.6 × 0.5 = 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Client.View
{
    public sealed class ProgressBar : MonoBehaviour
    {
        public Image barImage;
        public float fillAmountMin;
        public float fillAmountMax;
        
        public void SetFillAmount(float v)
        {
            var fillAmountDiff = fillAmountMax - fillAmountMin;
            barImage.fillAmount = fillAmountMin + fillAmountDiff * v;
        }
    }
}
