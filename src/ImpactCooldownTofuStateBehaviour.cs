using UnityEngine;

public class ImpactCooldownTofuStateBehaviour : TofuStateBehaviour {

    float m_stateTimer;
    float m_stateDuration = 0.25f;

    public ImpactCooldownTofuStateBehaviour(TofuBehaviour tofu, StateManager stateManager) : base(tofu, stateManager){}

    protected override void Enter()
    {
        m_stateTimer = m_stateDuration;
        
        if( rigidbody2D == null )
            return;

        BounceVelocityY();
    }

    /// <summary>
    /// Sets upward speed from the travel angle: straight down (-90) gives 21, a level or rising
    /// path gives 21, -45 gives 6.
    /// </summary>
    void BounceVelocityY()
    {
        var angle = MathExtensions.Vector2ToAngle( rigidbody2D.velocity );
        var value = angle < 0 ? (Mathf.Abs(90 - Mathf.Abs(angle)))/90 : 1;

        var bounceY = 30 * ( value - 0.3f );

        rigidbody2D.velocity = rigidbody2D.velocity.SetY(bounceY);
    }

    protected override void EventsHookUp()
    {
        m_tofu.GroundChanged += OnGroundChanged;
    }

    protected override void EventsHookOff()
    {
        m_tofu.GroundChanged -= OnGroundChanged;
    }

    void OnGroundChanged()
    {
        m_tofu.SetGroundStateIfOnGround();
    }

    protected override void Update ()
    {
        // Adds one unit of downward speed per step, then damps both axes by 10%.
        rigidbody2D.velocity = rigidbody2D.velocity.SetY( rigidbody2D.velocity.y - 1);        
        rigidbody2D.velocity *= 0.9f;
        m_tofu.Bounce( false, false );

        // Landing ends the cooldown early, before the 0.25 s timer runs out.
        if( m_tofu.SetGroundStateIfOnGround() )
            return;

        m_stateTimer -= Time.deltaTime;

        if( m_stateTimer <= 0 )
        {
            ChangeState ( TofuState.Floating );
        }
    }

    protected override void Exit ()
    {
    }
}
