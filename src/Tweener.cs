/*
 * Moves transforms toward targets over time. MoveTo records a start point, an end point and a
 * duration in a fixed array, and LateUpdate interpolates each entry every frame until its time
 * runs out, then drops it.
 */
using UnityEngine;

namespace Client
{
    public sealed class Tweener : MonoBehaviour
    {
        private Position[] _list;
        private int _count;

        /// <summary>
        /// The array is created in Start, so calls must come after Start, and it holds at most 20
        /// pending moves.
        /// </summary>
        public void MoveTo(Transform transform, in Vector3 target, float duration)
        {
            ref var position = ref _list[_count++];
            position.transform = transform;
            position.startPositon = transform.position;
            position.endPosition = target;
            position.duration = duration;
            position.fullDuration = duration;
        }

        private void Start()
        {
            _list = new Position[20];
        }

        private void LateUpdate()
        {
            var deltaTime = Time.deltaTime;
            // Walking backwards lets a finished entry be replaced by the last one, which this loop
            // has already handled this frame.
            for (var index = _count - 1; index >= 0; index--)
            {
                ref var position = ref _list[index];
                // Entries on inactive objects are skipped and keep their remaining time, so their
                // move pauses.
                if (!position.transform.gameObject.activeSelf) continue;
                // The share of the duration gone since MoveTo; a zero duration moves at once.
                position.transform.position = Vector3.Lerp(position.startPositon, position.endPosition,
                    position.fullDuration > 0.0f ? 1.0f - position.duration / position.fullDuration : 1.0f);
                // Example: fullDuration 2 and duration 0.5 give a factor of 0.75. Once duration
                // reaches zero or less, the factor is at least 1 and Lerp clamps it, so the entry
                // lands exactly on the target before it is removed.
                if (position.duration > 0.0f)
                {
                    position.duration -= deltaTime;
                }
                else
                {
                    _list[index] = _list[--_count];
                }
            }
        }
        
        public struct Position
        {
            public Transform transform;
            public Vector3 endPosition;
            public Vector3 startPositon;
            public float duration;
            public float fullDuration;
        }
    }
}
