using UnityEngine;

/// <summary>
/// Finds the game's behaviours from an object or from one of its colliders, which sit on child
/// objects of the character.
/// </summary>
public static class GameObjectExtensions
{
	public static MobBehaviour GetMob(this GameObject go)
	{
		return go.transform.GetComponentInParent<MobBehaviour>();
	}

	public static TofuBehaviour GetTofu(this GameObject go)
	{
		return go.transform.GetComponentInParent<TofuBehaviour>();
	}

	public static CharacterBehaviour GetCharacter(this GameObject go)
	{
		return go.transform.GetComponentInParent<CharacterBehaviour>();
	}

	public static MobBehaviour GetMob(this Collider2D c)
	{
		return c.GetComponentInParent<MobBehaviour>();
	}

	public static BonusTofuBehaviour GetBonusTofu(this Collider2D c)
	{
		return c.GetComponentInParent<BonusTofuBehaviour>();
	}

	/// <summary>
	/// True while the object's position is inside the main camera's screen.
	/// </summary>
	public static bool IsOnScreen(this GameObject go)
	{
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(go.transform.position);
		return screenPoint.x >= 0 && screenPoint.x <= Screen.width && screenPoint.y >= 0 && screenPoint.y <= Screen.height;
	}
}
