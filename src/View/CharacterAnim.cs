/*
 * Both handlers do the same thing: they set the character view's attached flag to true if it is
 * not set yet. Later calls change nothing.
 */
using UnityEngine;

namespace Client.View
{
    public sealed class CharacterAnim : MonoBehaviour
    {
        public CharacterView characterView;

        public void OnSwordAttack()
        {
            if (!characterView.isAttached)
            {
                // Attach sword
                characterView.isAttached = true;
            }
        }
        
        public void OnAttack()
        {
            if (!characterView.isAttached)
            {
                // Attach sword
                characterView.isAttached = true;
            }
        }
    }
}
