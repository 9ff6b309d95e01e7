/*
 * Component struct holding a remote-attack AI's state (Init, Idle or Attack) plus an isStateInit
 * flag.
 */
namespace Client.Components
{
    public struct AiRemouteAttack
    {
        public enum State
        {
            Init,
            Idle,
            Attack,
        }
        
        public State state;
        public bool isStateInit;
    }
}
