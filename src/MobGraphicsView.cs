/*
 * Plays a mob's SWF animations and effect clips in response to its state machine and collision
 * events. Awake finds the MobBehaviour in a parent, subscribes handlers that OnDestroy removes,
 * and calls InitDefinition. InitDefinition loads the graphics definition and sets m_isInit, and
 * the state and far-to-near handlers do nothing until that flag is set. OnDisable clears the flag,
 * and it stays cleared until InitDefinition runs again. FixedUpdate mirrors the mob's scoring
 * flags into warm and hot overlay clips, spins the view during bounce and piñata spawn, and
 * switches to the attack animation when the move state's hit-contact condition changes.
 */
using UnityEngine;
using pumpkin.swf;
using pumpkin.display;

public class MobGraphicsView : SWFAnimatedView 
{
    /// <summary>
    /// Overwritten from the mob definition at the end of InitDefinition. The 0.85 applies only to a
    /// clip created before that.
    /// </summary>
    float m_warmClipScale = 0.85f;

    MobBehaviour m_mob;
    MobGraphicsDefinition m_graphicsDefinition;

    /// <summary>
    /// Last values read from m_mob.Scoring. They are compared each FixedUpdate so overlays change
    /// only when a flag flips.
    /// </summary>
    bool m_warm;
    bool m_hot;
    MovieClip m_hotClip;
    MovieClip m_warmClip;

    bool m_pinataSpawn;
    /// <summary>
    /// Previous hit-contact condition, kept so the attack or move animation plays only when the
    /// condition flips.
    /// </summary>
    bool m_previousHitContactActive;

    /// <summary>
    /// Degrees per FixedUpdate, drawn in each InitDefinition. With int arguments, Random.Range
    /// returns an integer from -20 to 19.
    /// </summary>
    float m_bounceRotationSpeed;
    bool m_isInit;

    public void OnDisable()
    {
        m_isInit = false;
    }

    public override void Awake()
    {
        base.Awake();

        m_mob = GetComponentInParent<MobBehaviour>();
        
        m_mob.StateManager.StateChanged += OnStateChanged;
        m_mob.FarToNearTransition += OnFarToNearTransition;
        // Stun and kill contacts share one handler, so both play the same impact animation.
        m_mob.MobCollisionWithStunContact += OnMobKillContact;
        m_mob.MobCollisionWithKillContact += OnMobKillContact;
        m_mob.BounceHit += OnBounceHit;
        
        InitDefinition();
    }

    public void InitDefinition()
    {
        if( m_mob == null )
            return;

        // Clears any spin left over from a previous bounce or piñata spawn.
        transform.rotation = Quaternion.identity;

        m_graphicsDefinition = m_mob.Definition.GraphicsDefinition;
        m_bounceRotationSpeed = Random.Range(-20,20);
        m_pinataSpawn = false;

        if (m_mob.GetState() == MobState.Move )
        {
            PlayAnim(m_graphicsDefinition.MoveFar);
        }

        // Set before calling OnStateChanged so that call is not skipped and shows the clip for the
        // mob's current state.
        m_isInit = true;

        OnStateChanged();

        m_MCBehaviour.Awake();

        m_warmClipScale = m_mob.Definition.WarmFeedbackScale;
    }
                
    void OnStateChanged()
    {
        if( !m_isInit )
            return;

        switch(m_mob.GetState())
        {
            case MobState.Move :
                // A mob that reaches Move after a piñata spawn runs the far-to-near handler once.
                // The flag is then cleared so later Move entries skip it.
                if( m_pinataSpawn )
                {
                    OnFarToNearTransition();
                    m_pinataSpawn = false;
                }
                break;
            case MobState.Smash :
                PlayAnim(m_graphicsDefinition.Smash);
                break;
            case MobState.Bounce :
                PlayAnim(m_graphicsDefinition.Bounce,1f,false, true);
                // Bounce drops the hot overlay immediately rather than waiting for
                // ManageWarmClips.
                if( m_hotClip != null )
                {
                    m_MCBehaviour.stage.removeChild(m_hotClip);
                    m_hotClip = null;
                }
                break;
            case MobState.PinataSpawn :
                PlayAnim(m_graphicsDefinition.Bounce);
                m_pinataSpawn = true;
                break;
            case MobState.Explode :
                break;
            case MobState.Dead :
                break;
            case MobState.HitContact :
                break;
            case MobState.HitStop :
                PlayTransitionAnim(m_graphicsDefinition.Hit, m_graphicsDefinition.MoveNear, 1f, true, true);
                break;
            case MobState.GameOver :
                OnGameOver();
                break;
            default : break;
        }   
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
        
        ManageWarmClips();

        if( m_mob.IsInState( MobState.Bounce ) )
        {
            OnBounce();
        }

        if( m_mob.IsInState( MobState.PinataSpawn ) )
        {
            OnPinataSpawn();
        }

        // Hit-contact checks run only for a moving mob whose definition allows hit contact with a
        // nonzero duration. OnFarToNearTransition requires the reverse of both conditions.
        if( m_mob.IsInState( MobState.Move ) && m_mob.Definition.HitContactDuration != 0 && m_mob.Definition.AllowHitContact )
        {
            bool hitContactCondition   = m_mob.MobStateManager.MoveState.IsHitContactDurationCondition();
            
            if( hitContactCondition != m_previousHitContactActive )
            {
                OnHitContactActivation( hitContactCondition );
            }
            // Stored even when unchanged, so the next frame compares against this frame's value.
            m_previousHitContactActive = hitContactCondition;
        }
    }

