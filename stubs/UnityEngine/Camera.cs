// Stand-in for UnityEngine's Camera and Screen (Unity is not on this machine): a pinhole projection from the camera's transform onto a screen of Screen.width x Screen.height.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView => 60f;

        public float nearClipPlane => 0.3f;

        public float aspect => (float)Screen.width / Screen.height;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.all)
                {
                    if (go.activeInHierarchy && go.CompareTag("MainCamera"))
                    {
                        var camera = go.GetComponent<Camera>();
                        if (camera != null && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        // A ray from the near plane through the screen point, for a pinhole camera at the transform looking along forward.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var halfHeight = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((pos.x / Screen.width * 2f - 1f) * halfHeight * aspect, (pos.y / Screen.height * 2f - 1f) * halfHeight, 1f);
            var t = transform;
            return new Ray(t.position + t.rotation * (local * nearClipPlane), t.rotation * local);
        }

        // The screen pixel a world point projects to; z is its depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var halfHeight = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var t = transform;
            var local = Quaternion.Inverse(t.rotation) * (position - t.position);
            var x = local.x / local.z / (halfHeight * aspect);
            var y = local.y / local.z / halfHeight;
            return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
        }
    }
}
