using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A behaviour that is registered while it is enabled, so that its instances can be listed.
/// </summary>
public class RegisteredMonoBehaviour : MonoBehaviour
{
    private static readonly List<RegisteredMonoBehaviour> instances = new List<RegisteredMonoBehaviour>();

    protected virtual void OnEnable()
    {
        instances.Add(this);
    }

    protected virtual void OnDisable()
    {
        instances.Remove(this);
    }

    /// <summary>
    /// The enabled instances of T.
    /// </summary>
    public static T[] GetInstances<T>() where T : RegisteredMonoBehaviour
    {
        return instances.OfType<T>().ToArray();
    }
}
