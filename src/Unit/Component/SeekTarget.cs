using UnityEngine;

namespace Client.Unit.Component
{
    /// <summary>
    /// The unit an eye area currently sees; changed stays set until a system handles the switch.
    /// </summary>
    public struct SeekTarget
    {
        public GameObject gameObject;
        public bool changed;
    }
}
