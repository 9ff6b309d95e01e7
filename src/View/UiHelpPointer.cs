/*
 * Animates a helper pointer in one of two ways: pulsing its scale, or looping along a list of
 * points with eased motion. SetState picks the mode, activates the object and restarts the state
 * timer. Tween mode needs SetTweenPointsOfWorld to have supplied points first. Positions can also
 * be set directly in canvas or world space.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// The high execution order makes this Update run after scripts with default order each frame.
    /// </summary>
    [DefaultExecutionOrder(10000)]
    public class UiHelpPointer : MonoBehaviour
    {
        public enum State
        {
            None,
            Bounce,
            Tween,
        }
        
        public float tweenMoveSpeed;
        public float bounceSpeed;
        public float bounceScaleDefault;
        public float bounceScaleRange;

        [Space]
        public Camera mainCamera;
        public Camera uiCamera;
        
        private float _stateTime;
        private int _tweenPointId;
        private State _state;
        private List<Vector3> _tweenPoints;
        
        private void Awake()
        {
            // Reparents this object's parent to that parent's grandparent, which lifts it two
            // levels in the hierarchy.
            transform.parent.SetParent(transform.parent.parent.parent);
        }
        
        private void Update()
        {
            switch (_state)
            {
                case State.None:
                    // NONE
                    break;
                case State.Bounce:
                    // The sine is mapped to 0..1, so the scale swings between bounceScaleDefault
                    // and bounceScaleDefault plus bounceScaleRange.
                    var progress = (Mathf.Sin(Time.timeSinceLevelLoad * bounceSpeed) + 1) / 2;
                    transform.localScale = Vector3.one * (bounceScaleDefault + bounceScaleRange * CubicEaseInOut011(progress));
                    break;
                case State.Tween:
                    var target = _tweenPoints[_tweenPointId];
                    var next = _tweenPoints[(_tweenPointId + 1) % _tweenPoints.Count];
                    transform.position = Vector3.Lerp(target, next, CubicEaseInOut011((Time.timeSinceLevelLoad - _stateTime) * tweenMoveSpeed));
                    // Each segment ends after 0.97 of 1/tweenMoveSpeed seconds. For example, at
                    // speed 2 that is 0.485 s, when the eased factor is already about 0.9999, so
                    // the switch to the next segment shows no jump.
                    if (Time.timeSinceLevelLoad - _stateTime >= (1.0 / tweenMoveSpeed * 0.97f))
                    {
                        _tweenPointId += 1;
                        // After the last segment the loop restarts at the first point.
                        if (_tweenPointId == _tweenPoints.Count)
                        {
                            _tweenPointId = 0;
                            _stateTime = Time.timeSinceLevelLoad;
                            transform.position = _tweenPoints[0];
                        }
                        else
                        {
                            _stateTime = Time.timeSinceLevelLoad;
                            target = _tweenPoints[_tweenPointId];
                            if (_tweenPointId == _tweenPoints.Count - 1)
                            {
                                next = _tweenPoints[0];
                            }
                            else
                            {
                                next = _tweenPoints[_tweenPointId + 1];
                            }
                            
                            transform.position = Vector3.Lerp(target, next, CubicEaseInOut011((Time.timeSinceLevelLoad - _stateTime) * tweenMoveSpeed));
                        }
                    }
                    break;
            }
        }

        public void SetState(State state)
        {
            if (gameObject.activeSelf == false)
            {
                gameObject.SetActive(true);
            }
            _state = state;
            _stateTime = Time.timeSinceLevelLoad;
        }
        
        /// <summary>
        /// Copies the list, so later changes to the caller's list do not affect the path.
        /// </summary>
        public void SetTweenPointsOfWorld(List<Vector3> points)
        {
            _tweenPoints = new List<Vector3>(points);
        }

        public void SetPositionOfCanvas(Vector3 position)
        {
            ((RectTransform)transform).anchoredPosition = position;
        }
        
        public void SetPositionOfWorld(Vector3 position)
        {
            transform.position = position;
        }
        
        /// <summary>
        /// Turns t into a triangle wave with period 2 (0 at 0, 1 at 1, 0.5 at 1.5, 0 again at 2),
        /// then applies a cubic ease-in-out. For non-negative t the result stays within 0..1.
        /// </summary>
        private static float CubicEaseInOut011(float t)
        {
            t = Mathf.Abs(t % 2 - 1);
            t = 1 - t;
            return t < 0.5f ? 4 * t * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) * (-2 * t + 2) / 2;
        }
    }
}
