using UnityEngine;

namespace Client
{
    public static class MyMath
    {
        /// <summary>
        /// Two values at the same progress: x runs fromFirst..toFirst and y fromSecond..toSecond as
        /// value runs 0..1.
        /// </summary>
        public static Vector2 GetValueByProgressInterpolated(float value, float fromFirst, float toFirst, float fromSecond, float toSecond)
        {
            return new Vector2(Mathf.Lerp(fromFirst, toFirst, value), Mathf.Lerp(fromSecond, toSecond, value));
        }
    }
}
