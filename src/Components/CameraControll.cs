/*
 * Camera control component holding the camera, an init flag, an offset, the default rotation as a
 * quaternion and as a 2D value, a lock flag, a position and a base velocity.
 */
using Client.View;
using UnityEngine;

namespace Client.Components
{
    public struct CameraControll: Leopotam.Ecs.IEcsAutoReset<CameraControll>
    {
        public bool   isInit;
        public Vector2 offset;
        
        public Quaternion defaultRotate;
        public Vector2 defaultRotate2;

        public bool isLock;
        public Camera View;

        public Vector3 position;
        public float standartVelocity;

        public void AutoReset(ref CameraControll c)
        {
            
        }
    }

    
}
