using UnityEngine;

/// <summary>
/// Spawns one impact effect at each side wall, level with this object, once, when the ray appears.
/// </summary>
public class DeathRayFXBehaviour : MonoBehaviour {

	[SerializeField]
	private GameObject m_impactFX;

	// Use this for initialization
	void Start () {
		Instantiate( m_impactFX, new Vector3( CollisionHelper.RightWallX, transform.position.y, 0 ) , Quaternion.identity );
		Instantiate( m_impactFX, new Vector3( CollisionHelper.LeftWallX, transform.position.y, 0 ), Quaternion.identity );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
