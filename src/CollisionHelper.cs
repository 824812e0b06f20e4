using UnityEngine;

/// <summary>
/// Functions wich return wall and ground collisions info.
/// </summary>
public static class CollisionHelper {

    /// <summary>
    /// Inset from each wall used by the Margin variants. 0.5 on each side narrows the area by 1.
    /// </summary>
    private const float m_wallMargin = 0.5f;

    // Walls positions.
    private static float m_leftWallX;
    private static float m_rightWallX;
    private static float m_ceilingY;

    // Ground positions.
    private static float m_groundY;
    public static float WallMargin {
        get {
            return m_wallMargin;
        }
    }

    public static float LeftWallX {
        get {
            return m_leftWallX;
        }

        set {
            m_leftWallX = value;
        }
    }

    public static float RightWallX {
        get {
            return m_rightWallX;
        }

        set {
            m_rightWallX = value;
        }
    }

    public static float CeilingY {
        get {
            return m_ceilingY;
        }

        set {
            m_ceilingY = value;
        }
    }

    public static float GroundY {
        get {
            return m_groundY;
        }
        set {
            m_groundY 			= value;
			// The tofu rest and float heights are derived only here, so GroundY must be set after
			// GlobalConstants is available. Set it again if the tofu radius or floating distance
			// changes.
			m_tofuGroundY		= m_groundY + GlobalConstants.Instance.TofuDefinition.Radius;
		    m_tofuFloatingY		= m_groundY + GlobalConstants.Instance.TofuDefinition.FloatingDistance;
        }
    }
	static float m_tofuGroundY;
	public static float TofuGroundY { get { return m_tofuGroundY; } }

	static float m_tofuFloatingY;
	public static float TofuFloatingY { get { return m_tofuFloatingY; } }
	
	private static float GetWidth(){ return RightWallX - LeftWallX; }
	private static float GetHeight(){ return CeilingY - GroundY; }
	
	/// <summary>
	/// Returns 1 at the left wall and 0 at the right, clamped. With walls at 0 and 10, x = 2.5
	/// gives 0.75.
	/// </summary>
	public static float GetXRatio(float x){
		return Mathf.Clamp01((RightWallX - x)/GetWidth());
	}
	
	/// <summary>
	/// Returns 1 at GroundY and 0 at the ceiling, clamped. Points below GroundY clamp to 1.
	/// </summary>
	public static float GetYRatio(float y){
		return Mathf.Clamp01((CeilingY - y)/GetHeight());
	}
	
	/// <summary>
	/// Get projection for ceiling contact.
	/// </summary>
	/// <returns><c>false</c> if there is no projection (trajetory direction is pointing down), <c>true</c> otherwise.</returns>
	/// <param name="startPos">Line start.</param>
	/// <param name="direction">Line direction (normalized).</param>
	/// <param name="ceilingContactPos">Returned projection on the ceiling, or on the tofu ground level when the trajectory is going down.</param>
	public static bool GetCeilingProjection(Vector2 startPos, Vector2 direction, out Vector2 ceilingContactPos) {
		int dir					= direction.x > 0.0f ? 1 : -1;
		float angle				= Vector2.Angle( Vector2.right * dir, direction );
		
		// A downward direction is projected to the tofu's rest level, not the ground line. The
		// contact point is still filled in when false is returned.
		float yDistance = direction.y > 0 ? m_ceilingY - startPos.y : startPos.y - m_tofuGroundY;
		// From y 0 with the ceiling at 10, a 45° direction gives hyp 10 / sin 45° ≈ 14.14 and
		// contact at (10, 10).
		float hyp = yDistance / Mathf.Sin(angle * Mathf.Deg2Rad);
		ceilingContactPos = startPos + direction * hyp;
		
		return direction.y > 0.0f;
	}

	/// <summary>
	/// Get projection for wall contact if there is wall contact.
	/// </summary>
	/// <returns><c>false</c> if there is no projection (direction is parallel to wall), <c>true</c> otherwise.</returns>
	/// <param name="startPos">Line start.</param>
	/// <param name="direction">Line direction (normalized).</param>
	public static bool GetWallProjection(Vector2 startPos, Vector2 direction, out Vector2 wallContactPos, bool margin = false) {
		int dir					= direction.x > 0.0f ? 1 : -1;
		float angle				= Vector2.Angle( Vector2.right * dir, direction );

		// Check if there is no projection.
		if(angle == 90.0f) {
			wallContactPos = Vector2.zero;
			return false;
		}

		// Compute distance to concerned wall.
		float distance			= 0.0f;
		if ( dir == 1 ) {
			distance 			= startPos.x - (margin? RightWallXMargin() : m_rightWallX);
		} else {
			distance 			= startPos.x - (margin? LeftWallXMargin() : m_leftWallX);
		}

		distance				= Mathf.Abs( distance );

		// Compute projection.
		float hyp				= distance / Mathf.Cos( Mathf.Deg2Rad * angle );
		wallContactPos			= startPos + direction * hyp;

		return true;
	}

	public static bool InsideGameArea(Vector3 position){
		return !OutOfBoundariesX(position.x) && !OutOfBoundariesY(position.y);
	}

	public static bool OutOfBoundariesX(float x) {
		return x < LeftWallX || x > RightWallX;
	}

	public static bool OutOfBoundariesXMargin(float x) {
		return OutOfLeftWallMargin(x) || OutOfRightWallMargin(x);
	}

	public static bool OutOfLeftWallMargin(float x){
		return x < LeftWallXMargin();
	}

	public static bool OutOfRightWallMargin(float x){
		return x > RightWallXMargin();
	}

	public static float LeftWallXMargin() {
		return m_leftWallX + m_wallMargin;
	}

	public static float RightWallXMargin() {
		return m_rightWallX - m_wallMargin;
	}

	public static bool OutOfBoundariesY(float y) {
		// The bottom limit is the tofu's rest height, not GroundY itself.
		return y > CeilingY || y < TofuGroundY;
	}

	public static float ClampInBoundariesX(float x) {
		return Mathf.Clamp(x, LeftWallX, RightWallX);
	}

	public static float ClampInBoundariesXMargin(float x) {
		return Mathf.Clamp(x, LeftWallX + WallMargin, RightWallX - WallMargin);
	}
}
