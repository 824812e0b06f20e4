using UnityEngine;

/// <summary>
/// Moves the camera toward targets built from the player's drag. It drops and widens the view when
/// the finger goes low, and leans toward an attacking tofu. Each frame it covers a fixed fraction
/// of the remaining gap.
/// </summary>
public class CameraController : MonoBehaviour {

	private const float m_bellowTofuOffsetMax = 0.65f;//max y offset when the touch is below the tofu
	private const float m_bellowTofuScreenLevel = 0.175f;
	private const float m_bellowTofuYNotTouchingLerpValue = 0.5f;//elasticity when camera bellow tofu y and finger release
	private const float m_bellowTofuYTouchingLerpValue = 0.2f;//elasticity when camera bellow tofu y and finger down
	private const float m_bellowTofuFovOffsetMax = 7.5f;//fov max offset when camera is bellow tofu y
	private const float m_bellowTofuFovNotTouchingLerpValue = 0.25f;//elasticity frog fov when camera bellow tofu y and finger release
	private const float m_bellowTofuFovTouchingLerpValue = 0.1f;//elasticity frog fov when camera bellow tofu y and finger down

	private const float m_xOffsetMax = 0.5f;//max x offset from touching
	private const float m_xMaxScreenWindow = 1f;//screen percent used to compute x and y offset when touching the screen
	private const float m_xNotTouchingLerpValue = 0.05f;//camera elasticity when not touching
	private const float m_xTouchingLerpValue = 0.05f;//camera elasticity when touching

	private const float m_yOffsetMax = 1.5f;//max offset form touching
	private const float m_yMaxScreenWindow = 1f;//screen percent used to compute x and y offset when touching the screen

	private float m_bellowTofuYLerpValue = m_bellowTofuYNotTouchingLerpValue;//elasticity when camera bellow tofu y
	private float m_bellowTofuFovLerpValue = m_bellowTofuFovNotTouchingLerpValue;//elasticity frog fov when camera bellow tofu y
	private float m_xLerpValue = m_xNotTouchingLerpValue;//camera elasticity

	private bool m_touching = false;

	//world of camera
	private Camera m_camera;//main camera ref
	private float m_bellowTofuTarget = 0f;

	//CAMERA Y WORLD OFFSET
	private float m_yInit = 0f;
	private float m_yTarget = 0f;
	//SCREEN CURRENT POS
	private float m_yFingerScreenPos = 0f;
	//SCREEN INIT POS
	private float m_yFingerScreenPosInit = 0f;

	//CAMERA X WORLD OFFSET
	private float m_xInit = 0f;
	private float m_xTarget = 0f;
	//SCREEN CURRENT POS
	private float m_xFingerScreenPos = 0f;
	//SCREEN INIT POS
	private float m_xFingerScreenPosInit = 0f;

	//FOV
	private float m_fovInit = 0f;
	private float m_fovTarget = 0f;

	private TofuBehaviour m_attackingTofu;//tofu attacking curently
	private Vector3 m_attackingTofuOffset;
	[SerializeField]
	private float m_attackingTofuXOffsetMax;//how much it's allowed to see when the tof is attacking
	[SerializeField]
	private float m_attackingTofuYOffsetMax;//how much it's allowed to see when the tof is attacking
	[SerializeField]
	private float m_attackingTofuLerp;//camera elasticity when the tof is attacking

	//INIT
	void Start () {
		//camera init

		this.m_yInit = this.transform.position.y;
		this.m_xInit = this.transform.position.x;

		//reference to the camera component
		this.m_camera = this.GetComponent<Camera> ();
		this.m_fovInit = this.m_camera.fieldOfView;

		InputManager.Instance.Touch += this.OnTouch;
		InputManager.Instance.TouchUp += this.OnTouchUp;
		InputManager.Instance.TouchDown += this.OnTouchDown;

		// The tofu attack subscription is made per phase, once TofuGroupManager is in use.
		GameManager.Instance.GameHandler.OnPhaseStart += OnPhaseStart;
	}

