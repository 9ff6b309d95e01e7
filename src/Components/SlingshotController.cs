/*
 * Two slingshot control components, A and B, with the same layout. Each has an idle or stretched
 * state, a step counter, a time in state, a flag asking for state setup and the full-depth flag.
 * As distinct types, each can be stored and filtered on its own.
 */
using UnityEngine;

namespace Client.Components
{
    public struct SlingshotControllA : Leopotam.Ecs.IEcsAutoReset<SlingshotControllA>
    {
        public enum State
        {
            Idle = 0,
            Stretched = 1,
        }

        public State state;
        public int   subState;
        public float stateTime;
        public bool needStateInit;
        /// <summary>
        /// The projectile is pulled to the slingshot's full depth.
        /// </summary>
        public bool PlusLimitExceeded;
        
        /// <summary>
        /// Entering a state zeroes subState only; stateTime, needStateInit and PlusLimitExceeded
        /// stay as they were.
        /// </summary>
        public void SetState(State state)
        {
            this.state = state;
            subState   = 0;
        }

        public void AutoReset(ref SlingshotControllA c)
        {
          
        }
    }
    
    public struct SlingshotControllB : Leopotam.Ecs.IEcsAutoReset<SlingshotControllB>
    {
        public enum State
        {
            Idle = 0,
            Stretched = 1,
        }

        public State state;
        public int   subState;
        public float stateTime;
        public bool needStateInit;
        /// <summary>
        /// The projectile is pulled to the slingshot's full depth.
        /// </summary>
        public bool PlusLimitExceeded;
        
        /// <summary>
        /// As in A, entering a state zeroes subState and leaves the timing and flag fields
        /// unchanged.
        /// </summary>
        public void SetState(State state)
        {
            this.state = state;
            subState   = 0;
        }

        public void AutoReset(ref SlingshotControllB c)
        {
          
        }
    }
}
