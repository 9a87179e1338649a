using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On a prefab whose instances are pooled by the ObjectPoolController.
/// </summary>
public class PoolableObject : MonoBehaviour
{
    /// <summary>
    /// The pool that the instance goes back to; null on the prefab and unpooled instances.
    /// </summary>
    internal Stack<GameObject> pool;

    /// <summary>
    /// Counts each time the instance goes back to its pool.
    /// </summary>
    internal int usageCount;
}
