/*
 * Runs a tofu standing on the ground through the Idle, Walk, Sprint and Charge sub-states. On
 * entry the tofu walks back from a wall margin, or away from the nearest tofu if it is closer than
 * one unit, and one update then runs immediately. Each update pins the tofu to ground height with
 * no vertical speed, then dispatches on GroundState. Walk targets come through OnWalkTo, either
 * from the group manager's WalkTo event or from entry. Outside callers use SprintTo to run to a
 * spot, which ends in Charge, and Attack(Vector2) to have a charged tofu launched into the Attack
 * state.
 */
using UnityEngine;

public class GroundTofuStateBehaviour : TofuStateBehaviour 
{
    public GroundTofuStateBehaviour(TofuBehaviour tofu, StateManager stateManager) : base(tofu, stateManager){}

    TofuGroundState m_groundState;

    /// <summary>
    /// Shared by Idle, Walk and Sprint. Idle treats Vector3.zero as "no target" and replaces it
    /// with a random nearby spot.
    /// </summary>
    Vector3 m_targetPosition;
    double m_idleTime;
    float m_walkSpeed;

    /// <summary>
    /// Set only by Attack(Vector2) and cleared by both OnWalkTo and SprintTo, so an attack request
    /// takes effect only if it comes after the sprint order.
    /// </summary>
    bool m_mustAttack;
    Vector2 m_attackDir;

    public TofuGroundState GroundState
    {
        get
        {
            return m_groundState;
        }
        set
        {
            m_groundState = value;
        }
    }

    public float WalkSpeed
    {
        get
        {
            return m_walkSpeed;
        }
        set
        {
            m_walkSpeed = value;
        }
    }

    protected override void Enter ()
    {
        int wallDir = 0;
        
        // Both margin checks run. If both were true, the right-wall check wins and wallDir ends at
        // -1. A value of 1 means move right.
        if( CollisionHelper.OutOfLeftWallMargin( m_tofu.GetPositionX() ) )
        {
            wallDir = 1;
        }
        
        if( CollisionHelper.OutOfRightWallMargin( m_tofu.GetPositionX() ))
        {
            wallDir = -1;
        }

        if( wallDir != 0 )
        {
            GroundState = TofuGroundState.Idle;

            float newTargetPosition = 0;
            if( wallDir == 1 )
            {
                // The target sits inside the margin, plus up to 0.75 more, on the side away from
                // the wall that was crossed.
                newTargetPosition = CollisionHelper.LeftWallX + CollisionHelper.WallMargin + Random.Range(0f,0.75f);
            }
            else
            {
                newTargetPosition = CollisionHelper.RightWallX - CollisionHelper.WallMargin - Random.Range(0f,0.75f);
            }

            OnWalkTo( newTargetPosition );
        }
        else if( GroundState != TofuGroundState.Walk )
        {
            GroundState = TofuGroundState.Idle;
            
            float minDist = float.PositiveInfinity;
            // If no other tofu exists, minDist stays infinite and no walk starts, so this default
            // direction is never used.
            wallDir = 1;

            for( int 
                i = 0, count = TofuGroupManager.Instance.TofuList.Count;
                i < count;
                i++ )
            {
                if( TofuGroupManager.Instance.TofuList[i] == m_tofu )
                    continue;

                var dirSign = m_tofu.GetPositionX() - TofuGroupManager.Instance.TofuList[ i ].GetPositionX();
                var dist = Mathf.Abs(dirSign);

                if( dist < minDist )
                {
                    minDist = dist;
                    // Points away from the nearest tofu. A tofu at exactly the same x gives
                    // Mathf.Sign(0), which is 1, so it moves right.
                    wallDir = Mathf.Sign( dirSign ) > 0 ? 1 : -1 ;
                }
            }

            if( minDist < 1 )
            {
                // Walks to about one unit clear. For example, a neighbour 0.4 to the left gives
                // wallDir 1 and a target of x + 0.6 plus up to 0.5, before OnWalkTo adds its own
                // random offset.
                OnWalkTo( m_tofu.GetPositionX() + ( ( 1 - minDist + Random.Range(0f, 0.5f) ) * wallDir ) );
            }
        }

        // Runs one update at once so the tofu is pinned to ground height and its sub-state starts
        // on the entry frame.
        Update();
    }

    protected override void EventsHookUp()
    {
        TofuGroupManager.Instance.WalkTo += OnWalkTo;
    }

    protected override void EventsHookOff()
    {
        TofuGroupManager.Instance.WalkTo -= OnWalkTo;
    }

    protected override void Update(){

        m_tofu.SetGravity(0);        
        // Every ground sub-state therefore sees y fixed at TofuGroundY and no vertical speed.
        rigidbody2D.velocity = rigidbody2D.velocity.SetY( 0f );
        transform.position = transform.position.SetY( CollisionHelper.TofuGroundY );

        switch ( GroundState )
        {
            case TofuGroundState.Idle :
                UpdateGroundStateIdle();
                break;
            
            case TofuGroundState.Walk :
                UpdateGroundStateWalk();
                break;

            case TofuGroundState.Sprint :
                UpdateGroundStateSprint();
                break;

            case TofuGroundState.Charge :
                UpdateGroundStateCharge();
                break;
        }
    }

