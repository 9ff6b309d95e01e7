/*
 * Raises onAction whenever the event system reports a pointer click on this object; with no
 * subscribers the click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Client
{
    public class UiClickAction : MonoBehaviour, IPointerClickHandler
    {
        public event System.Action onAction;
        
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            onAction?.Invoke();
        }
    }
}
