/*
 * Publishes to CollisionHelper the highest Y a tofu centre may reach: this block's bottom edge
 * minus the tofu radius.
 */
using UnityEngine;

public class Ceiling : MonoBehaviour
{
	private void Awake()
	{
		CollisionHelper.CeilingY = transform.position.y - GlobalConstants.Instance.TofuDefinition.Radius - transform.localScale.y * 0.5f;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = new Color(0,0,1,0.4f);
		Gizmos.DrawCube(transform.position, transform.localScale);
	}
}
