using Client.View;
using UnityEngine;

namespace Client.Components
{
    
    public struct Character
    {
        public CharacterView view;
        /// <summary>
        /// teamId defaults to 0, so characters left unset all share team 0.
        /// </summary>
        public int teamId;
        public int damage;
        public bool aggressive;
        private bool _isRun;

        /// <summary>
        /// The view's place in the scene.
        /// </summary>
        public Vector3 position => view.transform.position;

        /// <summary>
        /// The view's facing; setting it turns the view.
        /// </summary>
        public Vector3 forward
        {
            get => view.transform.forward;
            set => view.transform.forward = value;
        }

        /// <summary>
        /// Drives the view's walk animation.
        /// </summary>
        public bool isRun
        {
            get => _isRun;
            set
            {
                _isRun = value;
                view.SetBool(Idents.Anim.isWalk, value);
            }
        }

        /// <summary>
        /// The animator state the view plays, one of CharacterAnimations.
        /// </summary>
        public int animationSetClip
        {
            set => view.animator.Play(value);
        }
    }
}
