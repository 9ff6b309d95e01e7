using UnityEngine;

namespace Client
{
    public static class MyMathf
    {
        /// <summary>
        /// From a at t = 0 to b at t = 1; t is held to that range.
        /// </summary>
        public static float Lerp(float a, float b, float t)
        {
            return Mathf.Lerp(a, b, t);
        }

        /// <summary>
        /// True with the given chance, held to 0..1: 0 never, 1 always.
        /// </summary>
        public static bool RandomChanceLimit(float chance)
        {
            return Random.value < Mathf.Clamp01(chance);
        }
    }
}
