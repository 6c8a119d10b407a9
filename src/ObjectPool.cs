/*
 * Keeps reusable instances of Resources prefabs, keyed by name. Obtain hands out an inactive
 * instance or makes a new one, Release deactivates an instance so it can be handed out again, and
 * ObtainCount counts the active ones. The pool itself destroys nothing; getPool only drops entries
 * Unity has already destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ObjectPool
{
	// every instance made for a prefab name; an inactive one is free
	private static Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

	public static GameObject Obtain(string name)
	{
		List<GameObject> pool = getPool(name);
		GameObject obj = null;

		for (int i = 0; i < pool.Count; ++i)
		{
			if (pool[i].activeSelf == false)
			{
				obj = pool[i];
				break;
			}
		}

		// With no free instance, a new one is instantiated and kept in the pool for good. An
		// unknown name logs an error and returns null.
		if (obj == null)
		{
			GameObject prefab = Resources.Load(name, typeof(GameObject)) as GameObject;

			if (prefab == null)
			{
				Debug.LogError("ObjectPool: no prefab " + name);
				return null;
			}

			obj = Object.Instantiate(prefab) as GameObject;
			pool.Add(obj);
		}

		obj.SetActive(true);

		// Every IPoolItem on the root gets AwakePoolItem before any of them gets StartPoolItem, on
		// reuse as well as on first creation.
		Component[] items = obj.transform.GetComponents(typeof(IPoolItem));

		for (int i = 0; i < items.Length; ++i)
		{
			((IPoolItem)items[i]).AwakePoolItem();
		}

		for (int i = 0; i < items.Length; ++i)
		{
			((IPoolItem)items[i]).StartPoolItem();
		}

		return obj;
	}

	public static void Release(GameObject obj)
	{
		if (obj != null)
		{
			obj.SetActive(false);
		}
	}

	public static int ObtainCount(string name)
	{
		List<GameObject> pool = getPool(name);
		int count = 0;

		for (int i = 0; i < pool.Count; ++i)
		{
			if (pool[i].activeSelf)
			{
				count++;
			}
		}

		return count;
	}

	private static List<GameObject> getPool(string name)
	{
		List<GameObject> pool;

		if (pools.TryGetValue(name, out pool) == false)
		{
			pool = new List<GameObject>();
			pools.Add(name, pool);
		}

		// instances destroyed with their scene or their parent are gone for good
		for (int i = pool.Count - 1; i >= 0; --i)
		{
			if (pool[i] == null)
			{
				pool.RemoveAt(i);
			}
		}

		return pool;
	}
}