	private void OnDestroy() {
		if(TofuGroupManager.Instance != null)
			TofuGroupManager.Instance.TofuAttackStart -= this.OnTofuAttackStart;

		if(InputManager.Instance != null) {
			InputManager.Instance.Touch -= this.OnTouch;
			InputManager.Instance.TouchUp -= this.OnTouchUp;
			InputManager.Instance.TouchDown -= this.OnTouchDown;
		}
		
		if(GameManager.Instance != null)
			GameManager.Instance.GameHandler.OnPhaseStart -= OnPhaseStart;
	}

	private void OnPhaseStart( LoopPhaseType phasetype ) {
		// Cleared so a new phase never follows a tofu from the previous one.
		if(m_attackingTofu != null)
			m_attackingTofu.StateManager.StateChanged -= OnAttackingTofuStateChanged;
		m_attackingTofu = null;
		switch ( phasetype ) {
			case LoopPhaseType.Tutorial:
			case LoopPhaseType.CountDown:
			case LoopPhaseType.Gameplay:
				// Removed first, so that the handler is added once however many phases start.
				TofuGroupManager.Instance.TofuAttackStart -= OnTofuAttackStart;
				TofuGroupManager.Instance.TofuAttackStart += OnTofuAttackStart;
				break;
		}
	}

	private void OnTofuAttackStart( TofuBehaviour tofu ) {
		// A tofu followed until now is let go, with its listener.
		if(m_attackingTofu != null)
			m_attackingTofu.StateManager.StateChanged -= OnAttackingTofuStateChanged;
		m_attackingTofu = tofu;
		// Removed once the tofu leaves Attack, and the camera then stops leaning toward it.
		this.m_attackingTofu.StateManager.StateChanged += OnAttackingTofuStateChanged;
	}

	private void OnAttackingTofuStateChanged() {
		if(m_attackingTofu != null && m_attackingTofu.GetState() != TofuState.Attack) {
			m_attackingTofu.StateManager.StateChanged -= OnAttackingTofuStateChanged;
			m_attackingTofu = null;
		}
	}

		
	//INPUT
	private void OnTouchDown(int fingernum, Vector2 worldPos, Vector2 screenPos) {
		// Touches below tofu ground level are ignored and do not move the camera.
		if(fingernum != 0 || worldPos.y < CollisionHelper.TofuGroundY) return;

		//store click starting point
		this.m_xFingerScreenPosInit = screenPos.x;
		this.m_yFingerScreenPosInit = screenPos.y;

		this.m_bellowTofuYLerpValue = m_bellowTofuYTouchingLerpValue;
		this.m_bellowTofuFovLerpValue = m_bellowTofuFovTouchingLerpValue;
		this.m_xLerpValue = m_xNotTouchingLerpValue;

		//camera return towards default
		this.m_yTarget = this.m_yInit;
		this.m_xTarget = this.m_xInit;
	}

	private void OnTouch(int fingernum, Vector2 worldPos, Vector2 screenPos) {
		if (fingernum != 0 || worldPos.y < CollisionHelper.TofuGroundY) return;

		this.m_touching = true;

		//current fignger screen position
		this.m_xFingerScreenPos = screenPos.x;
		this.m_yFingerScreenPos = screenPos.y;
	}

	private void OnTouchUp(int fingernum, Vector2 worldPos, Vector2 screenPos) {
		if (fingernum != 0) return;

		this.m_touching = false;

		this.m_bellowTofuYLerpValue = m_bellowTofuYNotTouchingLerpValue;
		this.m_xLerpValue = m_xNotTouchingLerpValue;
		this.m_bellowTofuFovLerpValue = m_bellowTofuFovNotTouchingLerpValue;
	}
	
