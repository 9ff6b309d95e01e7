/*
 * Top-level game component with a state from lobby through game to fail, a step counter and state
 * time. It also holds entities for the upgrade popup, slingshot, its queue, enemy waves and
 * progress bar, plus a start time and the showGame flag.
 */
using Leopotam.Ecs;

namespace Client.Components
{
    public struct Game : Leopotam.Ecs.IEcsAutoReset<Game>
    {
        public enum State
        {
            Lobby = 0,
            Game  = 1,
            Fail  = 2,
            None  = 3
        }

        public State state;
        public int   subState;
        public float stateTime;
        public EcsEntity upgradePopupEntity;
        public EcsEntity slingshotEntity;
        public EcsEntity slingshotQueueEntity;
        
        public EcsEntity enemyWavesEntity;
        public EcsEntity progressBarEntity;
        public float startTime;
        /// <summary>
        /// The lobby may start the intro on the init button.
        /// </summary>
        public bool showGame;
        
        public bool IsState(State state)
        {
            return this.state == state;
        }

        /// <summary>
        /// Unlike Ai.SetState, this leaves subState as it is, so the step counter carries over into
        /// the new state unless it is reset elsewhere.
        /// </summary>
        public void SetState(State state)
        {
            this.state = state;
        }

        public void AutoReset(ref Game c)
        {
        }
    }
}
