using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tofu graphic view.
/// </summary>
public class TofuGraphicView : SWFAnimatedView {

	// Private attributes :
	private TofuBehaviour	m_tofu;
	private TofuGraphicDefinition	m_graphicDefinition;
	
	// Track X pos for orientation.
	private float m_previousX			= 0.0f;
	private float m_idleSpeed;

	private AudioObject	m_flapWingsSfx;
	private bool		m_flapWingsSfxPlaying;
	
	/// <summary>
	/// Initialization method.
	/// </summary>
	public override void Awake() {
		base.Awake();

		// The parent TofuBehaviour must exist before the event subscriptions below, or Awake
		// throws.
		m_tofu					= GetComponentInParent<TofuBehaviour>();
		m_graphicDefinition 	= m_tofu.Definition.GraphicDefinition;

		// Each tofu gets its own idle playback speed, between 0.85x and 1.15x, so tofus on screen
		// don't animate in lockstep.
		m_idleSpeed				= UnityEngine.Random.Range(0.85f, 1.15f);

		// Init callbacks.
		m_tofu.StateManager.StateChanged 		+= OnStateChanged;
		m_tofu.OnElecCollision					+= OnElecCollision;
		m_tofu.OnPikesCollision					+= OnPikesCollision;
		m_tofu.OnTofuDestroy 					+= OnTofuDestroy;
		m_tofu.BounceHorizontalEvent			+= OnTofuHorizontalBounce;
	}

	/// <summary>
	/// Spawns the bounce effect at the view's position each time the tofu bounces horizontally.
	/// </summary>
	private void OnTofuHorizontalBounce() {
		CreateFXAtPosition( m_graphicDefinition.BounceFx, transform.position );
	}

	/// <summary>
	/// Anims that play once and hold (Stun on impact, GameOver) pass false. Spawning from a bonus
	/// reuses Stun but loops it.
	/// </summary>
	private void OnStateChanged() {
		switch ( m_tofu.GetState() ) {
		case TofuState.Ground : 
			transform.rotation = Quaternion.identity;
			PlayAnim( m_graphicDefinition.Idle );
			break;
		case TofuState.Attack : 
			PlayAnim(m_graphicDefinition.Attack);
			CreateFXAtPosition( m_graphicDefinition.SprintFx, transform.position - Vector3.up * 0.5f );
			break;
		case TofuState.Floating : 
			PlayAnim(m_graphicDefinition.Float);

			// Eases the tilt left over from the attack rotation back to upright over one second.
			iTween.RotateTo(gameObject, iTween.Hash(
				"rotation", Vector3.zero, 	// Amount to rotate
				"time", 1.0f, 	// Time to rotate
				"easeType", iTween.EaseType.easeOutElastic
				));
			break;
		case TofuState.ImpactCooldown :
			PlayAnim(m_graphicDefinition.Stun, 1.0f, false);
			break;
		case TofuState.GameOver :
			PlayAnim(m_graphicDefinition.GameOver, 1.0f, false);
			break;
		case TofuState.SpawnFromBonus :
			PlayAnim(m_graphicDefinition.Stun);
			break;
		default : break;
		}
	}

	/// <summary>
	/// The clip is started only when none is playing and the flag is clear. The flag keeps a clip
	/// that has not reported IsPlaying yet from being started twice; Update clears it once the clip
	/// is no longer playing.
	/// </summary>
	void PlayFlapWingsSFX(){
		if (m_flapWingsSfx != null && m_flapWingsSfx.IsPlaying())
			return;

		if(m_flapWingsSfxPlaying)
			return;

		m_flapWingsSfx = AudioController.Play("Flap_Wings");
		m_flapWingsSfxPlaying = true;
	}

	
	/// <summary>
	/// Update method.
	/// </summary>
	public override void FixedUpdate() {
		base.FixedUpdate();
		switch ( m_tofu.GetState() ) {
		case TofuState.Ground : 
			
			UpdateGroundState();
			break;
		case TofuState.Attack : 
			
			UpdateAttackState();
			break;
		case TofuState.Floating :
			PlayFlapWingsSFX();
			break;
		default : break;
		}

		// Save X pos.
		m_previousX = m_tofu.transform.GetPositionX();
	}

	public override void Update(){
		if(m_flapWingsSfx != null && m_flapWingsSfx.IsPlaying()){
			// The wing sound stops when the game is paused, or when the tofu is neither Floating
			// nor charging on the ground.
			if(Time.timeScale == 0 || (!m_tofu.IsInState(TofuState.Floating) && (!m_tofu.IsInState(TofuState.Ground) || m_tofu.TofuStateManager.GroundState.GroundState != TofuGroundState.Charge))){
				if(m_flapWingsSfxPlaying){
				m_flapWingsSfx.Stop();
				m_flapWingsSfxPlaying = false;
				}
			}
		} else {
			// The clip has ended on its own, so the next float or charge plays it again.
			m_flapWingsSfxPlaying = false;
		}
	}

