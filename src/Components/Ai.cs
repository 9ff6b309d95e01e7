/*
 * Holds a character's AI state machine as an ECS component: the current state with a step counter
 * inside it, a separately stored planned state, and flags for task completion, self-hits and a
 * needed None state.
 */
namespace Client.Components
{
    public struct Ai : Leopotam.Ecs.IEcsAutoReset<Ai>
    {
        public enum State
        {
            Idle       = 0,
            Attack     = 1,
            MoveToDoor = 2,
            AttackDoor = 3,
            None       = 4
        }

        public State state;
        public int   subState;
        public State thinkState;
        public bool taskComplete;
        public bool selfHit;
        
        public bool needNoneState;

        /// <summary>
        /// Entering a state restarts its step counter at zero.
        /// </summary>
        public void SetState(State state)
        {
            this.state = state;
            subState   = 0;
        }

        public void SetThinkState(State state)
        {
            thinkState = state;
        }

        public void AutoReset(ref Ai c)
        {
        }
    }
}
