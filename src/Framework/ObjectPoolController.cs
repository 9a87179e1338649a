using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses the instances of prefabs that have a PoolableObject.
/// </summary>
public static class ObjectPoolController
{
    private static readonly Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();

    /// <summary>
    /// An active instance of the prefab: one from its pool, or a new one. A prefab without a
    /// PoolableObject is instantiated plainly.
    /// </summary>
    public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (prefab.GetComponent<PoolableObject>() == null)
        {
            return Object.Instantiate(prefab, position, rotation);
        }
        Stack<GameObject> pool = GetPool(prefab);
        while (pool.Count > 0)
        {
            GameObject pooled = pool.Pop();
            if (pooled)
            {
                pooled.transform.position = position;
                pooled.SetActive(true);
                return pooled;
            }
        }
        GameObject instance = Object.Instantiate(prefab, position, rotation);
        instance.GetComponent<PoolableObject>().pool = pool;
        return instance;
    }

    /// <summary>
    /// A new instance that never goes back to a pool.
    /// </summary>
    public static GameObject InstantiateWithoutPool(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return Object.Instantiate(prefab, position, rotation);
    }

    /// <summary>
    /// Puts one inactive instance of the prefab in its pool.
    /// </summary>
    public static void Preload(GameObject prefab)
    {
        Destroy(Instantiate(prefab, prefab.transform.position, Quaternion.identity));
    }

    /// <summary>
    /// Sends a pooled instance back to its pool, inactive; destroys any other object.
    /// </summary>
    public static void Destroy(GameObject gameObject)
    {
        PoolableObject poolable = gameObject.GetComponent<PoolableObject>();
        if (poolable == null || poolable.pool == null)
        {
            Object.Destroy(gameObject);
            return;
        }
        if (!gameObject.activeSelf)
        {
            return;
        }
        poolable.usageCount++;
        gameObject.SetActive(false);
        gameObject.transform.parent = null;
        poolable.pool.Push(gameObject);
    }

    private static Stack<GameObject> GetPool(GameObject prefab)
    {
        Stack<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new Stack<GameObject>();
            pools[prefab] = pool;
        }
        return pool;
    }
}
