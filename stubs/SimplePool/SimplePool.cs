// Stand-in for SimplePool (free pooling script, global namespace; the game's copy adds a parent to Spawn and DestroyPool): real pooling of GameObjects per prefab.
using System.Collections.Generic;
using UnityEngine;

public static class SimplePool
{
	private static readonly Dictionary<GameObject, Stack<GameObject>> s_Pools = new Dictionary<GameObject, Stack<GameObject>>(ReferenceEqualityComparer.Instance);
	private static readonly Dictionary<GameObject, Stack<GameObject>> s_PoolOf = new Dictionary<GameObject, Stack<GameObject>>(ReferenceEqualityComparer.Instance);

	// Reactivates a kept instance of the prefab, or instantiates a new one.
	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
	{
		if (!s_Pools.TryGetValue(prefab, out Stack<GameObject> pool))
		{
			pool = new Stack<GameObject>();
			s_Pools[prefab] = pool;
		}
		while (pool.Count > 0)
		{
			GameObject kept = pool.Pop();
			if (kept != null)
			{
				kept.transform.SetParent(parent);
				kept.transform.position = position;
				kept.transform.rotation = rotation;
				kept.SetActive(true);
				return kept;
			}
			s_PoolOf.Remove(kept);
		}
		GameObject obj = Object.Instantiate(prefab, position, rotation, parent);
		s_PoolOf[obj] = pool;
		return obj;
	}

	// Deactivates and keeps an instance that came from Spawn; anything else is destroyed.
	public static void Despawn(GameObject obj)
	{
		if (!s_PoolOf.TryGetValue(obj, out Stack<GameObject> pool))
		{
			Object.Destroy(obj);
			return;
		}
		if (!pool.Contains(obj))
		{
			obj.SetActive(false);
			pool.Push(obj);
		}
	}

	public static void DestroyPool()
	{
		s_Pools.Clear();
		s_PoolOf.Clear();
	}
}
