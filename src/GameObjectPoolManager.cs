using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses effect objects: Destroy deactivates a spawned object and keeps it for the next Spawn of
/// the same prefab.
/// </summary>
public static class GameObjectPoolManager
{
	private static readonly Dictionary<GameObject, Stack<GameObject>> s_pools = new Dictionary<GameObject, Stack<GameObject>>();
	private static readonly Dictionary<GameObject, GameObject> s_prefabs = new Dictionary<GameObject, GameObject>();

	/// <summary>
	/// A null prefab (an effect left unset) spawns nothing.
	/// </summary>
	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if (prefab == null)
		{
			return null;
		}

		Stack<GameObject> pool;
		if (!s_pools.TryGetValue(prefab, out pool))
		{
			pool = new Stack<GameObject>();
			s_pools.Add(prefab, pool);
		}

		while (pool.Count > 0)
		{
			GameObject pooled = pool.Pop();
			if (pooled != null)
			{
				pooled.transform.position = position;
				pooled.transform.rotation = rotation;
				pooled.SetActive(true);
				return pooled;
			}
		}

		GameObject go = Object.Instantiate(prefab, position, rotation) as GameObject;
		s_prefabs[go] = prefab;
		return go;
	}

	/// <summary>
	/// An object that was not spawned here is destroyed for real.
	/// </summary>
	public static void Destroy(GameObject go)
	{
		if (go == null)
		{
			return;
		}

		GameObject prefab;
		if (!s_prefabs.TryGetValue(go, out prefab))
		{
			Object.Destroy(go);
			return;
		}

		go.SetActive(false);
		s_pools[prefab].Push(go);
	}
}
