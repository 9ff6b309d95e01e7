/*
 * Reload component whose timer starts at the duration passed to Init.
 */
namespace Client.Components
{
    public struct SlingshotReload
    {
        public float timer;

        public void Init(float duration)
        {
            timer    = duration;
        }
    }
}
