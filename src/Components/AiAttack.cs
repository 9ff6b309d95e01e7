/*
 * Attack AI state for one entity: an Idle, Pursuit or Attack state plus flags; AutoReset returns
 * it to Idle with all flags cleared, while radius is not reset.
 */
using Leopotam.Ecs;
using Client.View;
using UnityEngine;

namespace Client.Components
{
    public struct AiAttack : IEcsAutoReset<AiAttack>
    {
        public State state;
        public enum State{
            Idle,
            Pursuit,
            Attack
        }
        public bool isStateInit;
        public bool isInit;
        public bool animAttackEvent;
        public bool needResetCharacter;
        public float radius;

        public void AutoReset (ref AiAttack c) {
            c.state = State.Idle;
            c.isStateInit = false;
            c.isInit = false;
            c.animAttackEvent = false;
            c.needResetCharacter = false;
        }
    }
    public static class EcsExtension{
        public static void SetState(this ref AiAttack c, AiAttack.State state){
            // Setting the same state again keeps isStateInit, so per-state setup runs once after
            // each real change, e.g. Idle to Pursuit clears it.
            if(c.state!=state)
                c.isStateInit = false;
            c.state = state;
        }
    }
}