	//UPDATE
	private void Update () {

		// During kinematic phases, and on tutorial screens outside gameplay, the camera is left as
		// it is.
		if (GameManager.Instance.GameHandler != null && GameManager.Instance.GameHandler.PhaseHandler is DofusKinematicPhaseHandler)
			return;
		if (GUIManager.Instance.CurrentGui is TutorialGUI && (!(GUIManager.Instance.CurrentGui as TutorialGUI).IsInGameplay ()))
			return;

        float y, ylerp;
		if( m_touching ) {

			//X
			//difference between camera pos and current tofu pos
			float controlerMoveDist = Mathf.Clamp(this.m_xFingerScreenPos - this.m_xFingerScreenPosInit, -m_xMaxScreenWindow, m_xMaxScreenWindow);

			//new pos relative to max value from camera init pos
			float relativeDist		= controlerMoveDist/m_xMaxScreenWindow;

			//new asbolut pos
			this.m_xTarget = this.m_xInit + m_xOffsetMax * relativeDist;

			//Y
			//if the touch is the above a min sreen position
			if (this.m_yFingerScreenPos >= m_bellowTofuScreenLevel) {

				controlerMoveDist		= Mathf.Clamp(this.m_yFingerScreenPos - this.m_yFingerScreenPosInit, -m_yMaxScreenWindow, m_yMaxScreenWindow);
				relativeDist			= controlerMoveDist/m_yMaxScreenWindow;
				this.m_yTarget			= this.m_yInit + m_yOffsetMax * relativeDist;

				//Apply changes
				y = this.m_yTarget;
				ylerp = m_xLerpValue;
			}
			else {
				//if the touch is bellow a certain point
				float dist = m_bellowTofuScreenLevel;
				// The ratio is 0 at the threshold and 1 at the screen bottom. For example, y
				// 0.0875 gives 0.5, which lowers the camera by 0.325 and widens the field of view
				// by 3.75.
				float ratio = 1 - (this.m_yFingerScreenPos / dist);
				
				this.m_bellowTofuTarget = this.m_yTarget - (m_bellowTofuOffsetMax) * ratio;
				this.m_fovTarget = this.m_fovInit + m_bellowTofuFovOffsetMax * ratio;

				//Apply changes
				y = this.m_bellowTofuTarget;
				ylerp = this.m_bellowTofuYLerpValue;
			}
		} else {
			// On release, every target returns to its start value.
			this.m_xTarget = this.m_xInit;
			this.m_yTarget = this.m_yInit;
			this.m_fovTarget = this.m_fovInit;
			y = this.m_yTarget;
			ylerp = m_xLerpValue;
		}

		// The lean added last frame is taken off first, so the lerp starts from the drag-driven
		// position and the lean does not pile up.
		this.transform.position -= m_attackingTofuOffset;

		//lerp between current pos and target pos
        var x = Mathf.Lerp(this.transform.position.x, this.m_xTarget, this.m_xLerpValue);
        // Because a fixed fraction is applied each frame, the catch-up speed depends on frame
        // rate.
        y = Mathf.Lerp(this.transform.position.y, y, ylerp);

		this.transform.position = this.transform.position.SetX(x).SetY(y);

		// The field-of-view target only changes in the low-touch branch or on release.
		this.m_camera.fieldOfView = Mathf.Lerp (this.m_camera.fieldOfView, this.m_fovTarget, this.m_bellowTofuFovLerpValue);

		Vector2 tofuOffset = Vector2.zero;
		if (m_attackingTofu != null) {
			float xRatio = CollisionHelper.GetXRatio(m_attackingTofu.transform.position.x);
			float yPos = m_attackingTofu.transform.position.y;

			// While the tofu falls below floating height, its height is held at that level so the
			// camera does not dip with it.
			if (m_attackingTofu.transform.position.y < CollisionHelper.TofuFloatingY)
				if (m_attackingTofu.Rigidbody2D.velocity.y < 0)
					yPos = CollisionHelper.TofuFloatingY;

			float yRatio = CollisionHelper.GetYRatio(yPos);
			// Maps 0..1 to -1..1, so the offset is zero at the centre and largest at the edges.
			xRatio = 2 * (xRatio - 0.5f);
			yRatio = 2 * (yRatio - 0.5f);
			tofuOffset = new Vector2 (xRatio * m_attackingTofuXOffsetMax, yRatio * m_attackingTofuYOffsetMax);
		}
		m_attackingTofuOffset = Vector3.Lerp (m_attackingTofuOffset, tofuOffset, m_attackingTofuLerp);
		// Added on top of the drag-driven position after that position is set, and taken off
		// again next frame.
		this.transform.position += m_attackingTofuOffset;
	}
}