	/// <summary>
	/// Elec collision callback.
	/// </summary>
	private void OnElecCollision() {
		// The trailing false arguments play the death anim once and hold it. The stop frame
		// freezes the action briefly on impact.
		PlayAnim(m_graphicDefinition.DeadElec, 1.0f, false, false);
		TimeManipulator.Instance.StartStopFrame(m_tofu.Definition.ImpactStopFrame);
		
		// The sprite's Z drops by 0.5 on death. The effect goes at 0.45 below the new sprite Z.
		transform.SetLocalPositionZ(transform.localPosition.z - 0.5f);
		CreateFXAtPosition( m_graphicDefinition.DeadElecFx, 
			new Vector3(transform.position.x, transform.position.y, transform.localPosition.z - 0.45f));
	}

	/// <summary>
	/// Pikes collision callback.
	/// </summary>
	private void OnPikesCollision() {
		PlayAnim(m_graphicDefinition.DeadPikes, 1.0f, false, false);
		TimeManipulator.Instance.StartStopFrame(m_tofu.Definition.ImpactStopFrame);
		transform.SetLocalPositionZ(transform.localPosition.z - 0.5f);
	}

	/// <summary>
	/// Tofu destroy callback.
	/// </summary>
	private void OnTofuDestroy() {
		// Both effects use Z 0.55 below the view's local Z. The feathers start 0.4 higher than the
		// explosion.
		CreateFXAtPosition( m_graphicDefinition.ExplosionFx,  new Vector3(transform.position.x, transform.position.y , transform.localPosition.z - 0.55f) );
		CreateFXAtPosition( m_graphicDefinition.FeatherFx,  new Vector3(transform.position.x, transform.position.y + 0.4f , transform.localPosition.z - 0.55f) );
	}

	/// <summary>
	/// Update tofu graphic state machine from ground state info.
	/// </summary>
	private void UpdateGroundState() {
		switch (m_tofu.TofuStateManager.GroundState.GroundState) {
		case TofuGroundState.Idle :
				if (!GameManager.Instance.GameHandler.GameIsFinished)
					PlayAnim( m_graphicDefinition.Idle, m_idleSpeed);
				else
				{
					// The victory sound plays only when WinJump starts, not on every step it runs.
					if (!IsPlayingAnim(m_graphicDefinition.WinJump))
						AudioController.Play("Tofu_Victory");
					PlayAnim( m_graphicDefinition.WinJump, m_idleSpeed);
				}
				
				break;
		case TofuGroundState.Charge :
				PlayFlapWingsSFX();
				SetOrientation(1.0f);
				if ( !IsPlayingAnim( m_graphicDefinition.Aim ) ) {
					PlayTransitionAnim( m_graphicDefinition.Charge, m_graphicDefinition.Aim );
					} 
				else {
					// Play aiming anim with normalized angle position.
					float angle				= PlayerController.Instance.ThrowDirection[0].Vector2ToAngle();
					// Maps the throw angle onto the Aim anim, inverted. With ThrowMinAngle 20, an
					// angle of 20 gives 1, 90 gives 0.5 and 160 gives 0.
					float normalizedAngle	= 1.0f - ( (angle - GlobalConstants.Instance.ThrowMinAngle) / 
									(180.0f - 2.0f * GlobalConstants.Instance.ThrowMinAngle));
					PlayAnimRatio( m_graphicDefinition.Aim,  normalizedAngle );
				}
				break;
		case TofuGroundState.Sprint :
			PlayAnim( m_graphicDefinition.Sprint );
				// Orientation.
			SetOrientation(Mathf.Sign(m_tofu.transform.GetPositionX() - m_previousX));
				// FX.
			CreateFXAtPosition( m_graphicDefinition.SprintFx, transform.position - Vector3.up * 0.5f );
				break;
		case TofuGroundState.Walk :
			PlayAnim( m_graphicDefinition.Walk );
				// Orientation.
			SetOrientation(Mathf.Sign( m_tofu.transform.GetPositionX() - m_previousX ));

			break;
		default :
			break;
		}
	}
		
	/// <summary>
	/// Update tofu graphic state machine from attack state info.
	/// </summary>
	private void UpdateAttackState() {
		// Rotate along velocity.
		transform.SetRotationZ( m_tofu.GetComponent<Rigidbody2D>().velocity.Vector2ToAngle() - 90.0f );
		
	}

	/// <summary>
	/// On destroy callback.
	/// </summary>
	private void OnDestroy() {
		// Destroy callbacks.
		m_tofu.StateManager.StateChanged 		-= OnStateChanged;
		m_tofu.OnElecCollision					-= OnElecCollision;
		m_tofu.OnPikesCollision					-= OnPikesCollision;
		m_tofu.OnTofuDestroy 					-= OnTofuDestroy;
		m_tofu.BounceHorizontalEvent			-= OnTofuHorizontalBounce;
	}

	// Creates fx over tofu position (once).
	private GameObject CreateFXAtTofuPosition(GameObject fx) {
		if (fx != null) {
			return GameObjectPoolManager.Spawn(fx, m_tofu.transform.position, Quaternion.identity);
		}else {
			return null;
		}
	}

	// Creates fx over position (once).
	private GameObject CreateFXAtPosition(GameObject fx, Vector3 position) {
		// A null effect prefab is allowed and spawns nothing.
		if (fx != null) {
			return GameObjectPoolManager.Spawn(fx, position, Quaternion.identity);
		} else {
			return null;
		}
	}
}
