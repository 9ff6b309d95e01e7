using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// Writes a curve into the vertices of its mesh, one vertex per point of the curve.
    /// </summary>
    public sealed class LinesGenerator : MonoBehaviour
    {
        public MeshFilter meshFilter;

        public Mesh GetMesh()
        {
            return meshFilter.sharedMesh;
        }

        /// <summary>
        /// A curve from start to end that rises to minHeight + heightPerLength * length at its middle,
        /// its rise tilted by pitch and turned by yaw degrees; it has maxSegments segments, at most
        /// lastIndex, and the vertices past its end keep the end point.
        /// </summary>
        public void CreateArc(Vector3 start, Vector3 end, float minHeight, float heightPerLength, float pitch,
            float length, int maxSegments, float yaw, int lastIndex)
        {
            var mesh = GetMesh();
            var vertices = mesh.vertices;
            var segments = Mathf.Max(1, Mathf.Min(maxSegments, lastIndex));
            var rise = Quaternion.Euler(pitch, yaw, 0) * Vector3.up * (minHeight + heightPerLength * length);
            var control = (start + end) * 0.5f + rise * 2f;

            for (var i = 0; i < vertices.Length; i++)
            {
                var t = Mathf.Min(i, segments) / (float)segments;
                vertices[i] = (1 - t) * (1 - t) * start + 2 * (1 - t) * t * control + t * t * end;
            }

            mesh.vertices = vertices;
        }
    }
}
