/*
 * Turns single calls into commands for two ragdoll components, the first driven by states and the
 * second by a saved pose, and also sets the body material and gives a trail position. Both puppet
 * and stand-up calls also switch this object on.
 */
using UnityEngine;

namespace Client.View
{
    public sealed class CharacterRagdollWrapper : MonoBehaviour
    {
        [SerializeField] public Rigidbody checkVelocityBody;
        [Space]
        [SerializeField] public SkinnedMeshRenderer bodyMeshRenderer;
        [Space]
        [SerializeField] public CharacterRagdoll ragdoll1;
        [Space]
        [SerializeField] public CharacterRagdoll2 ragdoll2;
        [SerializeField] public CharacterRagdoll2State ragdoll2SlingshotState;

        public void SetStateStandUp()
        {
            // Bones stay non-kinematic while the first ragdoll stands up, so they are stopped
            // first to keep leftover motion out of the blend.
            ragdoll1.SetRigidbodyVelocity(Vector3.zero);
            ragdoll1.SetStateStandUp();

            gameObject.SetActive(true);
        }

        [ContextMenu("SetStatePuppet")]
        public void SetStatePuppet()
        {
            ragdoll1.SetStatePuppet();
            // Every bone gets the same 1000-unit push, along world X for the first ragdoll and
            // world Z for the second.
            ragdoll1.SetRigidbodyVelocity(Vector3.right * 1000);

            ragdoll2.SetRigidbodyVelocity(Vector3.forward * 1000);

            gameObject.SetActive(true);
            // The second ragdoll only switches to puppet while this wrapper is enabled.
            if (enabled)
                ragdoll2.SetStatePuppet();
        }

        public void SetVelocity(Vector3 v)
        {
            ragdoll1.SetRigidbodyVelocity(v);
            ragdoll2.SetRigidbodyVelocity(v);
        }

        [ContextMenu("SetSlingshotState")]
        public void SetSlingshotState()
        {
            ragdoll1.gameObject.SetActive(false);
            ragdoll2.enabled = true;

            // Poses the second ragdoll at once; its LateUpdate then reapplies its own state field
            // each frame.
            ragdoll2.ApplyState(ragdoll2SlingshotState);
        }

        public void SetBodyMaterial(Material material)
        {
            bodyMeshRenderer.material = material;
        }

        public Vector3 GetTrailPosition()
        {
            // The trail follows this body's world position.
            return checkVelocityBody.position;
        }
    }
}
