/*
 * Draws a predicted ballistic path on a LineRenderer. SetCount fixes the number of points, then
 * SetPositionsWithGravity places each point at p = origin + v·t + g·t²/2.
 */
using UnityEngine;

namespace Client.View
{
    public sealed class TrajectoryLine : MonoBehaviour
    {
        public LineRenderer lineRenderer;

        
        public void SetCount(int v)
        {
            lineRenderer.positionCount = v;
        }

        /// <summary>
        /// Needs at least one point, since the index read is positionCount minus one.
        /// </summary>
        public Vector3 GetLastPoint()
        {
            return lineRenderer.GetPosition(lineRenderer.positionCount-1);
        }

        // https://stackoverflow.com/questions/42333191/projecting-trajectory-with-addforce
        public void SetPositionsWithGravity(in Vector3 gravity, in Vector3 origin, in Vector3 velocity, float timeStep, float startOffset) {
            // The point count comes from positionCount, so SetCount must run first.
            Vector3[] points = new Vector3[lineRenderer.positionCount];
            //Start point
            float timeOffset = startOffset;
            // Samples start at startOffset and step by timeStep; with an offset of 0.1 and a step
            // of 0.05, the third point uses t = 0.2.
            for (int i = 0; i < points.Length; i++) {
                points[i] = origin + (velocity * timeOffset) + gravity * timeOffset * timeOffset * 0.5f;
                timeOffset += timeStep;
            }
            lineRenderer.SetPositions(points);
        }
    }
}
