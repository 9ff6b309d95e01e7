/*
 * Opens the configured url through Application.OpenURL whenever the object gets a pointer click
 * from the event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace Client.View
{
    public sealed class TextUrlLink : MonoBehaviour, IPointerClickHandler
    {
        public string url;
        
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            Application.OpenURL(url);
        }
    }
}
