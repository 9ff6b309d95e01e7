using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// The scene's receiver of game events for views; Instance is the last one awoken.
    /// </summary>
    public sealed class EventReceiverView : MonoBehaviour
    {
        public static EventReceiverView Instance;

        void Awake()
        {
            Instance = this;
        }

        public void CharacterDead(CharacterView view)
        {
            view.SetDeadMaterial();
            view.SetTrigger(Idents.Anim.die);
        }
    }
}
