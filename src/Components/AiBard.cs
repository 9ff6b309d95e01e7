/*
 * AI component for a bard: a current and a planned state, the ally as entity and transform, move
 * and idle flags, an idle animation timeout, a target point and a boost radius.
 */
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components
{
    public struct AiBard : Leopotam.Ecs.IEcsAutoReset<AiBard>
    {
        public enum State
        {
            None         = 0,
            Idle         = 1,
            MoveToAlly   = 2,
            PlayMusic     = 3
        }

        public State state;
        public State thinkState;
        public EcsEntity allyEntity;
        public Transform allyTransform;
        public bool isMove;
        public bool isIdle;
        public int animationIdleTimeout;
        public Vector3 point;
        public float radiusBoost;

        public void SetThinkState(State state)
        {
            thinkState = state;
        }

        /// <summary>
        /// A random point on the ground plane within radiusBoost of the position.
        /// </summary>
        public static Vector3 GetNextPointPosition(Vector3 position, float radiusBoost)
        {
            // insideUnitCircle gives a 2D point within radius 1, which is scaled and mapped to x
            // and z with y at 0; for example, offset (0.5, -0.2) with radiusBoost 4 gives position
            // + (2, 0, -0.8).
            var offset = Random.insideUnitCircle * radiusBoost;
            return position + new Vector3(offset.x, 0, offset.y);
        }
        
        public void AutoReset(ref AiBard c)
        {
        }
    }

}
