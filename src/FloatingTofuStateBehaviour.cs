/*
 * Eases a tofu's fall toward the ground. Each update damps fall speed past a limit and damps
 * horizontal drift. Once the drift has died down, it adds a sine wobble whose frequency and
 * amplitude are drawn at random on entry. Every update also calls SetGroundStateIfOnGround to hand
 * over to the ground state.
 */
using UnityEngine;

public class FloatingTofuStateBehaviour : TofuStateBehaviour 
{
    public FloatingTofuStateBehaviour(TofuBehaviour tofu, StateManager stateManager) : base(tofu, stateManager){}

    bool m_isStable;
    float m_sinFreq;
    float m_sinAmp;

    protected override void Enter()
    {
        m_isStable = false;
        m_sinFreq = Random.Range(8f,12f);
        m_sinAmp = Random.Range(0.15f,0.3f);
    }

    protected override void EventsHookUp()
    {
    }

    protected override void EventsHookOff()
    {
    }

    protected override void Update()
    {
        // Any downward speed beyond this limit loses 40% per update, so -10 becomes -6. The limit
        // tightens to -0.3 near the ground, which eases the fall over several updates instead of
        // clamping it.
        float airResistanceVelocityMax = -5;

        bool nearGrounded = m_tofu.DetectedNearGround(); 
        if (nearGrounded)
        {
            airResistanceVelocityMax = -0.3f;
        }
        
        if ( rigidbody2D.velocity.y < airResistanceVelocityMax )
        {
            rigidbody2D.velocity = rigidbody2D.velocity.SetY( rigidbody2D.velocity.y * 0.6f );
        }

        float xVelAbs = Mathf.Abs( rigidbody2D.velocity.x );
        if( xVelAbs > 0.1f )
        {
            rigidbody2D.velocity = rigidbody2D.velocity.SetX ( rigidbody2D.velocity.x * 0.85f );
        }

        // This flag latches: once horizontal speed drops under 0.75 it stays true until the next
        // Enter, so the wobble keeps running even if the sine pushes the speed back up.
        if ( xVelAbs < 0.75f )
        {
            m_isStable = true;
        }

        if( !nearGrounded && m_isStable )
        {   
            // The wobble is added to velocity, not position, and it is skipped near the ground so
            // the tofu settles without swaying.
            rigidbody2D.velocity = rigidbody2D.velocity.SetX ( rigidbody2D.velocity.x + ( m_sinAmp * Mathf.Sin ( GetStateTime() * m_sinFreq ) ) );
        }

        m_tofu.Bounce( false, false );
        m_tofu.SetGroundStateIfOnGround();
    }

    protected override void Exit ()
    {
    }
}
