/*
 * Shows a given sprite in its UI image, in place of the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Client.View
{
    public sealed class IconView : MonoBehaviour
    {
        public Image image;

        public void SetSprite(Sprite sprite)
        {
            image.sprite = sprite;
        }
    }
}
