/*
 * Moves the wall right by the tofu radius, then publishes its right edge X to CollisionHelper; the
 * gizmo draws the moved block.
 */
using UnityEngine;

public class LeftWall : MonoBehaviour
{
	private void Awake()
	{
		transform.position = transform.position.SetX(transform.position.x + GlobalConstants.Instance.TofuDefinition.Radius);
		CollisionHelper.LeftWallX = transform.position.x + transform.localScale.x * 0.5f;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(0,0,1,0.4f);
		Gizmos.DrawCube(transform.position, transform.localScale);
	}
}
