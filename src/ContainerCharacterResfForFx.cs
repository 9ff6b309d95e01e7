using System.Collections.Generic;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// The effects shown on a character, keyed by the id of the entity that asked for them.
    /// </summary>
    public sealed class ContainerCharacterResfForFx : MonoBehaviour
    {
        private readonly Dictionary<int, ParticleSystem> _fx = new Dictionary<int, ParticleSystem>();

        public bool TryGetFx(int id, out ParticleSystem fx)
        {
            return _fx.TryGetValue(id, out fx);
        }

        public void AddFx(int id, ParticleSystem fx)
        {
            _fx[id] = fx;
        }

        public void RemoveFx(int id)
        {
            _fx.Remove(id);
        }
    }
}
