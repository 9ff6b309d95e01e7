/*
 * Serializable camera settings: sensitivity, smoothing, and maximum horizontal and vertical
 * angles.
 */
using System;
using UnityEngine;

namespace Client
{
    [Serializable]
    public class CameraConfig
    {
        public float sensitivity;
        public float smoothModifier;
        public float maxAngleHorizontal;
        public float maxAngleVertical;
    }
}
