/*
 * View for a special-unit offer button. Its setters swap the unit icon, switch between the preview
 * and active child objects, and show or hide the ad icon. The ad icon is the second child of the
 * preview object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Client.View.Ui
{
    public sealed class SpecialUnitButton : MonoBehaviour
    {
        [SerializeField] private Image _unitIconImage;
        [SerializeField] private GameObject _previewState;
        [SerializeField] private GameObject _activeState;
        [SerializeField] private ParticleSystem _backgroundFx;
        /// <summary>
        /// The button object the offer drives; it is destroyed when the offer hides.
        /// </summary>
        public SpecialUnitButton instace;
        public GameObject no;
        public GameObject yes;
        public Button click;
        
        public enum State
        {
            Preview,
            Active,
        }

        /// <summary>
        /// Returns the effect's GameObject rather than the ParticleSystem itself.
        /// </summary>
        public GameObject backgroundFxObject => _backgroundFx.gameObject;

        public Sprite unitSprite
        {
            set { _unitIconImage.sprite = value; }
        }
        
        /// <summary>
        /// Write-only; for each value, exactly one of the two state objects stays active.
        /// </summary>
        public State state
        {
            set
            {
                _previewState.SetActive(value == State.Preview);
                _activeState.SetActive(value == State.Active);
            }
        }
        
        public bool previewAdIconActive
        {
            set
            {
                // Relies on the ad icon being child index 1 of the preview object.
                _previewState.transform.GetChild(1).gameObject.SetActive(value);
            }
        }
    }
}
