/*
 * Scene references for a coin particle effect: a parent, prefabs, target transforms, a movement
 * curve, and UI and main cameras.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Client.View
{
    public class CoinPartilcesView : MonoBehaviour
    {
        public Transform parent;
        public Transform[] prefabs;
        public Transform[] targetPositions;
        public AnimationCurve moveCurve;
        public Camera uiCamera;
        public Camera mainCamera;
    }
}
