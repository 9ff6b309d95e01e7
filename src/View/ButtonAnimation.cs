using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// Plays a button's animation from its start.
    /// </summary>
    public sealed class ButtonAnimation : MonoBehaviour
    {
        public Animator animator;
        public string animationName;

        public void StartAnimation()
        {
            animator.Play(animationName);
        }
    }
}
