/*
 * Controls an overlay object: it shows or hides the object, moves its click area to a canvas
 * position, and shows one chosen mask among the mask parent's children.
 */
using UnityEngine;

namespace Client
{
    public sealed class ScreenHider : MonoBehaviour
    {
        [SerializeField] private GameObject _clickArea;
        [SerializeField] private Transform _maskParent;

        public bool isActive
        {
            get => gameObject.activeSelf;
            set => gameObject.SetActive(value);
        }
        
        public void SetClickAreaPosition(Vector3 canvasPosition)
        {
            _clickArea.transform.position = canvasPosition;
        }

        /// <summary>
        /// Shows only the mask that is child id of the mask parent.
        /// </summary>
        public void SetMask(int id)
        {
            // Example: with three children and id 1, only child 1 stays active; an id outside 0 to
            // childCount-1 hides every mask.
            for (var i = 0; i < _maskParent.childCount; i++)
            {
                _maskParent.GetChild(i).gameObject.SetActive(i == id);
            }
        }
    }
}
