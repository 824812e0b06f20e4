/*
 * Moves its object straight down at a speed fixed once in Start.
 */
using UnityEngine;

public class TestMobBehaviour : MonoBehaviour {

	float	m_speed;
	
	[SerializeField]
	bool	m_randomSpeed	= true;

	void Start () {
		float randomFactor	= 0.0f;
		
		if(m_randomSpeed)
			randomFactor	= Random.Range(-0.2f, 0.2f);
		
		// Example: difficulty 10 without jitter gives 2 + 1 = 3 units per second.
		m_speed				= 2.0f + WaveManager.Difficulty * 0.1f + randomFactor;
	}
	
	void Update () {
		// Overwrites the velocity every frame, so other forces never last.
		gameObject.GetComponent<Rigidbody2D>().velocity 	= new Vector2(0, -m_speed);
	}
}
