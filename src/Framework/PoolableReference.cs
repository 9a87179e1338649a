using System;
using UnityEngine;

/// <summary>
/// A reference to a component that forgets it once its object is destroyed or has gone back to
/// its pool, where it may be taken again for something else.
/// </summary>
public class PoolableReference<T> where T : Component
{
    private T item;

    private int usageCount;

    /// <summary>
    /// Keeps the component; one without a PoolableObject only where allowNonePoolable is set.
    /// </summary>
    public void Set(T value, bool allowNonePoolable)
    {
        PoolableObject poolable = value ? value.GetComponent<PoolableObject>() : null;
        if (value && poolable == null && !allowNonePoolable)
        {
            throw new ArgumentException("The object is not poolable.");
        }
        item = value;
        usageCount = poolable != null ? poolable.usageCount : 0;
    }

    /// <summary>
    /// The component set, or null once it is destroyed or has gone back to its pool.
    /// </summary>
    public T Get()
    {
        if (!item)
        {
            return null;
        }
        PoolableObject poolable = item.GetComponent<PoolableObject>();
        return poolable == null || poolable.usageCount == usageCount ? item : null;
    }
}
