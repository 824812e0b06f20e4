/*
 * Drives a mob's normal descent toward the ground. It computes per-mob speeds at init from the
 * definition, the difficulty timeline and random jitter. Each frame it tracks three height
 * thresholds (near, warm and hot), adjusts the velocity, and optionally applies a cosine sway.
 * Once the mob is inside the play area, it starts bouncing and periodically spawns child mobs in
 * the PinataSpawn state. Touching the ground ends the game.
 */
using UnityEngine;

public class MoveMobStateBehaviour : HitMobStateBehaviour
{
    /// <summary>
    /// Vertical speed that a warm mob is slowed toward; negative means downward.
    /// </summary>
    private const float m_warmSpeed = -1.0f;
    
    private float m_velocityFar;
    private float m_velocityNear;
    private float m_nearHeight;
    /// <summary>
    /// Reference velocity kept by Mathf.SmoothDamp between frames; Enter resets it to 0.
    /// </summary>
    private float m_currentVel;
    private float m_warmTime;
    /// <summary>
    /// Seconds a mob must stay warm before it becomes hot.
    /// </summary>
    private float m_warmLength = 0.5f;
    private float m_transitionSpeed;

    //Sinus
    private float m_sinusIncr;
    private bool m_sinusMove;
    private bool m_sinusGoofy;
    private float m_sinusAmp;
    private float m_sinusFreq;

    /// <summary>
    /// True while the mob is at or below the near height; only SetNear updates it.
    /// </summary>
    public bool m_near;

    public MoveMobStateBehaviour(MobBehaviour mob, StateManager stateManager) : base(mob, stateManager) { }

    protected override void InitState()
    {
        base.InitState();
        var difficultyAdd    = WaveManager.Instance.Timeline.DifficultySpeedIncrement;
        var difficultyFactor = WaveManager.Instance.Timeline.DifficultySpeedFactor * WaveManager.Instance.CurrentWave.WaveSpeed;
        // With the negative defaults, subtracting difficultyAdd makes the fall faster. For
        // example, VelocityFar -5 × factor 1.2 gives -6, plus jitter in [-0.5, 0.5], minus an
        // increment of 0.5, which lands between -7 and -6.
        m_velocityFar        = m_mob.Definition.MoveMobStateSettings.VelocityFar * difficultyFactor + RandomWindow(m_mob.Definition.MoveMobStateSettings.VelocityFarRandomRange) - difficultyAdd;
        m_velocityNear       = m_mob.Definition.MoveMobStateSettings.VelocityNear * difficultyFactor + RandomWindow(m_mob.Definition.MoveMobStateSettings.VelocityNearRandomRange) - difficultyAdd;
        // The near threshold is jittered per mob, so mobs do not all slow down at the same height.
        m_nearHeight         = m_mob.Definition.MoveMobStateSettings.NearHeight + RandomWindow(m_mob.Definition.MoveMobStateSettings.NearHeightRandomRange);
        m_transitionSpeed    = m_mob.Definition.MoveMobStateSettings.VelocityFarFactor;
        m_sinusMove          = m_mob.Definition.MoveMobStateSettings.SinusMove;
        m_sinusGoofy         = m_mob.Definition.MoveMobStateSettings.SinusGoofy;
        m_sinusAmp           = m_mob.Definition.MoveMobStateSettings.SinusAmp;
        m_sinusFreq          = m_mob.Definition.MoveMobStateSettings.SinusFreq;
        m_sinusIncr          = 0f;
        m_near               = false;
        // Cleared here so a reused mob must re-enter the play area before it bounces or spawns
        // again.
        m_hasEntered = false;
    }

    public float WarmSpeed
    {
        get { return m_warmSpeed; }
    }

    protected override void EventsHookUp()
    {
        base.EventsHookUp();
        m_mob.GroundCollision += OnGroundCollision;
    }

    protected override void EventsHookOff()
    {
        base.EventsHookOff();
        m_mob.GroundCollision -= OnGroundCollision;
    }

    /// <summary>
    /// Subscribed only while this state is hooked up, so ground contact ends the game only during
    /// normal movement.
    /// </summary>
    private void OnGroundCollision()
    {
        m_mob.GameOver();
    }

