/*
 * Launches a tofu released from a bonus tofu upward. Entry sets its vertical speed to 10, each
 * update applies 1.5 times the default gravity, and after half a second it switches to Floating.
 */
using UnityEngine;

public class SpawnFromBonusTofuStateBehaviour : TofuStateBehaviour {

    public SpawnFromBonusTofuStateBehaviour(TofuBehaviour tofu, StateManager stateManager) : base(tofu, stateManager){}

    protected override void Enter()
    {
        rigidbody2D.velocity = rigidbody2D.velocity.SetY(10f);
    }

    protected override void EventsHookUp()
    {
    }

    protected override void EventsHookOff()
    {
    }

    protected override void Update ()
    {        
        m_tofu.SetGravity(m_tofu.Definition.GravityDefault * 1.5f);

        if( GetStateTime() > 0.5f )
        {
            m_tofu.ChangeState( TofuState.Floating );
        }
    }

    protected override void Exit ()
    {
    }
}
