/*
 * Coin structs: a move component with start and target positions, transform, amount, time and id,
 * and a finish event carrying amount and id.
 */
using UnityEngine;

namespace Client.Components
{
    public struct CoinMoveComponent
    {
        public Vector2 targetPosition;
        public Transform transform;
        public int amount;
        public float time;
        public Vector2 startPosition;
        public int id;
    }
    
    public struct CoinMoverFinishEvent
    {
        public int amount;
        public int id;
    }
}
