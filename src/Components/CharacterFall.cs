using UnityEngine;

namespace Client.Components
{
    public struct CharacterFall
    {
        public int          subState;
        public Rigidbody  ballBody;
        public Vector3 startForce;

        /// <summary>
        /// Only the start force is set; subState and ballBody keep whatever they held before.
        /// </summary>
        public void Init(Vector3 startForce)
        {
            this.startForce = startForce;
        }
    }
}
