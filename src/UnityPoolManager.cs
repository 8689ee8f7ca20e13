using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one pooled object per name (window controllers, the location and its manager). Pop shows the
/// object, Push returns it to the pool, and objects disabled under a parent wait there to be enabled again.
/// </summary>
public class UnityPoolManager
{
	private static UnityPoolManager m_Instance;

	private readonly Dictionary<string, UnityPoolObject> m_Pool = new Dictionary<string, UnityPoolObject>();
	private readonly Dictionary<KeyValuePair<string, Transform>, UnityPoolObject> m_DisabledPool = new Dictionary<KeyValuePair<string, Transform>, UnityPoolObject>();

	public static UnityPoolManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new UnityPoolManager();
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// Registers a freshly loaded object under its name, replacing an older entry of that name.
	/// </summary>
	public void PushStartScene(string name, UnityPoolObject poolObject)
	{
		m_Pool[name] = poolObject;
	}

	public void Pop(Enum name)
	{
		Pop(name.ToString());
	}

	public void Pop(string name)
	{
		UnityPoolObject poolObject = GetBaseWindowObject(name);
		if (poolObject == null)
		{
			Debug.LogWarning("[UnityPoolManager:Pop]: No object in pool: " + name);
			return;
		}
		poolObject.Create();
	}

	public void Push(Enum name, UnityPoolObject poolObject)
	{
		Push(name.ToString(), poolObject);
	}

	public void Push(Enum name, WindowViewBase view)
	{
		Push(name.ToString(), view);
	}

	/// <summary>
	/// A view is returned through its controller; a view that has none is pushed by itself.
	/// </summary>
	public void Push(string name, WindowViewBase view)
	{
		if (view.GetUnityPoolElement == null)
		{
			view.OnPush();
			return;
		}
		Push(name, view.GetUnityPoolElement);
	}

	public void Push(string name, UnityPoolObject poolObject)
	{
		if (poolObject == null)
		{
			return;
		}
		if (GetBaseWindowObject(name) == null)
		{
			m_Pool[name] = poolObject;
		}
		poolObject.OnPush();
	}

	public UnityPoolObject GetBaseWindowObject(Enum name)
	{
		return GetBaseWindowObject(name.ToString());
	}

	/// <summary>
	/// Null when the name is unknown or its object has been destroyed.
	/// </summary>
	public UnityPoolObject GetBaseWindowObject(string name)
	{
		UnityPoolObject poolObject;
		if (m_Pool.TryGetValue(name, out poolObject) && poolObject != null)
		{
			return poolObject;
		}
		return null;
	}

	public T GetBaseWindowObject<T>(Enum name) where T : UnityPoolObject
	{
		return GetBaseWindowObject(name) as T;
	}

	public T GetBaseWindowObject<T>(string name) where T : UnityPoolObject
	{
		return GetBaseWindowObject(name) as T;
	}

	public void DeleteObjectFromPool(Enum name)
	{
		DeleteObjectFromPool(name.ToString());
	}

	public void DeleteObjectFromPool(string name)
	{
		m_Pool.Remove(name);
	}

	/// <summary>
	/// The copy of a window that was disabled under this parent, or null.
	/// </summary>
	public UnityPoolObject GetDisabledBaseWindowObject(Enum name, Transform parent)
	{
		UnityPoolObject poolObject;
		if (m_DisabledPool.TryGetValue(new KeyValuePair<string, Transform>(name.ToString(), parent), out poolObject) && poolObject != null)
		{
			return poolObject;
		}
		return null;
	}

	/// <summary>
	/// Moves the copy disabled under this parent back into the pool and readies it as a fresh load would.
	/// </summary>
	public void EnableObject(Enum name, Transform parent)
	{
		UnityPoolObject poolObject = GetDisabledBaseWindowObject(name, parent);
		if (poolObject == null)
		{
			return;
		}
		m_DisabledPool.Remove(new KeyValuePair<string, Transform>(name.ToString(), parent));
		m_Pool[name.ToString()] = poolObject;
		poolObject.gameObject.SetActive(true);
		poolObject.StartPush();
		poolObject.SetLocalizationElements();
	}

	public void DisableObject(Enum name, UnityPoolObject poolObject, Transform parent)
	{
		poolObject.gameObject.SetActive(false);
		m_DisabledPool[new KeyValuePair<string, Transform>(name.ToString(), parent)] = poolObject;
	}

	/// <summary>
	/// Destroys the disabled copies kept for reuse and forgets entries whose objects are gone.
	/// </summary>
	public void ClearCachedPool()
	{
		foreach (UnityPoolObject poolObject in m_DisabledPool.Values)
		{
			if (poolObject != null)
			{
				UnityEngine.Object.Destroy(poolObject.gameObject);
			}
		}
		m_DisabledPool.Clear();
		foreach (string name in new List<string>(m_Pool.Keys))
		{
			if (m_Pool[name] == null)
			{
				m_Pool.Remove(name);
			}
		}
	}

	/// <summary>
	/// Destroys every pooled object, enabled or disabled, and empties the pool.
	/// </summary>
	public void ClearAllPool()
	{
		foreach (UnityPoolObject poolObject in m_Pool.Values)
		{
			if (poolObject != null)
			{
				UnityEngine.Object.Destroy(poolObject.gameObject);
			}
		}
		m_Pool.Clear();
		ClearCachedPool();
	}
}
