/*
 * Win component with a step counter, a time value and a reward amount.
 */
namespace Client.Components
{
    public struct GameWin: Leopotam.Ecs.IEcsAutoReset<GameWin>
    {
        public int            state;
        public float          time;
        public int            reward;

        public void AutoReset(ref GameWin c)
        {
        }
    }
}
