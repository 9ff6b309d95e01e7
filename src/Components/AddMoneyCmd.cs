using UnityEngine;

namespace Client.Components
{
    public struct AddMoneyCmd
    {
        public int amount;
    }

    /// <summary>
    /// A place given in UI style units and the canvas units one of them spans.
    /// </summary>
    public struct PositionCmd
    {
        public Vector2 position;
        public float multiplier;

        public PositionCmd(Vector2 position, float multiplier)
        {
            this.position = position;
            this.multiplier = multiplier;
        }
    }
}