    void OnHitContactActivation(bool active)
    {
        if( active )
        {
            AudioController.Play("Arakne_Elec");
            PlayAnim(m_graphicsDefinition.Attack, 1f, false, false);
        }
        else
        {
            PlayAnim(m_graphicsDefinition.MoveFar, 1f, false, false);
        }
    }

    void OnMobKillContact()
    {
        PlayTransitionAnim(m_graphicsDefinition.Impact, m_graphicsDefinition.MoveNear, 1f, true, true);
    }

    void ManageWarmClips()
    {
        if( m_hot != m_mob.Scoring.HotKill )
        {
            m_hot = m_mob.Scoring.HotKill;
            OnHotChange();
        }

        if( m_warm != m_mob.Scoring.Warm )
        {
            m_warm = m_mob.Scoring.Warm;
            OnWarmChange();
        }

        // Overlays exist only in Move, and any other state removes them. Since m_warm and m_hot
        // are left as they were, the overlays are not recreated until the flag flips again.
        if( m_warmClip != null && m_mob.GetState() != MobState.Move)
        {
            m_MCBehaviour.stage.removeChild(m_warmClip);
            m_warmClip = null;
        }

        if( m_hotClip != null && m_mob.GetState() != MobState.Move)
        {
            m_MCBehaviour.stage.removeChild(m_hotClip);
            m_hotClip = null;
        }
    }

    void OnBounce()
    {
        if( m_graphicsDefinition.RandomBounceRotation )
        {
            // Spins only when the graphics definition asks for it, while piñata spawn always
            // spins.
            transform.Rotate(0,0,m_bounceRotationSpeed);
        }
    }
    
    void OnPinataSpawn()
    {
        transform.Rotate(0,0,m_bounceRotationSpeed);
    }

    void OnFarToNearTransition ()
    {
        if( !m_isInit )
            return;

        if( m_mob.GetState() == MobState.Move && m_mob.Definition.HitContactDuration == 0f && m_mob.Definition.AllowHitContact == false)
        {
            PlayTransitionAnim(m_graphicsDefinition.FarNearTransition, m_graphicsDefinition.MoveNear, 1f, true, true);
            // Eases rotation back to zero over 0.8 seconds with an elastic curve, undoing spin
            // from an earlier bounce or spawn.
            iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero, "time",0.8f, "easeType", iTween.EaseType.easeOutElastic));
        }
    }

    void OnHotChange()
    {
        if(m_hot)
        {
            // Hot replaces warm: the warm clip is removed before the hot bubble is added.
            if( m_warmClip != null )
            {
                m_MCBehaviour.stage.removeChild(m_warmClip);
                m_warmClip = null;
            }

            m_hotClip = new MovieClip("Art/FXs/FX.swf:Bulle_Charge");
            m_MCBehaviour.stage.addChild(m_hotClip);
            m_hotClip.looping = false;
            m_hotClip.scaleX = m_warmClipScale;
            m_hotClip.scaleY = m_warmClipScale;

        }
        else if(m_hotClip != null)
        {
            m_MCBehaviour.stage.removeChild(m_hotClip);
            m_hotClip = null;
        }
    }

    void OnWarmChange()
    {
        if(m_warm)
        {
            m_warmClip = new MovieClip("Art/FXs/FX.swf:WarmFX");
            m_MCBehaviour.stage.addChild(m_warmClip);
            m_warmClip.looping = false;
            m_warmClip.scaleX = m_warmClipScale;
            m_warmClip.scaleY = m_warmClipScale;
        }
        else if(m_warmClip != null)
        {
            m_MCBehaviour.stage.removeChild(m_warmClip);
            m_warmClip = null;
        }
    }

    void OnGameOver()
    {
        // The game-over bubble appears only when a hot bubble was showing, and it takes that
        // bubble's place. It is held only in a local variable, not in a field.
        if( m_hotClip != null )
        {
            m_MCBehaviour.stage.removeChild(m_hotClip);

            var gameOverClip = new MovieClip("Art/FXs/FX.swf:Bulle_GameOver");
            m_MCBehaviour.stage.addChild(gameOverClip);
            gameOverClip.looping = false;
            gameOverClip.scaleX = m_warmClipScale;
            gameOverClip.scaleY = m_warmClipScale;

            PlayTransitionAnim(m_graphicsDefinition.MoveNear, m_graphicsDefinition.GameOver);

        }
    }

    void OnBounceHit()
    {
        PlayTransitionAnim(m_graphicsDefinition.Impact, m_graphicsDefinition.Bounce);
    }

    void OnDestroy()
    {
        // Removes the same five handlers Awake added. It relies on m_mob, which Awake set.
        m_mob.StateManager.StateChanged -= OnStateChanged;
        m_mob.FarToNearTransition -= OnFarToNearTransition;
        m_mob.MobCollisionWithStunContact -= OnMobKillContact;
        m_mob.MobCollisionWithKillContact -= OnMobKillContact;
        m_mob.BounceHit -= OnBounceHit;
    }
}