    void UpdateGroundStateIdle()
    {
        if ( m_targetPosition == Vector3.zero )
        {
            m_targetPosition = GetRandomIdlePosition();
        }

        // Leftover horizontal speed decays by 25% per update while idle.
        rigidbody2D.velocity = rigidbody2D.velocity.SetX( rigidbody2D.velocity.x * 0.75f );
        
        transform.position = transform.position.SetX( Mathf.Clamp ( transform.position.x, CollisionHelper.LeftWallX, CollisionHelper.RightWallX ) );
    }

    Vector3 GetRandomIdlePosition()
    {
        return GetRandomIdlePosition(m_tofu.transform.position.x);
    }

    Vector3 GetRandomIdlePosition(float x)
    {
        var targetPosition = new Vector3(x, CollisionHelper.TofuGroundY);
        
        // Offset is drawn evenly from a window centred on x, then clamped between the walls.
        targetPosition += Random.Range( -m_definition.IdlePositionRandomWindow, m_definition.IdlePositionRandomWindow ) * Vector3.right;

        targetPosition.x = Mathf.Clamp( targetPosition.x, CollisionHelper.LeftWallX, CollisionHelper.RightWallX );

        return targetPosition;
    }

    void UpdateGroundStateWalk()
    {
        rigidbody2D.velocity = Vector2.zero;
        
        // Covers the walk speed's share of the remaining distance each step, so walking slows
        // near the target and ends within 0.05.
        transform.position = Vector3.Lerp(transform.position, m_targetPosition, WalkSpeed);

        if( Vector3.Distance(transform.position, m_targetPosition) < 0.05f )
        {
            GroundState = TofuGroundState.Idle;
        }
    }

    void UpdateGroundStateSprint()
    {
        // Moves at a fixed SprintSpeed per update, unlike Walk's fractional step. Coming within
        // 0.05 switches to Charge, which waits for an attack request.
        transform.position = Vector3.MoveTowards(transform.position, m_targetPosition, m_definition.SprintSpeed);

        if( Vector3.Distance(transform.position, m_targetPosition) < 0.05f )
        {
            GroundState = TofuGroundState.Charge;            
        } 
    }

    void UpdateGroundStateCharge()
    {
        if( m_mustAttack )
        {
            Attack();
        }
    }

    void Attack()
    {
        // If either the direction or the throw force is zero, the product is zero and the
        // direction falls back to straight up.
        if( m_attackDir * m_definition.ThrowForce == Vector2.zero)
        {
            m_attackDir = Vector2.up;
        }

        // The ground sub-state is reset to Idle before leaving, so the next ground entry does not
        // resume Charge. The force is added after the state change.
        GroundState = TofuGroundState.Idle;
        m_tofu.ChangeState( TofuState.Attack );        
        rigidbody2D.AddForce( m_attackDir * m_definition.ThrowForce);    
    }

    public void OnWalkTo( float x )
    {        
        // Sprint and Charge ignore walk orders, so group walks cannot interrupt an attack run.
        if( GroundState == TofuGroundState.Charge || GroundState == TofuGroundState.Sprint )
            return;

        m_targetPosition = GetRandomTargetPosition(x);

        m_mustAttack = false;

        // A walk already under way keeps its speed and only takes the new target. A fresh walk
        // draws a speed between HurryWalkSpeedMin and HurryWalkSpeedMax.
        if( GroundState != TofuGroundState.Walk )
        {
            WalkSpeed = Random.Range(m_definition.HurryWalkSpeedMin, m_definition.HurryWalkSpeedMax);
            GroundState = TofuGroundState.Walk;
        }
    }

    Vector3 GetRandomTargetPosition(float x)
    {
        var walkTarget = new Vector3(x, CollisionHelper.TofuGroundY);
        
        walkTarget += Random.Range( -m_definition.TargetPositionRandomWindow, m_definition.TargetPositionRandomWindow ) * Vector3.right;
        walkTarget.x = Mathf.Clamp( walkTarget.x, CollisionHelper.LeftWallX, CollisionHelper.RightWallX );
        
        return walkTarget;
    }

    public void SprintTo( float x )
    {
        // Unlike walk targets, the sprint target gets no random offset and no wall clamp.
        m_targetPosition = new Vector3(x, CollisionHelper.TofuGroundY);
        GroundState = TofuGroundState.Sprint;
        m_mustAttack = false;
    }

    public void Attack( Vector2 dir )
    {
        m_attackDir = dir;
        m_mustAttack = true;
    }

    protected override void Exit ()
    {
    }
}
