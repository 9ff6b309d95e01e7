using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// An animation stepped by its owner's calls instead of by the animator itself.
    /// </summary>
    public sealed class PlayableAnimationView : MonoBehaviour
    {
        public Animator animator;

        public void SampleAnimation()
        {
            animator.Update(Time.deltaTime);
        }
    }
}
