/*
 * Freezes a tofu at game over: entry stops its motion and zeroes gravity, and every update sets
 * gravity to zero again for as long as the state lasts.
 */
using UnityEngine;

public class GameOverTofuStateBehaviour : TofuStateBehaviour
{
    public GameOverTofuStateBehaviour(TofuBehaviour tofu, StateManager stateManager) : base(tofu, stateManager)
    {
    }
    
    protected override void Enter()
    {
        m_tofu.SetGravity(0);
        m_tofu.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    protected override void EventsHookUp()
    {
    }

    protected override void EventsHookOff()
    {
    }

    protected override void Update()
    {
        m_tofu.SetGravity(0);
    }

    protected override void Exit ()
    {
    }


}
