using UnityEngine;

namespace Client
{
    /// <summary>
    /// Animator state hashes a character plays through Character.animationSetClip.
    /// </summary>
    public static class CharacterAnimations
    {
        public static readonly int IdleClipSet = Animator.StringToHash("Idle");
        public static readonly int RunClipSet = Animator.StringToHash("Run");
    }
}