    /// <summary>
    /// Returns a symmetric offset; a range of 0 always gives 0.
    /// </summary>
    private float RandomWindow(float rand)
    {
        return Random.Range(-rand, rand);
    }

    protected override void Enter()
    {
        base.Enter();
        // Starts each entry at full far speed and clears the hot/warm flags. The setters below
        // then re-derive state from the current height.
        rigidbody2D.velocity = rigidbody2D.velocity.SetY(m_velocityFar);
        m_currentVel         = 0;
        m_mob.Scoring.HotKill = false;
        m_mob.Scoring.Warm   = false;      

        // SetNear runs before SetVelocity so m_near is current. Passing false makes SetVelocity
        // snap to the target speeds instead of easing.
        SetNear();
        SetWarm();
        SetHot();
        SetVelocity(false);
    }

    protected override void Update()
    {
        // SetHasEntered must run before MobSpawnerUpdate and Bounce, which both wait for it.
        SetHasEntered();
        MobSpawnerUpdate();
        SetNear();
        SetWarm();
        SetHot();
        SetVelocity();
        if (m_sinusMove)
        {
            SinusMove();
        }
        Bounce();
    }
    
    private void Bounce()
    {
        // Bouncing waits until the mob is inside the area, so it can fly in from outside without
        // being reflected at the edge.
        if (m_hasEntered)
        {
            m_mob.Bounce();
        }
    }
    
    private bool m_hasEntered;
    private void SetHasEntered()
    {
        if (m_hasEntered)
        {
            return;
        }
        if (!CollisionHelper.InsideGameArea(transform.position))
        {
            return;
        }
        m_hasEntered                              = true;
        // Schedules the first spawn MobSpawnerInitialDelay seconds after entry; later spawns use
        // the cooldown.
        m_mobSpawnerTime = Time.time + m_mob.Definition.MobSpawnerInitialDelay;
    }
                          
    private float m_mobSpawnerTime;
    private void MobSpawnerUpdate()
    {
        if (!m_hasEntered)
        {
            return;
        }
        if (m_mob.Definition.MobSpawnerDefinitions.Count == 0)
        {
            return;
        }
        if (Time.time < m_mobSpawnerTime)
        {
            return;
        }
        m_mobSpawnerTime = Time.time + m_mob.Definition.MobSpawnerCooldown;
        // A definition is picked at random each time. Random.Range with int arguments excludes the
        // upper bound, so the index is always valid.
        MobSpawn(m_mob.Definition.MobSpawnerDefinitions[Random.Range(0, m_mob.Definition.MobSpawnerDefinitions.Count)]);
    }
    
    private void MobSpawn(MobSpawnerDefinition mobSpawnerDefinition)
    {
        if (mobSpawnerDefinition.Objects.Count == 0)
        {
            return;
        }
        var spawnAngle   = mobSpawnerDefinition.AngleMin;
        var spawnIncrement = 0f;
        // One object gets a random angle in the range. Several are spread evenly from AngleMin to
        // AngleMax. For example, 3 objects over 30 to 90 degrees give steps of 30, so 30, 60 and
        // 90. The single-object branch also avoids dividing by Count - 1 = 0.
        if (mobSpawnerDefinition.Objects.Count == 1)
        {
            spawnAngle = Random.Range(mobSpawnerDefinition.AngleMin, mobSpawnerDefinition.AngleMax);
        }
        else
        {
            spawnIncrement = (mobSpawnerDefinition.AngleMax - mobSpawnerDefinition.AngleMin) / (mobSpawnerDefinition.Objects.Count - 1);
        }
        var mobCount     = mobSpawnerDefinition.Objects.Count;
        for (var i = 0; i < mobCount; i++)
        {
            var spawnedObject = MobPoolManager.Instance.SpawnMob(mobSpawnerDefinition.Objects[i], transform.position);
            var spawnedMob = spawnedObject.GetMob();
            // The pinata parameters are set before ChangeState because
            // PinataSpawnMobStateBehaviour.Enter reads them to launch the child.
            spawnedMob.DefaultState = MobState.PinataSpawn;
            spawnedMob.MobStateManager.PinataSpawnState.PinataAngle = spawnAngle;
            spawnedMob.MobStateManager.PinataSpawnState.PinataFriction = mobSpawnerDefinition.Friction;
            spawnedMob.MobStateManager.PinataSpawnState.PinataSpeed = Random.Range(mobSpawnerDefinition.SpeedMin, mobSpawnerDefinition.SpeedMax);
            spawnedMob.MobStateManager.PinataSpawnState.PinataDuration = mobSpawnerDefinition.Duration;
            spawnedMob.ChangeState(spawnedMob.DefaultState);
            spawnAngle += spawnIncrement;
        }
    }

    
    private bool IsBelowNearThreshold()
    {
        return (transform.position.y <= CollisionHelper.GroundY + m_nearHeight);
    }
    
    /// <summary>
    /// Fires the far-to-near event only on the downward crossing; rising back above only clears the
    /// flag.
    /// </summary>
    private void SetNear()
    {
        bool below = IsBelowNearThreshold();
        if (below != m_near)
        {
            m_near = below;
            if (below)
            {
                m_mob.SendEventFarToNearTransition();
            }
        }
    }
                         
    public bool IsBelowWarmThreshold()
    {
        return transform.position.y < CollisionHelper.GroundY + GlobalConstants.Instance.HotZoneLimit;
    }
    
    /// <summary>
    /// Records the moment the mob first drops below the hot-zone limit; SetHot measures from it.
    /// </summary>
    private void SetWarm()
    {
        bool below = IsBelowWarmThreshold();
        if (below != m_mob.Scoring.Warm)
        {
            m_mob.Scoring.Warm = below;
            if (below)
            {
                m_warmTime = Time.time;
            }
        }
    }
    
    private void SetHot()
    {
        // Once hot, the mob stays hot until Enter clears the flag, and it is added to the hot list
        // only once.
        if(m_mob.Scoring.HotKill)
        {
            return;
        }
        if (m_mob.Scoring.Warm && Time.time > m_warmTime + m_warmLength)
        {
            m_mob.Scoring.HotKill = true;
            WaveManager.Instance.AddToHotList(m_mob);
        }
    }

    private void SetVelocity(bool lerp = true)
    {
        // Without sway, horizontal speed is multiplied every frame. With the default 0.75, an x
        // velocity of 4 becomes 3, then 2.25.
        if(!m_sinusMove)
        {
            rigidbody2D.velocity = rigidbody2D.velocity.SetX(rigidbody2D.velocity.x * m_mob.Definition.MoveMobStateSettings.SpeedXFactor);
        }
        // A warm mob whose near speed is faster than -1 is eased up by 3% per frame. Mathf.Min
        // keeps it from becoming slower than -1, so -3 becomes -2.91, and so on down to -1.
        if (m_mob.Scoring.Warm && WarmSpeed > m_velocityNear)
        {
            rigidbody2D.velocity = rigidbody2D.velocity.SetY(lerp ? Mathf.Min(rigidbody2D.velocity.y * 0.97f, WarmSpeed) : WarmSpeed);
        }
        else if (m_near)
        {
            // Near, the vertical speed eases toward m_velocityNear with VelocityFarFactor as the
            // SmoothDamp smooth time. A far mob keeps the velocity set in Enter.
            rigidbody2D.velocity = rigidbody2D.velocity.SetY(lerp?Mathf.SmoothDamp(rigidbody2D.velocity.y, m_velocityNear, ref m_currentVel, m_transitionSpeed):m_velocityNear);
        }
    }

    private void SinusMove()
    {
        // The phase advances per frame, not per second. With frequency 1, one full sway cycle
        // takes about 628 frames (2π / 0.01).
        m_sinusIncr++;
        var gfac   = m_sinusGoofy ? -1 : 1;
        var newVel = Mathf.Cos(m_sinusIncr * 0.01f * m_sinusFreq) * gfac * m_sinusAmp;
        rigidbody2D.velocity = rigidbody2D.velocity.SetX( newVel);
    }
}
